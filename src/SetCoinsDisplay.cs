/*
 * Every three seconds, rewrites this object's TextMesh with the saved Coins count.
 */
using UnityEngine;

public class SetCoinsDisplay : MonoBehaviour {

	private float rate = 3f;

	void Start () {
		InvokeRepeating("SlowUpdate",0f,rate);
	}
	
	void SlowUpdate() {
		GetComponent<TextMesh>().text = "You have " + PlayerPrefs.GetInt("Coins") + " Coins.";
	}
}
