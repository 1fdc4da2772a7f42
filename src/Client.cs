/*
 * Runs the local player's per-frame upkeep. It pulls the avatar down onto ground after it has
 * spent a moment over a drop, and it steps a collider group after the player in fixed strides.
 * Once Photon is ready it joins a fixed room a single time. It also gives other scripts small
 * hooks for the splat image, the sounds and the NetworkedPlayer child, and touching a "Storm"
 * trigger sends a health value of 0.
 */
using UnityEngine;

public class Client : MonoBehaviour {

    private Vector3 main_spawn;    // spawn of each team
    private Vector3 playerPosition;
    private bool Mirror;         // if images are mirrored or not

    public GameObject lobby;    // lobby object
    public GameObject tutorial; // tutorial object

    public GameObject shot;             // splat image
    public AudioSource shot_sound;      // bullet sound
    public AudioSource splat;           // splat sound when hit

    public Transform BuildColliders, BuildCenter;

    public GameObject Player;   // vr player land avatar thingy
    
    private float timer;

    private bool alreadyConnected;

    private float count;
    private bool buildMode;

    public void calculatePlayerPosition()
    {
        // Each axis is checked on its own, and BuildColliders moves by at most one 6-unit step per
        // axis per call. Example: with BuildCenter at y 10 and this object at y 16.5, the first
        // test passes and the colliders move up 6. BuildCenter itself is not moved here.
        float size = 6f;

        if (transform.position.y >= BuildCenter.position.y + size)
        {
            BuildColliders.position = new Vector3(BuildColliders.position.x, BuildColliders.position.y + size, BuildColliders.position.z);
        }

        if (transform.position.y <= BuildCenter.position.y - size)
        {
            BuildColliders.position = new Vector3(BuildColliders.position.x, BuildColliders.position.y - size, BuildColliders.position.z);
        }

        if (transform.position.x >= BuildCenter.position.x + size)
        {
            BuildColliders.position = new Vector3(BuildColliders.position.x + size, BuildColliders.position.y, BuildColliders.position.z);
        }

        if(transform.position.x <= BuildCenter.position.x - size)
        {
            BuildColliders.position = new Vector3(BuildColliders.position.x - size, BuildColliders.position.y, BuildColliders.position.z);
        }

        if(transform.position.z >= BuildCenter.position.z + size)
        {
            BuildColliders.position = new Vector3(BuildColliders.position.x, BuildColliders.position.y, BuildColliders.position.z + size);
        }

        if(transform.position.z <= BuildCenter.position.z - size)
        {
            BuildColliders.position = new Vector3(BuildColliders.position.x, BuildColliders.position.y, BuildColliders.position.z - size);
        }

    }

    public void Play_Splat()
    {
        splat.Play(); // play splat
    }
	
	public void Show_Shot () 
    {
        shot.SetActive(true); // show splat image
	}

    public void Hide_Shot()
    {
        shot.SetActive(false); // hide splat image
    }

    public void Play_Shot()
    {
        shot_sound.Play(); // play shoot sound
    }

    public NetworkedPlayer getNetPlayer()
    {
        return GetComponentInChildren<NetworkedPlayer>();
    }

    // Use this for initialization
    void Start () {
        playerPosition = transform.position;
        count = 0f;
        buildMode = false;

        timer = 0;

        GlobalVariables.map = "Hub";

        alreadyConnected = false;
    }

    Vector3 checkFall()
    {
        bool checkOne = false, checkTwo = false, checkThree = false;
        RaycastHit hit;

        // Three downward rays start at corners offset 0.2 in x and z and reach up to 500 units.
        // Each counts only if it hits something more than 4 units below, so a ray that finds no
        // ground within range leaves its flag false.
        if (Physics.Raycast(new Vector3(transform.position.x - 0.2f, transform.position.y, transform.position.z - 0.2f), transform.TransformDirection(Vector3.down), out hit, 500) && hit.distance > 4)
        {
            checkOne = true;
        }

        RaycastHit hit2;

        if (Physics.Raycast(new Vector3(transform.position.x + 0.2f, transform.position.y, transform.position.z + 0.2f), transform.TransformDirection(Vector3.down), out hit2, 500) && hit2.distance > 4)
        {
            checkTwo = true;
        }

        RaycastHit hit3;

        if (Physics.Raycast(new Vector3(transform.position.x - 0.2f, transform.position.y, transform.position.z + 0.2f), transform.TransformDirection(Vector3.down), out hit3, 500) && hit3.distance > 4)
        {
            checkThree = true;
        }

        if (checkOne && checkTwo && checkThree)
        {
            RaycastHit newHit;
            // The centre ray's own result is not checked; if it misses, newHit keeps its default
            // point, which is Vector3.zero.
            Physics.Raycast(transform.position, transform.TransformDirection(Vector3.down), out newHit, 500);
            return newHit.point;
        }

        // Vector3.zero means no fall, so a landing point exactly at the world origin is read the
        // same way.
        return Vector3.zero;
    }

    // Update is called once per frame
    void Update() {
        // The fall pull is skipped while playerState is "dropping"; count keeps its last value
        // until the check runs again.
        if(BattleRoyalVariables.playerState != "dropping")
        {
            Vector3 newPosition = checkFall();

            if (newPosition != Vector3.zero)
            {
                // count is the time spent over a drop without a break. After 1.5 s the avatar
                // moves 2 × deltaTime of the remaining gap each frame, about 3.3% at 60 fps. One
                // frame over firm ground resets count.
                if (count > 1.5f)
                {
                    Player.transform.position = Vector3.Lerp(Player.transform.position, newPosition, 2f * Time.deltaTime);
                }
                else
                {
                    count += Time.deltaTime;
                }
            }
            else
            {
                count = 0;
            }
        }
        calculatePlayerPosition();
        
        // alreadyConnected makes this run only once. The client joins a lobby if it is not in one,
        // then joins or creates a room with a fixed name, so every client running this code meets
        // in the same room.
        if(PhotonNetwork.connectedAndReady && !alreadyConnected)
        {
            if (!PhotonNetwork.insideLobby)
            {
                PhotonNetwork.JoinLobby();
            }
            PhotonNetwork.JoinOrCreateRoom("Cardboard_Networking", null, null);
            alreadyConnected = true;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Storm")
        {
            GlobalVariables.NetPlayer.Send_Healthbar_Updates(0);
        }
    }
}
