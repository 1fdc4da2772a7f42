using UnityEngine;

/// <summary>
/// Lets the player join the battle-royale queue by pressing the shoot key while inside the
/// "JoinQueue" trigger.
/// </summary>
public class BattleRoyalTrigger : MonoBehaviour {
    private bool insideJoinQueue;
    // Use this for initialization
    void Start () {
        insideJoinQueue = false;
	}
	
	// Update is called once per frame
	void Update () {
        // insideJoinQueue is set only by the trigger and is cleared after one join, so staying in
        // the zone joins once.
        if (insideJoinQueue && Input.GetKeyDown(PlayerGlobalVariables.shootCode))
        {
            JoinQueue();
            insideJoinQueue = false;
        }
    }

    void JoinQueue ()
    {
        if (!BattleRoyalVariables.inQueue)
        {
            BattleRoyalVariables.inQueue = true;
            GlobalVariables.NetPlayer.AddPlayerToQueue();

            // Both timers start from the same server timestamp, and only when the second player
            // joins while the state is still "waiting".
            if (BattleRoyalVariables.playersInQueue == 2 && BattleRoyalVariables.state == "waiting")
            {
                GlobalVariables.NetPlayer.UpdateRoyaleTimer(PhotonNetwork.ServerTimestamp);
                GlobalVariables.NetPlayer.UpdatePlayTimer(PhotonNetwork.ServerTimestamp);
            }
        }
    }

    void OnTriggerEnter (Collider other)
    {
        if (other.gameObject.name == "JoinQueue" && !BattleRoyalVariables.inQueue)
        {
            insideJoinQueue = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "JoinQueue" && !BattleRoyalVariables.inQueue)
        {
            insideJoinQueue = false;
        }
    }
}
