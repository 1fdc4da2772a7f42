using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static fields, so the values last for the whole app session and survive scene loads.
/// </summary>
public static class BattleRoyalVariables
{
    public static string state; //lobby,waiting,star,countdown,battle,end
    public static string playerState; //alive, dead
    
    public static int playersInQueue; //how many players are searching for a game
    public static int playersLeft;    //for the winner to be shown
    public static List<GameObject> playersInGame = new List<GameObject>(); 
    //List of all players in the game

    //For animations
    public static int timer;
    public static int playTimer;

    public static bool inQueue; //Is current player searching for a game?

    public static Vector3 beforePos;
}
