/*
 * Runs the local client's battle royale round from a lobby trigger volume. It counts networked
 * players inside that trigger into BattleRoyalVariables.playersLeft, shows the queue, countdown
 * and force-field text, and each frame moves the player through waiting, dropping and playing,
 * spectating or winning. Match start timing compares BattleRoyalVariables.timer with
 * PhotonNetwork.ServerTimestamp in milliseconds, while in-match timers add up Time.deltaTime
 * seconds locally. Reset is the path back from a round: it restores the saved lobby position and
 * clears the local timers and the result banner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleRoyalController : MonoBehaviour {

    private int player_count;

    public GameObject playerCount;

    public GameObject playerMap;

    private float timer;

    private int battleRoyaleCount;

    private float storedStartTime;

    private float storedDuration;

    private bool royaleTimerBool;

    /// <summary>
    /// Milliseconds until the shared match start. It is recomputed each frame while the queue is
    /// waiting with two or more players, and zero or below means the match starts.
    /// </summary>
    private float royaleTimer;

    /// <summary>
    /// Seconds the win banner has been shown; once this passes 10 the winner is sent back to the
    /// lobby.
    /// </summary>
    private float royaleInGameTimer;

    /// <summary>
    /// Seconds spent on the spectate map; once this passes 5, Reset runs.
    /// </summary>
    private float spectateTimer;

    public GameObject battleRoyaleStatus;

    public GameObject JoinQueue;

    public GameObject storm;

    /// <summary>
    /// The scene object named "Player", found once in Start and moved to the drop point when the
    /// match starts.
    /// </summary>
    private GameObject player;

    /// <summary>
    /// Current x and y scale of the storm. It starts at 27 and shrinks once playTimer passes 120
    /// seconds.
    /// </summary>
    private float newScale;

    private bool royaleCheck;

    /// <summary>
    /// Seconds since this client entered the match; it drives both the force-field countdown and
    /// the storm shrink.
    /// </summary>
    private float playTimer;


    // Use this for initialization
    void Start () {
        BattleRoyalVariables.playerState = "waiting";
        PlayerGlobalVariables.playerMap = "Lobby";
        royaleCheck = false;
        player = GameObject.Find("Player");
        player_count = 0;
        battleRoyaleCount = 0;
        royaleTimerBool = false;
        royaleTimer = 0;
        royaleInGameTimer = 0;
        spectateTimer = 0;
        playTimer = 0;
        newScale = 27;
	}

    /// <summary>
    /// Counts every object in the scene tagged NetworkedPlayer, not only those inside this trigger.
    /// Update calls it several times per frame.
    /// </summary>
    int GetTotalPlayers()
    {
        int count = 0;
        GameObject[] playersInRoyale = GameObject.FindGameObjectsWithTag("NetworkedPlayer");
        foreach(GameObject player in playersInRoyale)
        {
            count++;
        }
        return count;
    }

    /// <summary>
    /// Returns the local player from a round. It moves the player back to the position saved at
    /// match start, reactivates it with guns and full health, and sets map and state back to lobby.
    /// It also leaves the queue, zeroes the round timers, restores the storm scale value and hides
    /// the banner. It expects an object named UIResult to exist in the scene.
    /// </summary>
    void Reset()
    {
        GlobalVariables.NetPlayer.Get_Player().transform.position = BattleRoyalVariables.beforePos;
        GlobalVariables.NetPlayer.SetActive(true);
        GlobalVariables.NetPlayer.enableGuns();
        GlobalVariables.NetPlayer.Heal();
        PlayerGlobalVariables.playerMap = "Lobby";
        BattleRoyalVariables.playerState = "lobby";
        PlayerGlobalVariables.cancelDash = false;
        BattleRoyalVariables.inQueue = false;
        spectateTimer = 0;
        royaleInGameTimer = 0;
        royaleTimer = 0;
        playTimer = 0;
        newScale = 27;
        royaleTimerBool = false;
        GameObject resultText = GameObject.Find("UIResult");
        resultText.GetComponent<MeshRenderer>().enabled = false;
    }

	// Update is called once per frame
	void Update () {

        if (GlobalVariables.NetPlayer != null)
        {
            
            // With nobody left in the trigger, a round still marked playing is over, so the shared
            // state falls back to waiting with an empty queue.
            if (BattleRoyalVariables.playersLeft == 0 && BattleRoyalVariables.state == "playing"){
                BattleRoyalVariables.state = "waiting";
                BattleRoyalVariables.playersInQueue = 0;
            }

            Debug.Log(GetTotalPlayers());
            // When this client is the only networked player and is not queued, a leftover queue
            // count or an unset state is cleared through the networked player, so the queue
            // display starts from zero.
            if (GetTotalPlayers() == 1 && !BattleRoyalVariables.inQueue && BattleRoyalVariables.playersInQueue > 0)
            {
                GlobalVariables.NetPlayer.SetState("waiting");
                GlobalVariables.NetPlayer.SetPlayerQueue(0);
                royaleCheck = true;

                Debug.Log("other wait - "+GetTotalPlayers());
            }
            else if (GetTotalPlayers() == 1 && !BattleRoyalVariables.inQueue)
            {
                if(BattleRoyalVariables.state == string.Empty || BattleRoyalVariables.state == null)
                {
                    GlobalVariables.NetPlayer.SetState("waiting");
                    GlobalVariables.NetPlayer.SetPlayerQueue(0);

                    Debug.Log("other wait2 - "+GetTotalPlayers() + " "+BattleRoyalVariables.state);
                }
            }

            if (PlayerGlobalVariables.playerMap == "battleRoyale")
            {

                if (!playerCount.active)
                {
                    playerCount.SetActive(true);
                }
                playerCount.GetComponent<TextMesh>().text = "Player(s) Left: " + BattleRoyalVariables.playersLeft;

                // Countdown from 120 seconds of playTimer. For example, playTimer 30.5 leaves
                // 89500 ms, which is Minutes 1 and Seconds 29, printed as "01:29". Only format
                // indexes 1 and 2 are used, so hours and milliseconds never appear.
                if ((120 - playTimer) <= 0)
                {
                    playerMap.GetComponent<TextMesh>().text = "Force Field is coming!";
                }
                else
                {
                    TimeSpan t2 = System.TimeSpan.FromMilliseconds(120*1000 - playTimer * 1000);

                    string answer2 = string.Format("{1:D2}:{2:D2}",
                                         t2.Hours,
                                        t2.Minutes,
                                        t2.Seconds,
                                        t2.Milliseconds);
                    playerMap.GetComponent<TextMesh>().text = "Force Field: " + answer2;
                }
                
                // 430 seconds after the match was set up, the local player is sent back to waiting
                // and counted as the last one left.
                if(PhotonNetwork.ServerTimestamp >= BattleRoyalVariables.playTimer + 430000)
                {
                    GlobalVariables.NetPlayer.SetState("waiting");
                    GlobalVariables.NetPlayer.SetPlayerQueue(0);
                    BattleRoyalVariables.playersLeft = 1;
                }
            }
            else
            {
                playerMap.GetComponent<TextMesh>().text = "";
            }

            // Lobby view: with nobody in the trigger and the state waiting, the storm is put back
            // to its full 27 by 27 by 20 scale and the queue status is shown.
            if (BattleRoyalVariables.playersLeft == 0 && BattleRoyalVariables.state == "waiting")
            {
                JoinQueue.GetComponent<TextMesh>().text = "Join the Queue";
                if(storm.transform.localScale != new Vector3(27, 27, 20))
                {
                    storm.transform.localScale = new Vector3(27, 27, 20);
                }

                if (BattleRoyalVariables.playersInQueue >= 2)
                {
                    
                    // royaleTimer is in milliseconds, so 65000 prints as "01 Minutes and 05
                    // Seconds.".
                    TimeSpan t = System.TimeSpan.FromMilliseconds(royaleTimer);

                    string answer = string.Format("{1:D2} Minutes and {2:D2} Seconds.",
                                        t.Hours,
                                        t.Minutes,
                                        t.Seconds,
                                        t.Milliseconds);

                    battleRoyaleStatus.GetComponent<TextMesh>().text = "Players in Queue: " + BattleRoyalVariables.playersInQueue + "\nStarting in: " + answer;
                }
                else
                {
                    battleRoyaleStatus.GetComponent<TextMesh>().text = "Players in Queue: " + BattleRoyalVariables.playersInQueue + "\nNot enough players to start!";
                }
            }
            else if(BattleRoyalVariables.state == "playing" && PlayerGlobalVariables.playerMap == "battleRoyale")
            {
                
                battleRoyaleStatus.GetComponent<TextMesh>().text = BattleRoyalVariables.playersLeft + " Players Left!";
                JoinQueue.GetComponent<TextMesh>().text = "Wait for the match to finish!";
                // After 120 seconds in the match the storm shrinks by 0.1 scale units per second.
                // Sixty seconds later its x and y scale is 21, while z stays 20.
                playTimer += Time.deltaTime;
                if (playTimer > 120f)
                {
                    newScale -= Time.deltaTime * 0.1f;
                    storm.transform.localScale = new Vector3(newScale, newScale, 20);
                }
            }

            // Spectators see their placement once, taken from the current playersLeft, and are
            // sent back to the lobby after more than 5 seconds.
            if(PlayerGlobalVariables.playerMap == "BattleRoyaleSpectate" && spectateTimer > 5)
            {
                Reset();
            }
            else if(PlayerGlobalVariables.playerMap == "BattleRoyaleSpectate")
            {
                GameObject resultText = GameObject.Find("UIResult");

                if (!resultText.GetComponent<MeshRenderer>().enabled)
                {
                    resultText.GetComponent<TextMesh>().color = Color.red;
                    resultText.GetComponent<TextMesh>().text = "You placed " + BattleRoyalVariables.playersLeft + "!";
                    resultText.GetComponent<MeshRenderer>().enabled = true;
                }

                spectateTimer += Time.deltaTime;
            }
            // Win sequence when only one player remains on the battle royale map. On the first
            // such frame royaleTimerBool is set and dashing is cancelled. Later frames outside the
            // dropping state add to royaleInGameTimer and show the green banner. Once that timer
            // passes 10 seconds the player is reset, set back to waiting and given 100 coins in
            // PlayerPrefs. Reset runs before SetState, so the lobby position and flags are
            // restored first.
            if(PlayerGlobalVariables.playerMap == "battleRoyale" && BattleRoyalVariables.playersLeft == 1 && royaleInGameTimer > 10)
            {
                Reset();
                GlobalVariables.NetPlayer.SetState("waiting");
                GlobalVariables.NetPlayer.SetPlayerQueue(0);
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 100);
                Debug.Log("winner");
            }
            else if (PlayerGlobalVariables.playerMap == "battleRoyale" && BattleRoyalVariables.playersLeft == 1 && royaleTimerBool == false)
            {
                royaleTimerBool = true;
                PlayerGlobalVariables.cancelDash = true;
                Debug.Log("0");
            }
            else if(PlayerGlobalVariables.playerMap == "battleRoyale" && royaleTimerBool && BattleRoyalVariables.playersLeft == 1 && BattleRoyalVariables.playerState != "dropping")
            {
                royaleInGameTimer += Time.deltaTime;
                GameObject resultText = GameObject.Find("UIResult");

                if (!resultText.GetComponent<MeshRenderer>().enabled)
                {
                    resultText.GetComponent<TextMesh>().color = Color.green;
                    resultText.GetComponent<TextMesh>().text = "You Won Battle Royale!\n+100 Coins";
                    
                    resultText.GetComponent<MeshRenderer>().enabled = true;
                }

                    if (PlayerGlobalVariables.cancelDash == false)
                {
                    PlayerGlobalVariables.cancelDash = true;
                    Debug.Log("1");
                }
            }

           
            // Queue countdown. BattleRoyalVariables.timer holds the server time in milliseconds at
            // which the match starts, so subtracting the current server timestamp gives the time
            // remaining. The deltaTime subtracted here is in seconds, so it shifts the result by
            // only a fraction of a millisecond.
            if (BattleRoyalVariables.state == "waiting" && BattleRoyalVariables.playersInQueue >= 2)
            {
                //Royal has a timer.
                royaleTimer = BattleRoyalVariables.timer-PhotonNetwork.ServerTimestamp - Time.deltaTime;
                // In the last 5000 ms, dashing is cancelled for a queued player who is still
                // outside the match map.
                if (royaleTimer < 5000 && PlayerGlobalVariables.cancelDash == false && BattleRoyalVariables.inQueue && PlayerGlobalVariables.playerMap != "battleRoyale")
                {
                    //cancel dash
                    PlayerGlobalVariables.cancelDash = true;
                    Debug.Log("2 " + PlayerGlobalVariables.playerMap);
                }

      
                // Match start for a queued player. The lobby position is saved for Reset before
                // the teleport to the drop point. The state then becomes dropping, dashing is
                // allowed again and the drop warning is shown. royaleTimerBool is set here, so the
                // win sequence's first-frame step is skipped.
                if (royaleTimer <= 0 && BattleRoyalVariables.inQueue && BattleRoyalVariables.playersInQueue >= 2)
                {
                    //set player as playing.
                    GlobalVariables.NetPlayer.SetState("playing");
                    Debug.Log("join royal - set state playing");
                    BattleRoyalVariables.beforePos = player.transform.position;
                    player.transform.position = new Vector3(-5.7f, 153.3f, 1371.7f);
                    BattleRoyalVariables.playerState = "dropping";
                    PlayerGlobalVariables.playerMap = "battleRoyale";
                    PlayerGlobalVariables.cancelDash = false;

                    GameObject resultText = GameObject.Find("UIResult");
                    resultText.GetComponent<TextMesh>().color = Color.red;
                    resultText.GetComponent<TextMesh>().text = "(10) seconds to drop before elimination!";
                    resultText.GetComponent<MeshRenderer>().enabled = true;
                    royaleTimerBool = true;
                }
            }

            
        }
	}

    void OnTriggerEnter(Collider other)
    {
        // playersLeft counts networked players inside this object's trigger. It goes up by one
        // each time an object whose name contains NetworkedPlayer enters, and down by one each
        // time one exits.
        if (other.gameObject.name.Contains("NetworkedPlayer"))
        {
            BattleRoyalVariables.playersLeft = BattleRoyalVariables.playersLeft + 1;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name.Contains("NetworkedPlayer"))
        {
            BattleRoyalVariables.playersLeft = BattleRoyalVariables.playersLeft - 1;
        }
    }
}
