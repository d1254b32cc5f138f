using UnityEngine;

/// <summary>
/// Sits on the camera and sends Button's touch messages to the object under the pointer; the
/// engine reports a touch as mouse button 0.
/// </summary>
public class TouchInput : MonoBehaviour {

	GameObject touched;
	RaycastHit hit;

	void Update () {
		GameObject now = null;
		Ray ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
		if((Input.GetMouseButton(0) || Input.GetMouseButtonUp(0)) && Physics.Raycast(ray, out hit, 100)){
			now = hit.transform.gameObject;
		}
		if(touched != null && touched != now){
			touched.SendMessage("OnTouchExit", SendMessageOptions.DontRequireReceiver);
		}
		if(now != null){
			if(Input.GetMouseButtonDown(0)){
				now.SendMessage("OnTouchDown", SendMessageOptions.DontRequireReceiver);
			}else if(Input.GetMouseButtonUp(0)){
				now.SendMessage("OnTouchUp", SendMessageOptions.DontRequireReceiver);
			}else{
				now.SendMessage("OnTouchStay", SendMessageOptions.DontRequireReceiver);
			}
		}
		touched = now;
	}
}
