/*
 * Fades a sprite's alpha from 1 down to 0 at speed per second after trigger contact; LEDs that are
 * not menu LEDs start hidden.
 */
using UnityEngine;

public class LED : MonoBehaviour {

    public float speed;
    public bool isActive;   
    public bool isMenu;
    Color col;
    SpriteRenderer sr;
	void Start () {
        sr  = GetComponent<SpriteRenderer>();
        col = sr.color;
        if(!isMenu){
        col.a =0;
        sr.color = col;
        }
	}
	
	void Update () {
        if(isActive){
        col.a -= speed*Time.deltaTime;
        
        if(col.a <=0)
            isActive = false;

        sr.color  = col;
        }
	}

    /// <summary>
    /// Runs on every physics step while a collider stays inside, so the light stays at full alpha
    /// while it is touched.
    /// </summary>
    void OnTriggerStay2D()
    {
        isActive = true;
        col.a    = 1;
        sr.color = col;
    }

}
