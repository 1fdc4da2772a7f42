using UnityEngine;

public class FacePlayer : MonoBehaviour {
	public GameObject head;
	// Use this for initialization
	void Start () {
	
		head = GameObject.Find ("Player");

	}

	// Update is called once per frame
	void Update () {
		if (this.gameObject.name == "Shoot me")
		{
			// Looks at the player's position mirrored through this object, turning its back to the
			// player. With the player at z 0 and the object at z 5, the target is z 10.
			transform.LookAt (2 * transform.position - head.transform.position);
		}
		else
		{
			transform.LookAt (head.transform.position);

		}
	}
}
