/*
 * Drives a player's drop from the hub into a battle royale round. Each frame checkStart reads the
 * shared BattleRoyalVariables.playerState. While it is "dropping", the code hides every avatar
 * tagged NetworkedPlayer once, shows a 15-second countdown on the UIResult text mesh, and raycasts
 * forward to put a teleport marker on a Floor surface. Pressing the dash key then sets a slide
 * target and switches the state to "battleRoyale". Update eases the player toward that target for
 * two seconds, then shows the avatars again. If the countdown ends first, health is sent as 0 and
 * the state returns to "waiting".
 */
using System;
using UnityEngine.UI;

using UnityEngine;

public class JoinBattle : MonoBehaviour {

    public GameObject player;
    private string state;
    public GameObject battleRoyalTeleport;
    public GameObject dashCollider;
    public Collider checkPlayers;
    private bool startRoyale;
    private Vector3 slideTo;
    private float slideCount;
    private Vector3 beforeVec;
    private float dropCounter;
    private bool hasHidden;
    private GameObject result;

    void Start(){
        startRoyale = false;
        state = "hub";
        slideTo = Vector3.zero;
        slideCount = 0;
        dropCounter = 0;
        hasHidden = false;
        result = GameObject.Find("UIResult");
    }
	// Update is called once per frame
	void Update () {
        checkStart();
        if (startRoyale)
        {
            // slideCount adds up elapsed seconds, so the slide ends after about two seconds
            // whatever the frame rate, and the counters reset for the next drop.
            if (slideCount >= 2)
            {
                startRoyale = false;
                slideCount = 0;
                dropCounter = 0;
                ShowAllPlayers();
                hasHidden = false;
            }
            else
            {
                // A Lerp factor of 2 * deltaTime closes a fraction of the remaining gap each
                // frame. At 60 fps that is about 3.3%, so the player eases in and may stop short
                // of slideTo.
                player.transform.position = Vector3.Lerp(player.transform.position, slideTo, 2 * Time.deltaTime);
                slideCount += Time.deltaTime;
            }
        }
    }
    private void HideAllPlayers()
    {
        GameObject[] players = GameObject.FindGameObjectsWithTag("NetworkedPlayer");
        foreach (GameObject p in players)
        {
                p.GetComponent<NetworkedPlayer>().avatar.SetActive(false);
        }
    }
    private void ShowAllPlayers()
    {
        GameObject[] players = GameObject.FindGameObjectsWithTag("NetworkedPlayer");
        foreach (GameObject p in players)
        {
            p.GetComponent<NetworkedPlayer>().avatar.SetActive(true);
        }
    }

    private void checkStart()
    {
        if (BattleRoyalVariables.playerState == "dropping")
        {
            // hasHidden limits the hiding and the cancelDash reset to once per drop instead of
            // every frame.
            if(!hasHidden)
            {
                HideAllPlayers();
                
                PlayerGlobalVariables.cancelDash = false;
                hasHidden = true;
            }

            
            // After 15 seconds without a dash, the hidden players are shown again, the health bar
            // is set to 0 and the player goes back to waiting.
            if (dropCounter > 15)
            {
                result.GetComponent<MeshRenderer>().enabled = false;
                dropCounter = 0;
                ShowAllPlayers();
                GlobalVariables.NetPlayer.Send_Healthbar_Updates(0);

                BattleRoyalVariables.playerState = "waiting";
                hasHidden = false;
                

            }
            else
            {
                if(!result.GetComponent<MeshRenderer>().enabled)
                {
                    result.GetComponent<MeshRenderer>().enabled = true;
                }
                // With dropCounter at 3.6, 15 - 3.6 = 11.4 rounds to 11, so the text reads "11
                // seconds to drop before elimination!".
                result.GetComponent<TextMesh>().text = System.Math.Round(15 - dropCounter, 0) + " seconds to drop before elimination!";
                dropCounter += Time.deltaTime;
            }

            bool hit;
            RaycastHit hitInfo;
            hit = Physics.Raycast(transform.position, transform.forward, out hitInfo, 300);


            if (hit == true && hitInfo.transform.tag == "Floor")
            {
                if (!battleRoyalTeleport.active)
                {
                    battleRoyalTeleport.SetActive(true);
                }
                // The marker sits 0.2 units above the hit point.
                battleRoyalTeleport.transform.position = new Vector3(hitInfo.point.x, hitInfo.point.y + 0.2f, hitInfo.point.z);
                if (Input.GetKeyDown(PlayerGlobalVariables.dashCode) && !PlayerGlobalVariables.cancelDash && !dashCollider.GetComponent<dashCollider>().isTriggered())
                {
                    Vector3 tele = hitInfo.point;
                    // The slide ends 2.2 units above the aimed floor point.
                    slideTo = new Vector3(tele.x, tele.y + 2.2f, tele.z);
                    startRoyale = true;
                    // Clearing hasHidden lets the next drop hide the avatars again.
                    hasHidden = false;
                    BattleRoyalVariables.playerState = "battleRoyale";
                    result.GetComponent<MeshRenderer>().enabled = false;

                }
            }
        }
        else if (battleRoyalTeleport.active)
        {
            battleRoyalTeleport.SetActive(false);
        }
    }
}
