using UnityEngine;

public class Tutorial_Shooting : MonoBehaviour {
	private bool alreadyShot;
	
	// Use this for initialization
	void Start () {
		alreadyShot = false;

	}
	
	// Update is called once per frame
	void Update () {


	}
	/// <summary>
	/// Each target counts once because it deactivates itself on the first hit. The third target hit
	/// moves the tutorial to stage 3.
	/// </summary>
	void OnCollisionEnter(Collision other){
		if (other.gameObject.name == "PaintBall(Clone)") {
			alreadyShot = true;
			GlobalVariables.shootTutorial++;
			this.gameObject.SetActive(false);
			if(GlobalVariables.shootTutorial == 3){
				PlayerGlobalVariables.stage = 3;
			} 
		}
	}
}
