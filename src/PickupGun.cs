/*
 * Handles weapon pickups. When a spawned drop enters this trigger and GlobalVariables.NetPlayer
 * exists with an active avatar, it switches that player to the matching gun and asks it to delete
 * the drop.
 */
using UnityEngine;

public class PickupGun : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider other)
    {
        if(GlobalVariables.NetPlayer != null)
        {
            if (GlobalVariables.NetPlayer.avatar.activeSelf)
            {
                // Pistol, Assault, Sniper and Shotgun drops map to the Pistol, SMG, Sniper and
                // Shotgun guns. Other objects entering the trigger are ignored.
                if (other.gameObject.name == "PistolDrop(Clone)")
                {
                    GlobalVariables.NetPlayer.Switch_Guns("Pistol");
                    // DeleteGun receives the drop's name and position rather than the object
                    // itself.
                    GlobalVariables.NetPlayer.DeleteGun("PistolDrop(Clone)", other.gameObject.transform.position);
                }
                else if (other.gameObject.name == "AssaultDrop(Clone)")
                {
                    GlobalVariables.NetPlayer.Switch_Guns("SMG");
                    GlobalVariables.NetPlayer.DeleteGun("AssaultDrop(Clone)", other.gameObject.transform.position);
                }
                else if (other.gameObject.name == "SniperDrop(Clone)")
                {
                    GlobalVariables.NetPlayer.Switch_Guns("Sniper");
                    GlobalVariables.NetPlayer.DeleteGun("SniperDrop(Clone)", other.gameObject.transform.position);
                }
                else if (other.gameObject.name == "ShotgunDrop(Clone)")
                {
                    GlobalVariables.NetPlayer.Switch_Guns("Shotgun");
                    GlobalVariables.NetPlayer.DeleteGun("ShotgunDrop(Clone)", other.gameObject.transform.position);
                }
            }

        }
    }
}
