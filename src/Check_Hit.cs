using UnityEngine;

public class Check_Hit : MonoBehaviour {

    private Vector3 redPosition;    // spawn for red team
    private Vector3 bluePosition;   // spawn for blue team
    public GameObject Shot; // splat image


    // Use this for initialization
    void Start () {

        // Fixed world coordinates. The red spawn is the same point Join_Red moves players to.
        redPosition = new Vector3(-249.79f, -12.78f, -12.89f);
        bluePosition = new Vector3(-132.66f, -12.78f, -129.33f);
        Shot.SetActive(false);      // hide splat image
    }

    // Update is called once per frame
    void Update () {
    }

    void OnCollisionEnter (Collision other)
    {
        // check if you have been hit by paintball and if your in diff team
        if (other.gameObject.tag == "Paintball_RED" && GlobalVariables.team_color == TeamColor.BLUE)
        {
            // Team 1 hit by red goes to the blue spawn, and team 2 hit by blue goes to the red
            // spawn. A hit from one's own colour is ignored.
            transform.position = bluePosition;

            Shot.SetActive(true);
        }

        if (other.gameObject.tag == "Paintball_BLUE" && GlobalVariables.team_color == TeamColor.RED)
        {
            transform.position = redPosition;

            Shot.SetActive(true);
        }
    }
}
