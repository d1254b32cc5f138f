using UnityEngine;
/// <summary>
/// One script serves every Everyplay button. The flags set in the inspector choose what a tap does,
/// and several flags can fire on the same tap.
/// </summary>
public class EveryPlayButtons : MonoBehaviour
{	
	/* === How This Script Works? ===
	 * Select your buttons functionality from inspector.
	 * Attach this script to your button.
	 * Check Everyplay Button prefeb for more details.
	 */
	public bool isParent;		// dropdown button gets true
	public bool isRecord;		// start recording
	public bool isStop;		// stop recording
	public bool isReplay;		// play back last video
	public bool isShare;		// share last video
	public bool isProfile;          // open everyplay profile in built-in webview
	public GameObject everyplayContent;	// buttons that are attached to parent and shown in dropdown
	public GameObject recordButton;	// Start button gameobject is assigned here
	public GameObject stopButton;	// Stop button gameobject is assigned here
	public Sprite on,off;	// on and off states image of Dropdown button
    private Button button;
	void Start() {
		button = GetComponent<Button>();
		// Check if recording is supported by device
		if (isParent) {
			// On devices without recording support the dropdown hides itself, so its content is
			// never reachable.
			gameObject.SetActive (Everyplay.IsRecordingSupported ());
		}
	}
	void Update() {
        if (button.isUp) {
                // The flag is cleared at once so one press runs its actions only once.
                button.isUp = false;
			if (isParent ) {
				everyplayContent.SetActive(!everyplayContent.activeSelf);
				switchSprite();
			}
			if (isRecord) {
				StartRecording();
				// The record and stop buttons swap visibility, so only one of them shows at a
				// time.
				gameObject.SetActive(false);
				stopButton.SetActive(true);
			}
			if (isStop) {
				StopRecording();
				gameObject.SetActive(false);
				recordButton.SetActive(true);
			}
			if(isReplay){
				ReplayVideo();
			}
			if(isShare){
				ShareVideo();
			}
			if(isProfile){
				OpenEveryplay();
			}
		}
	}
	/// <summary>
	/// Switchs the sprite of Dropdown arrow buttom image.
	/// </summary>
	void switchSprite () {
		// This runs after the toggle, so content that is now shown gets the off sprite.
		if (everyplayContent.activeSelf)
			GetComponent<SpriteRenderer>().sprite = off;
		else
			GetComponent<SpriteRenderer>().sprite = on;
	}
	/// <summary>
	/// Starts the recording.
	/// </summary>
	void StartRecording() {
		Everyplay.StartRecording();
	}
	/// <summary>
	/// Stops the recording.
	/// </summary>
	void StopRecording() {
		Everyplay.StopRecording();
	}
	/// <summary>
	/// Open Everyplay Profile
	/// </summary>
	void OpenEveryplay() {
		Everyplay.Show();
	}
	/// <summary>
	/// Play back last video.
	/// </summary>
	void ReplayVideo() {
		Everyplay.PlayLastRecording();
	}
	/// <summary>
	/// Share last video
	/// </summary>
	void ShareVideo() {
		Everyplay.ShowSharingModal();
	}

}
