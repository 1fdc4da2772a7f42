/*
 * Turns this text label into a button. While the object named Pointer is inside its trigger and
 * the player shoots, it shows a headset warning, then leaves the Photon lobby and room and loads
 * the Store scene. The trigger handlers set Selected and colour the text. Update reads Selected,
 * sets storeRequested and waits before calling sendToStore.
 */
using UnityEngine;

public class LoadCrateScene : MonoBehaviour {
    private bool Selected;

    public GameObject headsetWarning;

    private float timer;

    private bool storeRequested;

    private int count;

    // Use this for initialization
    void Start () {
        Selected = false;
        storeRequested = false;
        timer = 0f;
        count = 0;
    }

    // Update is called once per frame
    void Update ()
    {
        if (Selected)
        {
            // A mouse button counts as a shot. The configured key also counts, but only when the
            // shoot type is "keycode".
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) ||
                (GlobalVariables.shootType == "keycode" && Input.GetKeyDown(GlobalVariables.shootCode)))
            {
                headsetWarning.SetActive(true);
                storeRequested = true;
            }
        }

        if (storeRequested)
        {
            // The timer only runs while storeRequested is set and is zeroed once it clears, so each
            // shot restarts a full three-second wait.
            if(timer > 3f)
            {
                sendToStore();
                // Clearing the request right after sendToStore makes it run once per request
                // rather than every frame after the wait.
                storeRequested = false;
            }
            else
            {
                timer += Time.deltaTime;
            }
        }
        else
        {
            timer = 0f;
        }
	}

    void sendToStore()
    {
        PhotonNetwork.LeaveLobby();
        PhotonNetwork.LeaveRoom(true);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Store");
    }


    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name == "Pointer")
        {
            GetComponent<TextMesh>().color = Color.green;
            Selected = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.gameObject.name == "Pointer")
        {
            GetComponent<TextMesh>().color = Color.white;
            Selected = false;
        }
    }
}
