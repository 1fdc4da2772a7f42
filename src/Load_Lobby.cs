using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// After ten seconds, loads either the tutorial or the main scene.
/// </summary>
public class Load_Lobby : MonoBehaviour {

    private float counter;
    private bool UnloadedScenes;

	// Use this for initialization
	void Start ()
    {
        UnloadedScenes = false;
        counter = 0f;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (counter > 10f)
        {
            // GetInt returns 0 when the key is absent, so any player without the 19 that Tutorial
            // stores goes to the tutorial.
            if (PlayerPrefs.GetInt("Beta_Tutorial") != 19)
            {
                SceneManager.LoadScene("Tutorial");
            }
            else
            {
                SceneManager.LoadScene("TestScene");
            }
        }
        else if (!UnloadedScenes)
        {
            // The UnloadedScenes flag keeps these unloads to the first frame only.
            SceneManager.UnloadSceneAsync("intro");
            SceneManager.UnloadSceneAsync("VertebraePlayer");
            UnloadedScenes = true;
            Debug.Log("Unloaded...");
        }

        counter += Time.deltaTime;
    }
}
