/*
 * Sets the shared PlayerGlobalVariables.mode to build, shoot or dash when that mode's configured
 * key goes down, so other scripts can read it.
 */
using UnityEngine;

public class SwitchMode : MonoBehaviour {

	public SwitchMode(){

	}

	// Use this for initialization
	void Start(){

	}

	// Update is called once per frame
	void Update(){
		if (Input.GetKeyDown (PlayerGlobalVariables.buildCode)) {
			PlayerGlobalVariables.mode = "build";
			Debug.Log("Building mode");
		}

		if(Input.GetKeyDown (PlayerGlobalVariables.shootCode)){
			PlayerGlobalVariables.mode = "shoot";
			Debug.Log("Shooting mode");
		}

		// Checked last, so dash wins if several mode keys go down in the same frame.
		if(Input.GetKeyDown(PlayerGlobalVariables.dashCode)){
			PlayerGlobalVariables.mode = "dash";
			Debug.Log("Dashing mode");
		}
		
	}
}
