using UnityEngine;

public class BloodPixel : MonoBehaviour {

	private SpriteRenderer sr;
	private Color col;
	private float alpha; 
	private float speed;

	// Use this for initialization
	void Start () {

		// This fades alpha from 1 at this rate, so a particle lasts about 0.67 to 1 second.
		speed = Random.Range(1.0f, 1.5f);

		sr = GetComponent<SpriteRenderer>();
		col = sr.color;

		//Random Color
		col.r = Random.Range(0.3f, 0.8f);
		sr.color = col;
		// The force follows local up, so the emitter's rotation sets the spray direction.
		rigidbody2D.AddForce(transform.up * Random.Range(500, 1500));
		alpha = 1;
	}

	
	// Update is called once per frame
	void Update () {
		
		if(alpha > 0){
			alpha -= speed * Time.deltaTime;
			col.a = alpha;
			sr.color = col;
		}else{
			Destroy(gameObject);
		}
	}
}
