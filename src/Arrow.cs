/*
 * Lets the player aim by dragging: while a round runs unlaunched and the pointer ray hits nothing
 * on `lay`, pressing shows this arrow, holding stretches and turns it toward the pointer, and
 * release passes the offset, times 20, to `scream.ThrowAway`.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {


	public float distance;
	public HurtScreams scream;
	public GameManager manager;
	Vector3 lookPos;
	RaycastHit hit;
	public Camera cam;
	public LayerMask lay;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(manager.isGame &&!manager.isOver && !manager.isLaunched){
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		//If Raycast touches nothing
		if(!Physics.Raycast(ray, out hit, Mathf.Infinity, lay)){
			if(Input.GetMouseButtonDown(0)){
			//Enable arrow at the beginning
			GetComponent<SpriteRenderer>().enabled = true;
			}

			if(Input.GetMouseButton(0)){
				Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10.0f);
				
				lookPos = Camera.main.ScreenToWorldPoint(mousePos);
				distance = Vector2.Distance(new Vector2(lookPos.x, lookPos.y), new Vector2(transform.position.x,transform.position.y));
				distance = Mathf.Abs(distance);
				Vector3 temp = transform.localScale;
				// Length follows the drag distance, so a pointer 25 units away gives a y scale of
				// 2.5.
				temp.y = distance/10;
				transform.localScale = temp;
				lookPos = lookPos - transform.position;
				// Subtracting 90 turns the sprite's up axis toward the pointer; a pointer straight
				// above gives 90 - 90 = 0.
				float angle = Mathf.Atan2(lookPos.y, lookPos.x) * Mathf.Rad2Deg - 90;
				transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
			}else{
				//Disable arrow at the end of drag
				GetComponent<SpriteRenderer>().enabled = false;
			}
			
			if(Input.GetMouseButtonUp(0)){
				scream.ThrowAway(new Vector2(lookPos.x*20, lookPos.y*20));	
				manager.restartBut.SetActive(true);			
			}
		}
		}
	}

}
