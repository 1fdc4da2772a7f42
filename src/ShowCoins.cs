using UnityEngine;

public class ShowCoins : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // Read once at start, so later coin changes are not shown; a missing key shows 0.
        GetComponent<TextMesh>().text = "" + PlayerPrefs.GetInt("Coins");
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
