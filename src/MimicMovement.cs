using UnityEngine;

public class MimicMovement : MonoBehaviour {


    private GameObject player;

    // Use this for initialization
    void Start () {
        // GameObject.Find returns null if no active object has this name.
        player = GameObject.Find("NetworkedPlayer");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
