/*
 * Tracks a sprite button's pressed state from touch callbacks, swapping the sprite unless isStatic
 * is set and, when haveText is set, the label text and color between their up and down values.
 */
using UnityEngine;

public class Button : MonoBehaviour {
	public Sprite upSprite;
	public Sprite downSprite;
	private SpriteRenderer sr;
	/// <summary>
	/// Each touch callback sets these two flags opposite to each other; both stay false until the
	/// first callback.
	/// </summary>
	public bool isDown = false, isUp = false;
	public bool haveText = false;
	public bool isStatic = false;
	public TextMesh text;
	public string upText, downText;
	public Color upTextColor, downTextColor;

	// Use this for initialization
	void Start () {
		sr = GetComponent<SpriteRenderer>();
	}
	
	void OnTouchDown(){
		isDown = true;
		isUp = false;
		if(!isStatic)
			sr.sprite = downSprite;
		if(haveText){
			text.text = downText;
			text.color = downTextColor;
		}
	}
	void OnTouchStay(){
		if(!isStatic)
			sr.sprite = downSprite;
		isDown = true;
		isUp = false;
		if(haveText){
			text.text = downText;
			text.color = downTextColor;
		}
	}
	void OnTouchUp(){
		if(!isStatic)
			sr.sprite = upSprite;
		isDown = false;
		isUp = true;
		if(haveText){
			text.text = upText;
			text.color = upTextColor;
		}
	}
	void OnTouchExit(){
		// Only resets a held button, so exiting an unpressed one changes nothing.
		if(isDown){
			isDown = false;
			isUp = true;
			if(haveText){
				text.text = upText;
				text.color = upTextColor;
			}
			if(!isStatic)
				sr.sprite = upSprite;
		}
	}
}
