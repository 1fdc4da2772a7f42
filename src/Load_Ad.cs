using UnityEngine;

public class Load_Ad : MonoBehaviour {
    public GameObject loadMsg;          // loading ad object
    public GameObject slowMsg;          // slow internetconnection object

    private float counter;              // time spent loading
	// Use this for initialization
	void Start () {
        counter = 0;
	}
	
	// Update is called once per frame
	void Update () {

        // After more than 50 seconds the slow-connection message appears and is never hidden here.
        if (counter > 50)
        {
            slowMsg.SetActive(true);
        }

        Update_Load();
        counter += Time.deltaTime;
	}

    /// <summary>
    /// percent is adProgress / adTotal. The messages overwrite in order, so the highest threshold
    /// passed wins.
    /// </summary>
    void Update_Load()
    {
        string loadString = string.Empty;
        float percent = 1;

        // set percent
        percent = (float)GlobalVariables.adProgress / GlobalVariables.adTotal;

        // load messages checkers
        if (percent > 0.2f)
        {
            loadMsg.GetComponent<TextMesh>().text = "Loading 360° Ad..";    // loading 360 vr comericals
        }
        if (percent > 0.7f)
        {
            loadMsg.GetComponent<TextMesh>().text = "Connecting to Online Lobby..";     // connecting to lobby
        }
        if (percent > 0.9f)
        {
            loadMsg.GetComponent<TextMesh>().text = "Playing Ad..";                     // play ads
        }
        if (percent >= 1)
        {
            loadMsg.GetComponent<TextMesh>().text = "Ready";                            // ready
        }

        // scale percentage to the bar length
        percent *= 32f;

        // Draws (int)(percent * 32) + 1 bars, e.g. 0.5 gives 17 and 1.0 gives 33. A percent of 0
        // still shows one bar.
        for (int i = 0; i <= (int)percent; i++)
        {
            loadString += "|";
        }

        // loading part
        GetComponent<TextMesh>().text = loadString;
    }
}
