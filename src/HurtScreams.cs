/*
 * Holds the shared audio, parts and flags of a ragdoll, which its HurtBehavior children read, and
 * can fling the body loose. When isDestroy is set, it counts life down each frame and then spawns
 * explosion at pos and destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class HurtScreams : MonoBehaviour {

    public List<AudioClip> screams = new List<AudioClip>();
    public bool WithBlood;
    public AudioClip smash;
    public AudioSource audio;
    public Vector2 theY,theX;
    public GameManager manager;
    public GameObject head,body,explosion,xObj,corObj;
    public float life;
    public bool isDestroy;
    public Transform pos;

    void Awake ()
    {
        audio = GetComponent<AudioSource> ();
    }
    
    void Start ()
    {
       
    }
    public void ThrowAway(Vector2 vec)
    {
        // The head's hinge is disabled before the body is pushed, so the head is no longer held to
        // the body by that joint.
        head.GetComponent<HingeJoint2D>().enabled= false;
        body.GetComponent<Rigidbody2D>().AddForce(vec,ForceMode2D.Impulse);
    }
    void Update ()
    {
        if(isDestroy)
        {
            life-=Time.deltaTime;
            if(life<=0)
            {
                Instantiate(explosion,pos.position,Quaternion.identity);
                Destroy(this.gameObject);
            }
        }
    }
}
