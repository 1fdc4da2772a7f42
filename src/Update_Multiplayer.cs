using UnityEngine;

/// <summary>
/// An empty component. Both Unity callbacks do nothing.
/// </summary>
public class Update_Multiplayer : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
