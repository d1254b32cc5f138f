/*
 * Reacts to physics contacts on one part of a ragdoll. Hits from objects whose tag contains
 * asteroid, weapon or ground detach the head and tint this part red. While a game is running,
 * those hits can also start blood, play a sound and add points to the GameManager score. Touching
 * the ground ends the game, and the body part moving past local x = -10 marks the launch and
 * closes the gate.
 */
using UnityEngine;

public class HurtBehavior : MonoBehaviour {
    SpriteRenderer sr;
    public Sprite nor;
    public Sprite hurt;
    public bool isHead;
    public bool isBody;
    BloodEmitter blood;
    public Vector2 range;
    HurtScreams scream;
    GameManager manager;
    void Awake () {
        sr       = GetComponent<SpriteRenderer> ();
        blood    = GetComponent<BloodEmitter> ();
        scream   = transform.parent.GetComponent<HurtScreams> ();
        // The scene must contain an object tagged "Manager" with a GameManager, and the parent
        // must carry HurtScreams, or the later calls fail.
        manager =GameObject.FindWithTag("Manager").GetComponent<GameManager>();
    }
    void Start ()
    {
    }    
    void Update ()
    {    
        if (isBody==true) {
            if (transform.localPosition.x <-10) {
                manager.isLaunched=true;
                manager.closeGate.SetActive(true);
            }
        }
    }
           
    void OnCollisionEnter2D (Collision2D coll) 
    {  
        if (coll.gameObject.tag.Contains("asteroid")||coll.gameObject.tag.Contains("weapon")||coll.gameObject.tag.Contains("ground")) {
            scream.head.GetComponent<HingeJoint2D>().enabled = false;
            int value = UnityEngine.Random.Range(0,scream.screams.Count);
            sr.color      = new Color(1,0.5f,0.5f,1);
            if(manager.isGame&&!manager.isOver)
                {
                    if(scream.WithBlood)
                        blood.canSend =true;
                    scream.audio.PlayOneShot(scream.smash,0.3f)  ;                  
                    // Random.Range with ints excludes its upper bound, so each hit adds between 5
                    // and 9 points.
                    manager.score+=Random.Range(5,10);
                }
        }
        // The isOver check limits this to the first ground contact; later contacts skip it because
        // isOver is already true.
        if (coll.gameObject.tag.Contains("ground")&&!manager.isOver) {            
            manager.overUI.SetActive(true);
            manager.isGame=false;
            manager.isOver =true;
            manager.adsCaller.ShowChartBoost();
        }
    }

      void OnTriggerEnter2D (Collider2D coll) {
        if (coll.tag.Contains("arrow")) {
            GetComponent<Rigidbody2D>().AddForce(new Vector2(-20,0),ForceMode2D.Impulse);
        }
    }
}
