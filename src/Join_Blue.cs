using UnityEngine;

/// <summary>
/// Start resets per-match player state: teleport unlocked, magnet off, health 31, mode "shoot",
/// dash not cancelled.
/// </summary>
public class Join_Blue : MonoBehaviour {

    //Text Mesh
    public GameObject Player;       // player vr object
    public GameObject Player_Count; // team blue count
    public GameObject reg;          // region object of the vr player avatar

    // Use this for initialization
    void Start () {
        reg.GetComponent<TextMesh>().text = GlobalVariables.Region; // set region on the player object

        PlayerGlobalVariables.PlayerLock = false; // player unlock for teleporting
        PlayerGlobalVariables.magnet = false;     
        PlayerGlobalVariables.health = 31;        // reset health into 31
        PlayerGlobalVariables.mode = "shoot";     // reset mode into "shoot"
        PlayerGlobalVariables.cancelDash = false; // cancel the dash
    }

    void Update()
    {
        // Rewritten every frame, so later changes to GlobalVariables.Region show on the avatar.
        reg.GetComponent<TextMesh>().text = GlobalVariables.Region; // update region info
    }

    // event: Collision
    // A collision occurs when the plane collides/hits the target object
    void OnTriggerEnter(Collider other)
    {
        // Unlike Join_Red, this does not move the player; it only sets team 1 and join.
        if (other.gameObject.name == "Pointer")
        {
            GlobalVariables.team_color = TeamColor.BLUE;  // set team color to "blue"
            GlobalVariables.join = true;     // game started!
        }
    }
}
