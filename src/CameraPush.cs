/*
 * Keeps this object on the first entry of `players` each frame, copying its x and y while the z
 * saved in `Start` stays fixed.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraPush : MonoBehaviour {

	Transform trans;
	public Vector3 pos;
	public float limitDistance;
	public float amountToAdd;
	public float speed;
	public float addNow;
	public float dist;

	GameManager manager;

	public List<GameObject> players = new List<GameObject>();

	// Use this for initialization
	void Start () {
		trans = transform;
		pos = trans.position;
		manager = GameObject.FindWithTag("Manager").GetComponent<GameManager>();
	}
	
	// Update is called once per frame
	void Update () {
		// Throws if `players` is empty.
		pos.y = players[0].transform.position.y;
		pos.x = players[0].transform.position.x;
		trans.position = pos;
	}
}
