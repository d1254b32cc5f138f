using UnityEngine;

public class ContourText : MonoBehaviour {
	
	public TextMesh contour;
	TextMesh thisText;
	// Use this for initialization
	void Start () {
		thisText = GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void Update () {	
		// The outline copies the text every frame so the two always match.
		contour.text = thisText.text;
	}
}
