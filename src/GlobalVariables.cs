using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Static fields shared by every reader, so the values persist across scene loads until the app
/// quits.
/// </summary>
public static class GlobalVariables {

    public static float playercount = 1;
    public static int team_color = 0;
    public static bool join = false;

    public static int map_one_count = 0;

    public static int stage = 0;

    //Has the current player finished the key code walkthrough?
    public static int KeyStage = 0; 

    //Current player MyShoot Keys
    public static string Shoot = "";
    public static string Teleport = "";
    public static string map = "";

    public static NetworkedPlayer NetPlayer;

    //List of guns the player has already unlocked
    public static string unlocked_guns = "";

    //Bool, whether player has already watched the preroll Ad or not
    public static bool ShowAd = false;
    public static bool AdComplete = false;

    //Should player names be displayed?
    public static bool ShowPlayers = false;

    /// <summary>
    /// These defaults apply until something assigns other values.
    /// </summary>
    public static string Region = "eu";
    public static string Language = "en";

    public static bool showVertebraeAd = false;
    public static bool adIsReady = false;

    /// <summary>
    /// Both counters start at zero and keep their values between scenes.
    /// </summary>
    public static int adProgress = 0;
    public static int adTotal = 0;

    //Shootkey code and text
    public static KeyCode shootCode;
    public static KeyCode teleportCode;

    public static string shootType;
    public static string teleportType;
    public static bool crateFinished = false;

    //Triggers the enabling of the Shoot/Teleport key animations
    public static int shootTutorial = 0;
    public static int teleportTutorial = 0;
}
