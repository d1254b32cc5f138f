/*
 * Whenever `canSend` is set, spawns `num` blood prefabs here in one frame, then clears the flag so
 * each request fires once.
 */
using UnityEngine;

public class BloodEmitter : MonoBehaviour {
	
	public GameObject bloodPref;
	public bool canSend;
	public int num;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(canSend){
			sendBlood(num, transform.position, transform.eulerAngles);
		}
	}


	public void sendBlood(int num, Vector3 pos, Vector3 rot){
		for(int i = 0; i < num; i++){
			GameObject preBlood = Instantiate(bloodPref, pos, transform.rotation) as GameObject;
			preBlood.transform.eulerAngles = rot;
			Vector3 temp = preBlood.transform.eulerAngles;
			temp.z = temp.z + (Random.Range(-5,5));
			// Jitters z by -5 to 4 degrees (integer range), then negates all three angles.
			preBlood.transform.eulerAngles = -temp;
		}
		canSend = false;

	}
}
