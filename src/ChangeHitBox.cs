using UnityEngine;

public class ChangeHitBox : MonoBehaviour {

    public GameObject netplayer;

    private BoxCollider collider;

	// Use this for initialization
	void Start () {

		// Cached once. Update copies only the center each frame, never the size.
		collider = netplayer.GetComponent<BoxCollider>();

	}
	
	// Update is called once per frame
	void Update () {

        // copy the center of the player's hit box
		this.gameObject.GetComponent<BoxCollider>().center = collider.center;

	}
}
