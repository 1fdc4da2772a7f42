/*
 * Unlocks gun choices in a menu from saved preferences: when Start runs, each of three saved flags
 * that equals 1 turns its red backing off and its green backing on, makes its choose object
 * visible and clickable, and deactivates its lock and unlock objects. Any other value, including
 * the 0 that PlayerPrefs returns for a missing key, leaves that gun's objects as the scene set
 * them.
 */
using UnityEngine;

public class CheckPlayerClasses : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    // GameObject.Find returns only active objects, so every object named in a block must exist
	    // and be active when Start runs; a missing one gives null, the next line throws, and the
	    // later blocks never run.
	    if (PlayerPrefs.GetInt("Shotgun") == 1)
        {
            GameObject.Find("RedShotgunBack").GetComponent<MeshRenderer>().enabled = false;
            GameObject.Find("GreenShotgunBack").GetComponent<MeshRenderer>().enabled = true;

            GameObject choose = GameObject.Find("ChooseShotgun");

            choose.GetComponent<MeshRenderer>().enabled = true;
            choose.GetComponent<BoxCollider>().enabled = true;

            GameObject gunLock = GameObject.Find("ShotgunLock");
            gunLock.SetActive(false);

            GameObject unlock = GameObject.Find("ShotgunUnlock");
            unlock.SetActive(false);
        }

        if (PlayerPrefs.GetInt("Sniper") == 1)
        {
            GameObject.Find("RedSniperBack").GetComponent<MeshRenderer>().enabled = false;
            GameObject.Find("GreenSniperBack").GetComponent<MeshRenderer>().enabled = true;

            GameObject choose = GameObject.Find("ChooseSniper");
            choose.GetComponent<MeshRenderer>().enabled = true;
            choose.GetComponent<BoxCollider>().enabled = true;

            GameObject gunLock = GameObject.Find("SniperLock");
            gunLock.SetActive(false);

            GameObject unlock = GameObject.Find("SniperUnlock");
            unlock.SetActive(false);
        }

        if (PlayerPrefs.GetInt("Assault") == 1)
        {
            GameObject.Find("RedAssaultBack").GetComponent<MeshRenderer>().enabled = false;
            GameObject.Find("GreenAssaultBack").GetComponent<MeshRenderer>().enabled = true;

            GameObject choose = GameObject.Find("ChooseAssault");
            choose.GetComponent<MeshRenderer>().enabled = true;
            choose.GetComponent<BoxCollider>().enabled = true;

            GameObject gunLock = GameObject.Find("AssaultLock");
            gunLock.SetActive(false);

            GameObject unlock = GameObject.Find("AssaultUnlock");
            unlock.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
