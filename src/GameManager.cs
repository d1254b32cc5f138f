/*
 * Holds the round state other scripts read: Start loads the saved best, shows ads on the menu and
 * activates one random trap layout. After `countToStart` has been set for half a second `isGame`
 * turns on; during play Update refreshes the texts, saves any new best and, once launched, runs
 * the timer down until the round ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {
	public bool isReplay;
	public bool isWin;
	public bool canShoot;
	public bool countToStart;
	public GameObject closeGate;
	public GameObject guyPref;
	public GameObject tutoObj;
	public GameObject overUI;
	public GameObject gameUI;
	public GameObject restartBut;
	public TextMesh scoreText, bestText, timerText;
	public GUIStyle scoreStyle;
	Rect frame;
	public int score, best;
	public AudioSource audio;
	public AdsCaller adsCaller;
	public bool isGame, isTuto, isMenu, isOver, isLaunched;
	//Timer
	public float timer;
	float chrono;
	//List of differents traps
	public List<GameObject> TrapsForms = new List<GameObject>();
	public int attempts = 3;
	public HurtScreams scream;
	
	// Use this for initialization
	void Start () {
		// Returns 0 when no best has been saved yet.
		best = PlayerPrefs.GetInt("best");
	
		audio = GetComponent<AudioSource>();
		frame = new Rect (0,0,Screen.width, Screen.height);

		adsCaller = GetComponent<AdsCaller>();
		
		//If this is the Menu
		if(isMenu){
			adsCaller.ShowAppLovin();
		}
		
		TrapsForms[Random.Range(0, TrapsForms.Count)].SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {

		if(countToStart){
			if(chrono < 0.5f){
				chrono +=Time.deltaTime;
			}else{
				isGame = true;
				chrono = 0;
			}
		}

		if(isGame && !isOver){
			scoreText.text = "Score: "+score;
			bestText.text = "Best: "+best;
			timerText.text = timer.ToString("0.00");

			if(score > best){
				best = score;	
				PlayerPrefs.SetInt("best", best);
			}

			if(isLaunched){
				timer -= Time.deltaTime;
			}
			
			// Reaching zero shows the end UI and stops the round; `isOver` keeps this block from
			// running again.
			if(timer <= 0){
				overUI.SetActive(true);
				isOver = true;
				isGame = false;
				adsCaller.ShowChartBoost();
			}
		}
	}

	void OnApplicationQuit() {
		PlayerPrefs.SetInt("best", best);
	}
	

}
