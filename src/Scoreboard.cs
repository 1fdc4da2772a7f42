/*
 * Shows the shared player count as a line such as 5 Players Online on a TextMesh, read every frame
 * from GlobalVariables.playercount and cast to int.
 */
using System;
using UnityEngine;

public class Scoreboard : MonoBehaviour
{

    UnityEngine.Object[] players;
    int player_count;
    public GameObject Text;

    public void AddPlayers(NetworkedPlayer player)
    {

    }
    public void Update_Scoreboard()
    {
    }
    // Use this for initialization
    void Start()
    {
        player_count = 0;
    }

    // Update is called once per frame
    void Update()
    {
        player_count = (int)GlobalVariables.playercount;
        Text.GetComponent<TextMesh>().text = player_count + " Players Online";
    }
}
