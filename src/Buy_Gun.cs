/*
 * Works as a shop target. When a paintball clone hits it, the player's SinglePlayer switches to
 * the gun named by this object's own name, then gets a random look.
 */
using UnityEngine;

public class Buy_Gun : MonoBehaviour {

    public GameObject player;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.name == "PaintBall(Clone)")
        {
            if (gameObject.name.Equals("Buy_Snip"))

                player.GetComponent<SinglePlayer>().Switch_Guns("Sniper");

            else if (gameObject.name.Equals("Buy_Shotgun"))

                player.GetComponent<SinglePlayer>().Switch_Guns("Shotgun");

            else if (gameObject.name.Equals("Buy_Pist"))

                player.GetComponent<SinglePlayer>().Switch_Guns("Pistol");

            else if (gameObject.name.Equals("Buy_SMG"))

                player.GetComponent<SinglePlayer>().Switch_Guns("SMG");

            // The integer overload of Random.Range excludes the upper bound, so the value is 1 to
            // 9, passed as both arguments.
            int random = Random.Range(1, 10);

            player.GetComponent<SinglePlayer>().SetLook(random, random);
        }
    }
}
