using UnityEngine;

public class Join_Red : MonoBehaviour {

    public GameObject Player;       // player avatar object 
    private Vector3 targetPosition; // red join position
    public GameObject Player_Count; // team red count

    // Use this for initialization
    void Start () {
        // Start clears team and join, so no team counts as chosen until the pointer enters a join
        // trigger.
        GlobalVariables.team_color = 0; // reset team color

        // set join position
        targetPosition = new Vector3(-249.79f, -12.78f, -12.89f);
        GlobalVariables.join = false;
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    // event: Collision
    // A collision occurs when the plane collides/hits the target object
    void OnTriggerEnter (Collider other)
    {
        // Moves the player to the red spawn, then sets team 2.
        if (other.gameObject.name == "Pointer")
        {
            Player.transform.position = targetPosition; // set target position
            GlobalVariables.team_color = TeamColor.RED; // set team color to "red"
            GlobalVariables.join = true;
        }
    }
}
