using UnityEngine;

public class DrawHeart : MonoBehaviour {

	public GameObject heart;
	public float timeBetween;
	float chrono;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// A heart spawns every timeBetween seconds; the spawning frame adds no time, so the real
		// gap runs slightly longer.
		if(chrono < timeBetween){
			chrono += Time.deltaTime;

		}else{
			Instantiate(heart, transform.position, Quaternion.identity);
			chrono = 0;
		}
	}
}
