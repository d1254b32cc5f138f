using UnityEngine;

public class DragObject : MonoBehaviour {

	public HingeJoint2D head;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Releasing the button anywhere frees the head joint, not only over this object.
		if(Input.GetMouseButtonUp(0)){
			head.enabled = false;
		}
	}

	void OnMouseDrag(){
		Vector3 mousePos = Input.mousePosition;
		mousePos = Camera.main.ScreenToWorldPoint(mousePos);
		// Keeping its own z stops the drag from moving the object off its plane.
		mousePos.z = this.transform.position.z;
		transform.position = mousePos;
	}
}
