/*
 * Swings a flipper between its start angle and a raised limit and, while the timed `doCount`
 * window is open, kicks `dudeBody` on contact. Update closes the window after `life` seconds, then
 * raises the flipper or, once inactive, lowers it back.
 */
using UnityEngine;

public class Flipers : MonoBehaviour {

	public bool isLeft;
	public Transform dudeBody;
	public float life;
	public bool isActive;
	public bool doCount;
	public bool canGoUp;
	public bool canGoDown;
	[HideInInspector]
	public float chrono;
	[HideInInspector]
	public Vector3 myEul;
	Vector2 appliedForce;
	public Vector3 tempAngle;

	// Use this for initialization
	void Start () {
		tempAngle = myEul = transform.eulerAngles;
	}
	
	// Update is called once per frame
	void Update () {

		if(doCount == true){
			chrono += Time.deltaTime;
			if(chrono >= life){
				doCount = false;
				chrono = 0;
			}
		}

		if(canGoUp == true){
			goUp();
		}else if(isActive == false){
			if(canGoDown == true){
				goDown();
			}
		}
	}


	void goUp(){
		// Left flippers rise to 180 degrees, right ones fall to 0, at 500 degrees per second,
		// snapping to the limit once passed.
		if(isLeft){
			if(tempAngle.z<180.0f){
				tempAngle.z += 500.0f*Time.deltaTime;
			}else{
				tempAngle.z = 180.0f;
				canGoUp = false;
			}
		}else{
			if(tempAngle.z>0.0f){
				tempAngle.z -= 500.0f*Time.deltaTime;
			}else{
				tempAngle.z = 0.0f;
				canGoUp = false;
			}
		}
		transform.eulerAngles = tempAngle;
	}

	void goDown(){
		if(isLeft){
			if(tempAngle.z>myEul.z){
				tempAngle.z -= 500.0f*Time.deltaTime;
			}else{
				tempAngle.z = myEul.z;
				canGoDown = false;
			}
		}else{
			if(tempAngle.z<myEul.z){
				tempAngle.z += 500.0f*Time.deltaTime;
			}else{
				tempAngle.z = myEul.z;
				canGoDown = false;
			}
		}
		transform.eulerAngles = tempAngle;
	}

	void OnCollisionStay2D(Collision2D coll){
		if(doCount == true){
			// Resets the body's rotation, then kicks it with a random impulse: x 20 to 49 for
			// left, -50 to -21 for right, y 20 to 99.
			dudeBody.eulerAngles = new Vector3(0f, 0f, 0f);
			if(isLeft){
				appliedForce.x = Random.Range(20, 50);
			}else{
				appliedForce.x = Random.Range(-50, -20);
			}
			appliedForce.y = Random.Range(20, 100);
			dudeBody.rigidbody2D.AddForce(appliedForce, ForceMode2D.Impulse);
		}
	}
}
