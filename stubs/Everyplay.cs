// Stand-in for the Everyplay video-sharing SDK, which is not on these machines: it prints what it
// was asked, and says that recording is supported.
using System;

public static class Everyplay
{
	public static bool IsRecordingSupported() => true;
	public static void StartRecording() { Console.WriteLine("Everyplay: start recording"); }
	public static void StopRecording() { Console.WriteLine("Everyplay: stop recording"); }
	public static void Show() { Console.WriteLine("Everyplay: show profile"); }
	public static void PlayLastRecording() { Console.WriteLine("Everyplay: play last recording"); }
	public static void ShowSharingModal() { Console.WriteLine("Everyplay: share"); }
}
