/*
 * Binds four actions to keys in turn: structure select, build, shoot and dash, showing one stage
 * object for each. Each press is saved by key name in PlayerPrefs and in PlayerGlobalVariables,
 * and after the dash key the TestScene scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ControllerSetup : MonoBehaviour {

    public GameObject stage1;
    public GameObject stage2;
    public GameObject stage3;
    public GameObject stage4;
    public GameObject button;
    private Vector3 pos1;
    private Vector3 pos2;
    private Vector3 pos3;
    private Vector3 pos4;
    /// <summary>
    /// Which binding is being asked for, 1 to 4.
    /// </summary>
    private int stage;



    // Use this for initialization
    void Start () {
        stage = 1;
        // The button moves to each stage's place as that stage is shown.
        pos2 = stage2.transform.position;
        pos3 = stage3.transform.position;
        pos4 = stage4.transform.position;
    }
	
	// Update is called once per frame
	void Update () {
        selectButton();
    }

    /// <summary>
    /// Hides the current stage, shows the next one and moves the button to that stage's saved
    /// position, then counts the stage up.
    /// </summary>
    private void nextStage(GameObject currentStage, GameObject nextStage, Vector3 pos)
    {
        button.transform.position = pos;
        currentStage.SetActive(false);
        nextStage.SetActive(true);
        stage++;
    }

    private void selectButton()
    {
        System.Array keyCodes = System.Enum.GetValues(typeof(KeyCode));
        foreach (KeyCode keycode in keyCodes)
        {
            if (Input.GetKeyDown(keycode))
            {
                // Stage 1 accepts any key, and each later stage rejects keys already bound. For
                // example, pressing the build key at stage 3 is skipped, and the loop keeps
                // checking the other pressed keys.
                if (stage == 1)
                {
                    PlayerPrefs.SetString("StructureSelect", System.Enum.GetName(typeof(KeyCode), keycode));
                    PlayerGlobalVariables.structureCode = keycode;
                    nextStage(stage1, stage2, pos2);
                    return;
                }
                else if (stage == 2 && keycode != PlayerGlobalVariables.structureCode)
                {
                    PlayerPrefs.SetString("Build", System.Enum.GetName(typeof(KeyCode), keycode));
                    PlayerGlobalVariables.buildCode = keycode;
                    nextStage(stage2, stage3, pos3);
                    return;
                }
                else if(stage == 3 && keycode != PlayerGlobalVariables.structureCode && keycode != PlayerGlobalVariables.buildCode)
                {
                    PlayerPrefs.SetString("Shoot", System.Enum.GetName(typeof(KeyCode), keycode));
                    PlayerGlobalVariables.shootCode = keycode;
                    nextStage(stage3, stage4, pos4);
                    return;
                }
                else if (stage == 4 && keycode != PlayerGlobalVariables.structureCode && keycode != PlayerGlobalVariables.buildCode && keycode != PlayerGlobalVariables.shootCode)
                {
                    PlayerPrefs.SetString("Dash", System.Enum.GetName(typeof(KeyCode), keycode));
                    PlayerGlobalVariables.dashCode = keycode;
                    // The dash key is the last binding, so it loads the next scene instead of
                    // moving to another stage.
                    SceneManager.LoadScene("TestScene");
                    return;
                }
            }
        }
    }
}
