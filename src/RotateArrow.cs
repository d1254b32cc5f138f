/*
 * Turns this object so its local x axis points at the object tagged "target". It does this once at
 * start and again each frame while the left mouse button is held.
 */
using UnityEngine;

public class RotateArrow : MonoBehaviour {

    Transform target;
    public float speed;

    void Awake () {   
        
    }
    
    void Start () {
        target = GameObject.FindWithTag("target").transform;

        float angle;           
        // Atan2 takes y first and then x; for example, a target 1 up and 1 right of this object
        // gives 45 degrees.
        angle = Mathf.Atan2 (target.position.y - transform.position.y, target.position.x - transform.position.x) *Mathf.Rad2Deg;
        transform.eulerAngles = new Vector3(0,0,angle);
    }
    
    void Update () {
        if(Input.GetMouseButton(0))
        {
            float angle;           
            angle = Mathf.Atan2 (target.position.y - transform.position.y, target.position.x - transform.position.x) *Mathf.Rad2Deg;
            transform.eulerAngles = new Vector3(0,0,angle);        
        }
    }
}
