/*
 * Loads the saved unlocked-gun string from PlayerPrefs into GlobalVariables.unlocked_guns when the
 * scene starts. It then reveals each unlocked gun by enabling its renderer and box collider. Each
 * unlock is a substring test: a gun name found in the string turns on the scene object of the same
 * name with a leading underscore. Nothing is hidden here, so the effect only adds visibility to
 * whatever the scene starts with.
 */
using UnityEngine;

public class UnlockedGuns : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// GetString returns an empty string when the key was never saved; then no Contains test
		// matches and every gun stays as the scene set it.
		GlobalVariables.unlocked_guns = PlayerPrefs.GetString("Unlocked_Guns");
		// Must follow the load above, because every test reads GlobalVariables.unlocked_guns.
		Get_Unlocked_Guns ();
		Debug.Log (GlobalVariables.unlocked_guns);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void Get_Unlocked_Guns(){
		// One variable is reused for each lookup; its value only matters within the block that
		// just assigned it.
		GameObject gun = null;
		/* pistols*/
		if (GlobalVariables.unlocked_guns.Contains ("-White_Pistol")) {
			// GameObject.Find sees only active objects, so each listed gun object must be active
			// even while its renderer and collider are off; otherwise gun is null and the next
			// line throws.
			gun = GameObject.Find("_White_Pistol");
			gun.GetComponent<MeshRenderer>().enabled = true;
			// Enabling the collider together with the renderer makes the gun take part in physics
			// and raycasts as well as appear.
			gun.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("-Black_Pistol")) {
			gun = GameObject.Find("_Black_Pistol");
			gun.GetComponent<MeshRenderer>().enabled = true;
			gun.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("-Red_Pistol")) {
			gun = GameObject.Find("_Red_Pistol");
			gun.GetComponent<MeshRenderer>().enabled = true;
			gun.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("-Orange_Pistol")) {
			gun = GameObject.Find("_Orange_Pistol");
			gun.GetComponent<MeshRenderer>().enabled = true;
			gun.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("-Yellow_Pistol")) {
			gun = GameObject.Find("_Yellow_Pistol");
			gun.GetComponent<MeshRenderer>().enabled = true;
			gun.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("-Green_Pistol")) {
			gun = GameObject.Find("_Green_Pistol");
			gun.GetComponent<MeshRenderer>().enabled = true;
			gun.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("-Blue_Pistol")) {
			gun = GameObject.Find("_Blue_Pistol");
			gun.GetComponent<MeshRenderer>().enabled = true;
			gun.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("-Purple_Pistol")) {
			gun = GameObject.Find("_Purple_Pistol");
			gun.GetComponent<MeshRenderer>().enabled = true;
			gun.GetComponent<BoxCollider>().enabled = true;
		}
		/* rifles */
		if (GlobalVariables.unlocked_guns.Contains ("-Grey_Assault Rifle")) {
			gun = GameObject.Find("_Grey_Assault Rifle");
			gun.GetComponent<MeshRenderer>().enabled = true;
			gun.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("-White_Assault Rifle")) {
			gun = GameObject.Find("_White_Assault Rifle");
			gun.GetComponent<MeshRenderer>().enabled = true;
			gun.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("-Black_Assault Rifle")) {
			gun = GameObject.Find("_Black_Assault Rifle");
			gun.GetComponent<MeshRenderer>().enabled = true;
			gun.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("-Red_Assault Rifle")) {
			gun = GameObject.Find("_Red_Assault Rifle");
			gun.GetComponent<MeshRenderer>().enabled = true;
			gun.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("-Orange_Assault Rifle")) {
			gun = GameObject.Find("_Orange_Assault Rifle");
			gun.GetComponent<MeshRenderer>().enabled = true;
			gun.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("-Yellow_Assault Rifle")) {
			gun = GameObject.Find("_Yellow_Assault Rifle");
			gun.GetComponent<MeshRenderer>().enabled = true;
			gun.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("-Green_Assault Rifle")) {
			gun = GameObject.Find("_Green_Assault Rifle");
			gun.GetComponent<MeshRenderer>().enabled = true;
			gun.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("-Blue_Assault Rifle")) {
			gun = GameObject.Find("_Blue_Assault Rifle");
			gun.GetComponent<MeshRenderer>().enabled = true;
			gun.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("-Purple_Assault Rifle")) {
			gun = GameObject.Find("_Purple_Assault Rifle");
			gun.GetComponent<MeshRenderer>().enabled = true;
			gun.GetComponent<BoxCollider>().enabled = true;
		}
		/*snipers*/
		if (GlobalVariables.unlocked_guns.Contains ("Grey_Sniper")) {
			gun = GameObject.Find("_Grey_Sniper");
			gun.GetComponent<MeshRenderer>().enabled = true;
			gun.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("White_Sniper")) {
			gun = GameObject.Find("_White_Sniper");
			gun.GetComponent<MeshRenderer>().enabled = true;
			gun.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("Black_Sniper")) {
			gun = GameObject.Find("_Black_Sniper");
			gun.GetComponent<MeshRenderer>().enabled = true;
			gun.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("Red_Sniper")) {
			gun = GameObject.Find("_Red_Sniper");
			gun.GetComponent<MeshRenderer>().enabled = true;
			gun.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("Orange_Sniper")) {
			gun = GameObject.Find("_Orange_Sniper");
			gun.GetComponent<MeshRenderer>().enabled = true;
			gun.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("Yellow_Sniper")) {
			gun = GameObject.Find("_Yellow_Sniper");
			gun.GetComponent<MeshRenderer>().enabled = true;
			gun.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("Green_Sniper")) {
			gun = GameObject.Find("_Green_Sniper");
			gun.GetComponent<MeshRenderer>().enabled = true;
			gun.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("Blue_Sniper")) {
			gun = GameObject.Find("_Blue_Sniper");
			gun.GetComponent<MeshRenderer>().enabled = true;
			gun.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("Purple_Sniper")) {
			gun = GameObject.Find("_Purple_Sniper");
			gun.GetComponent<MeshRenderer>().enabled = true;
			gun.GetComponent<BoxCollider>().enabled = true;
		}
	}
}
