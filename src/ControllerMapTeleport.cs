/*
 * Binds the teleport key with the same gaze-then-press steps used for the shoot key. In stage 1 a
 * prompt in the chosen language waits for more than one second of total pointer time on it. Stage
 * 2 gives five seconds to press any key except the current shoot key, and returns to stage 1 if
 * time runs out. The key is stored under Teleport in PlayerPrefs and in GlobalVariables with type
 * keycode, after which the object stays at stage 3.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ControllerMapTeleport : MonoBehaviour {
    public GameObject select_text;
    private float timer;
    private bool selected;
    private bool keyStageBool;
    private float controllerTimeout = 0;
    private bool controllerBool = false;
    /// <summary>
    /// 1 waits for gaze, 2 listens for a key, 3 means a key was bound.
    /// </summary>
    private int KeyStage;

    // Use this for initialization
    void Start () {
		// The teleport binding starts at KeyCode.None and stays so until selectButton sets it.
		GlobalVariables.teleportCode = 0;
        keyStageBool = false;
        timer = 0;
        selected = false;
        GlobalVariables.Teleport = null;
        KeyStage = 1;
        controllerTimeout = 0;
        controllerBool = false;
    }
	
	// Update is called once per frame
	void Update () {
        ChangeStage();
    }

    private void ChangeStage()
    {
        // keyStageBool makes the prompt text get written once when a stage is entered, not every
        // frame.
        if (KeyStage == 1 && keyStageBool == false)
        {
            keyStageBool = true;
            controllerTimeout = 0;
            if (GlobalVariables.Language == "Chinese")
            {
                select_text.GetComponent<TextMesh>().text = "选择一个传送按钮（看这里）";
            }
            else if (GlobalVariables.Language == "Japanese")
            {
                select_text.GetComponent<TextMesh>().text = "テレポートボタンを選択（ここを見てください）";
            }
            else if (GlobalVariables.Language == "Spanish")
            {
                select_text.GetComponent<TextMesh>().text = "Selecciona un botón de Teleport(mira aquí)";
            }
            else if (GlobalVariables.Language == "English")
            {
                select_text.GetComponent<TextMesh>().text = "Select a Teleport Button (Look here)";
            }
            else if (GlobalVariables.Language == "Portuguese")
            {
                select_text.GetComponent<TextMesh>().text = "Selecione um botão de Teleport (veja aqui)";
            }
            else
            {
                select_text.GetComponent<TextMesh>().text = "Select a Teleport Button (Look here)";
            }
        }
        else if (KeyStage == 1)
        {
            // Gaze time adds up across separate visits because leaving does not reset it. The
            // check runs before the add, so stage 2 starts the frame after the total passes 1 s.
            if (timer > 1)
            {
                KeyStage = 2;
                keyStageBool = false;
                controllerBool = true;
                timer = 0;
                controllerTimeout = 0;
            }
            if (selected == true)
            {
                timer += Time.deltaTime;
            }
        }
        // Written in the same frame stage 1 ends, before the key polling below.
        if (KeyStage == 2 && keyStageBool == false)
        {
            keyStageBool = true;
            controllerTimeout = 0;
            if (GlobalVariables.Language == "Chinese")
            {
                select_text.GetComponent<TextMesh>().text = "选择一个传送按钮（看这里）";
            }
            else if (GlobalVariables.Language == "Japanese")
            {
                select_text.GetComponent<TextMesh>().text = "テレポートボタンを選択（ここを見てください）";
            }
            else if (GlobalVariables.Language == "Spanish")
            {
                select_text.GetComponent<TextMesh>().text = "Selecciona un botón de Teleport(mira aquí)";
            }
            else if (GlobalVariables.Language == "English")
            {
                select_text.GetComponent<TextMesh>().text = "Select a Teleport Button";
            }
            else if (GlobalVariables.Language == "Portuguese")
            {
                select_text.GetComponent<TextMesh>().text = "Selecione um botão de Teleport (veja aqui)";
            }
            else
            {
                select_text.GetComponent<TextMesh>().text = "Select a Teleport Button";
            }
        }
        // Stage 2 polls keys while its time is under 5 s. Past 5 s it drops back to stage 1, and
        // the prompt is rewritten on the next frame. At stage 3 neither branch applies.
        if (KeyStage == 2 && controllerTimeout < 5)
        {
            controllerTimeout += Time.deltaTime;
            selectButton();
        }
        else if (controllerTimeout > 5)
        {
            controllerTimeout = 0;
            KeyStage = 1;
            keyStageBool = false;
        }

    }
    private void selectButton()
    {
        // All KeyCode values are polled each frame and the first pressed in enum order wins. A
        // press of the shoot key is ignored, and polling goes on to other keys.
        System.Array keyCodes = System.Enum.GetValues(typeof(KeyCode));
        foreach (KeyCode keycode in keyCodes)
        {
            if (Input.GetKeyDown(keycode) && keycode != GlobalVariables.shootCode)
            {
                PlayerPrefs.SetString("Teleport", System.Enum.GetName(typeof(KeyCode), keycode));
                GlobalVariables.teleportType = "keycode";
                GlobalVariables.teleportCode = keycode;
                select_text.GetComponent<TextMesh>().text = System.Enum.GetName(typeof(KeyCode), keycode);
                // KeyStage becomes 3, which no branch of ChangeStage handles, so the binding is
                // final for this object.
                KeyStage++;
                keyStageBool = false;
                return;
            }
        }
    }


    /// <summary>
    /// While the pointer is inside, the text turns green and the stage 1 gaze timer runs.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Pointer")
        {
            selected = true;
            select_text.GetComponent<TextMesh>().color = Color.green;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "Pointer")
        {
            selected = false;
            select_text.GetComponent<TextMesh>().color = Color.white;
        }
    }
}
