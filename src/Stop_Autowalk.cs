using UnityEngine;

public class Stop_Autowalk : MonoBehaviour {
	public GameObject Player;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Any collision stops autowalk. Leaving the collision always sets speed back to 5, whatever it
	/// was before.
	/// </summary>
	void OnCollisionEnter(Collision other) {
		Player.GetComponent<Autowalk> ().speed = 0;
	}
	void OnCollisionExit(Collision other) {
		Player.GetComponent<Autowalk> ().speed = 5;
	}
}
