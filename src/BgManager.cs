using UnityEngine;
using System.Collections.Generic;

public class BgManager : MonoBehaviour {
	public List<GameObject> colorList = new List<GameObject>();


	// Use this for initialization
	void Start () {
		// The integer max is exclusive, so every index can be picked.
		int random = Random.Range(0, colorList.Count);
		colorList[random].SetActive(true);

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
