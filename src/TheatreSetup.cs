/*
 * Randomises the scene on start. One ball, either heart or iron, is spawned at one of two set
 * positions. One hazard is also placed, either a cactus at a fixed spot or spikes at one of two
 * spots. Each of these choices is an independent even draw.
 */
using UnityEngine;

public class TheatreSetup : MonoBehaviour {
    public Vector3 makeItFallPos1;
    public Vector3 makeItFallPos2;
    public GameObject heartBall;
    public GameObject ironBall;
    public GameObject spikes;
    public GameObject cactus;
	// Use this for initialization
	void Start () {
        makeItFallSetup();
        FallOnSetup();
	}

    void makeItFallSetup()
    {
        // Random.Range(0, 2) with ints returns only 0 or 1, so each spot has an equal chance.
        int fallSpot = UnityEngine.Random.Range(0, 2);
        Vector3 pos = new Vector3(0, 0, 0);
        if (fallSpot == 0)
        {
             
            pos = makeItFallPos1;
        }
        else
        {
            pos = makeItFallPos2;
        }

        int ballType = UnityEngine.Random.Range(0, 2);

        if (ballType == 0)
        {
            Instantiate(heartBall, pos, Quaternion.identity);
        }
        else
        {
            Instantiate(ironBall, pos, Quaternion.identity);
        }
    }

    void FallOnSetup()
    {
        int spikeSpot = UnityEngine.Random.Range(0, 2);
        Vector3 pos = new Vector3(0, 0, 0);

        int hazardType = UnityEngine.Random.Range(0, 2);

        if (hazardType == 0)
        {
            pos = new Vector3(16.7f, -9.3f, 0);
            Instantiate(cactus, pos, Quaternion.identity);
        }
        else
        {
            Vector3 rot = new Vector3(0, 0, 0);
            if (spikeSpot == 0)
            {
                pos = new Vector3(14.1f, -10.5f, 0);
            }
            else
            {
                pos = new Vector3(17.75f, -6.9f, 0);
                // Only the second spike spot is turned 90 degrees about z; the first spot keeps
                // zero rotation.
                rot.z = 90;


            }
            GameObject spikeObj = Instantiate(spikes, pos, Quaternion.identity) as GameObject;
            // The rotation is set after spawning and replaces the identity rotation passed to
            // Instantiate.
            spikeObj.transform.eulerAngles = rot;
        }
    }



	// Update is called once per frame
	void Update () {

	}
}
