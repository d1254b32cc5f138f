/*
 * Disables this object's HingeJoint2D when an object whose tag contains "asteroid" hits it.
 */
using UnityEngine;

public class RemoveJoint : MonoBehaviour {

    HingeJoint2D joint;

	void Start () {
        joint = GetComponent<HingeJoint2D>();
	}
	
	void Update () {
	}

    void OnCollisionEnter2D(Collision2D coll)
    {
        if(coll.gameObject.tag.Contains("asteroid")){
            joint.enabled= false;
        }
    }
}
