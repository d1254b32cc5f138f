using UnityEngine;

public class FlipersControl : MonoBehaviour {

	public Flipers fliper;
	Button button;
	// Use this for initialization
	void Start () {
		button = GetComponent<Button>();
	}
	
	// Update is called once per frame
	void Update () {
		if(button.isDown){
			// The window restarts only on a fresh press, so holding the button cannot extend it.
			if(fliper.isActive == false){
				fliper.doCount = true;
			}
			fliper.canGoUp = true;
			fliper.isActive = true;
		}
		if(button.isUp){
			fliper.doCount = false;
			fliper.isActive = false;
			// Resetting the timer gives the next press a full window.
			fliper.chrono = 0;
			fliper.canGoDown = true;
		}
	}
}
