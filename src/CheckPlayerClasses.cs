using UnityEngine;

/// <summary>
/// Runs once at scene start. A class counts as unlocked only when its PlayerPrefs int is exactly 1;
/// a missing key reads as 0 and stays locked.
/// </summary>
public class CheckPlayerClasses : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    // Each block swaps the red backing for the green one, enables the choose button's renderer
	    // and collider, and hides both lock objects. GameObject.Find returns only active objects,
	    // so each named object must be active when Start runs.
	    if (PlayerPrefs.GetInt("Shotgun") == 1)
        {
            GameObject.Find("RedShotgunBack").GetComponent<MeshRenderer>().enabled = false;
            GameObject.Find("GreenShotgunBack").GetComponent<MeshRenderer>().enabled = true;

            GameObject temp = GameObject.Find("ChooseShotgun");

            temp.GetComponent<MeshRenderer>().enabled = true;
            temp.GetComponent<BoxCollider>().enabled = true;

            GameObject temp2 = GameObject.Find("ShotgunLock");
            temp2.SetActive(false);

            GameObject temp3 = GameObject.Find("ShotgunUnlock");
            temp3.SetActive(false);
        }

        if (PlayerPrefs.GetInt("Sniper") == 1)
        {
            GameObject.Find("RedSniperBack").GetComponent<MeshRenderer>().enabled = false;
            GameObject.Find("GreenSniperBack").GetComponent<MeshRenderer>().enabled = true;

            GameObject temp = GameObject.Find("ChooseSniper");
            temp.GetComponent<MeshRenderer>().enabled = true;
            temp.GetComponent<BoxCollider>().enabled = true;

            GameObject temp2 = GameObject.Find("SniperLock");
            temp2.SetActive(false);

            GameObject temp3 = GameObject.Find("SniperUnlock");
            temp3.SetActive(false);
        }

        if (PlayerPrefs.GetInt("Assault") == 1)
        {
            GameObject.Find("RedAssaultBack").GetComponent<MeshRenderer>().enabled = false;
            GameObject.Find("GreenAssaultBack").GetComponent<MeshRenderer>().enabled = true;

            GameObject temp = GameObject.Find("ChooseAssault");
            temp.GetComponent<MeshRenderer>().enabled = true;
            temp.GetComponent<BoxCollider>().enabled = true;

            GameObject temp2 = GameObject.Find("AssaultLock");
            temp2.SetActive(false);

            GameObject temp3 = GameObject.Find("AssaultUnlock");
            temp3.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
