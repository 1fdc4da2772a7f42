using UnityEngine;

/// <summary>
/// Shows gun objects the player has unlocked by enabling their renderer and collider.
/// </summary>
public class UnlockedGuns : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// The saved list is a single string. Entries are matched by substring, not parsed.
		GlobalVariables.unlocked_guns = PlayerPrefs.GetString("Unlocked_Guns");
		Get_Unlocked_Guns ();
		Debug.Log (GlobalVariables.unlocked_guns);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// GameObject.Find only returns active objects, so these guns must stay active with only the
	/// renderer and collider disabled. The object name is the token with "_" in place of the
	/// leading "-".
	/// </summary>
	void Get_Unlocked_Guns(){
		GameObject furniture = null;
		/* pistols*/
		if (GlobalVariables.unlocked_guns.Contains ("-White_Pistol")) {
			furniture = GameObject.Find("_White_Pistol");
			furniture.GetComponent<MeshRenderer>().enabled = true;
			furniture.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("-Black_Pistol")) {
			furniture = GameObject.Find("_Black_Pistol");
			furniture.GetComponent<MeshRenderer>().enabled = true;
			furniture.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("-Red_Pistol")) {
			furniture = GameObject.Find("_Red_Pistol");
			furniture.GetComponent<MeshRenderer>().enabled = true;
			furniture.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("-Orange_Pistol")) {
			furniture = GameObject.Find("_Orange_Pistol");
			furniture.GetComponent<MeshRenderer>().enabled = true;
			furniture.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("-Yellow_Pistol")) {
			furniture = GameObject.Find("_Yellow_Pistol");
			furniture.GetComponent<MeshRenderer>().enabled = true;
			furniture.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("-Green_Pistol")) {
			furniture = GameObject.Find("_Green_Pistol");
			furniture.GetComponent<MeshRenderer>().enabled = true;
			furniture.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("-Blue_Pistol")) {
			furniture = GameObject.Find("_Blue_Pistol");
			furniture.GetComponent<MeshRenderer>().enabled = true;
			furniture.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("-Purple_Pistol")) {
			furniture = GameObject.Find("_Purple_Pistol");
			furniture.GetComponent<MeshRenderer>().enabled = true;
			furniture.GetComponent<BoxCollider>().enabled = true;
		}
		/* rifles */
		if (GlobalVariables.unlocked_guns.Contains ("-Grey_Assault Rifle")) {
			furniture = GameObject.Find("_Grey_Assault Rifle");
			furniture.GetComponent<MeshRenderer>().enabled = true;
			furniture.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("-White_Assault Rifle")) {
			furniture = GameObject.Find("_White_Assault Rifle");
			furniture.GetComponent<MeshRenderer>().enabled = true;
			furniture.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("-Black_Assault Rifle")) {
			furniture = GameObject.Find("_Black_Assault Rifle");
			furniture.GetComponent<MeshRenderer>().enabled = true;
			furniture.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("-Red_Assault Rifle")) {
			furniture = GameObject.Find("_Red_Assault Rifle");
			furniture.GetComponent<MeshRenderer>().enabled = true;
			furniture.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("-Orange_Assault Rifle")) {
			furniture = GameObject.Find("_Orange_Assault Rifle");
			furniture.GetComponent<MeshRenderer>().enabled = true;
			furniture.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("-Yellow_Assault Rifle")) {
			furniture = GameObject.Find("_Yellow_Assault Rifle");
			furniture.GetComponent<MeshRenderer>().enabled = true;
			furniture.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("-Green_Assault Rifle")) {
			furniture = GameObject.Find("_Green_Assault Rifle");
			furniture.GetComponent<MeshRenderer>().enabled = true;
			furniture.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("-Blue_Assault Rifle")) {
			furniture = GameObject.Find("_Blue_Assault Rifle");
			furniture.GetComponent<MeshRenderer>().enabled = true;
			furniture.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("-Purple_Assault Rifle")) {
			furniture = GameObject.Find("_Purple_Assault Rifle");
			furniture.GetComponent<MeshRenderer>().enabled = true;
			furniture.GetComponent<BoxCollider>().enabled = true;
		}
		/*snipers*/
		if (GlobalVariables.unlocked_guns.Contains ("Grey_Sniper")) {
			furniture = GameObject.Find("_Grey_Sniper");
			furniture.GetComponent<MeshRenderer>().enabled = true;
			furniture.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("White_Sniper")) {
			furniture = GameObject.Find("_White_Sniper");
			furniture.GetComponent<MeshRenderer>().enabled = true;
			furniture.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("Black_Sniper")) {
			furniture = GameObject.Find("_Black_Sniper");
			furniture.GetComponent<MeshRenderer>().enabled = true;
			furniture.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("Red_Sniper")) {
			furniture = GameObject.Find("_Red_Sniper");
			furniture.GetComponent<MeshRenderer>().enabled = true;
			furniture.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("Orange_Sniper")) {
			furniture = GameObject.Find("_Orange_Sniper");
			furniture.GetComponent<MeshRenderer>().enabled = true;
			furniture.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("Yellow_Sniper")) {
			furniture = GameObject.Find("_Yellow_Sniper");
			furniture.GetComponent<MeshRenderer>().enabled = true;
			furniture.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("Green_Sniper")) {
			furniture = GameObject.Find("_Green_Sniper");
			furniture.GetComponent<MeshRenderer>().enabled = true;
			furniture.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("Blue_Sniper")) {
			furniture = GameObject.Find("_Blue_Sniper");
			furniture.GetComponent<MeshRenderer>().enabled = true;
			furniture.GetComponent<BoxCollider>().enabled = true;
		}
		if (GlobalVariables.unlocked_guns.Contains ("Purple_Sniper")) {
			furniture = GameObject.Find("_Purple_Sniper");
			furniture.GetComponent<MeshRenderer>().enabled = true;
			furniture.GetComponent<BoxCollider>().enabled = true;
		}
	}
}
