/*
 * Destroys its object, then messages the Manager-tagged object `ReintiateGuy`, ignoring a missing
 * receiver.
 */
using UnityEngine;

public class DestroyWhenDone : MonoBehaviour {

	void DestroyThis(){

		Destroy(gameObject);

		GameObject.FindWithTag("Manager").SendMessage("ReintiateGuy", SendMessageOptions.DontRequireReceiver);
	}
}
