using UnityEngine;

/// <summary>
/// Only stores a head reference; Start and Update are empty.
/// </summary>
public class Body_Rotation : MonoBehaviour {
    public GameObject head;     // head object
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
    }
}
