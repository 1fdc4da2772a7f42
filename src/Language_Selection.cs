using UnityEngine;

/// <summary>
/// Picks the language by gaze: time adds up while the pointer is on this text, and more than 3
/// seconds moves GlobalVariables.stage from 1 to 2.
/// </summary>
public class Language_Selection : MonoBehaviour {

    public GameObject LanguageStage;    // language selection stage
    public GameObject select_text;      // language text
    float timer;                        // language timer
    bool selected;                      // if language object is selected or not

    void Start ()
    {
        timer = 0;                      // reset timer
        selected = false;               // reset selected
        // Every Start clears the shoot selection and sets the stage back to 1.
        GlobalVariables.Shoot = null;   // delete shoot selection
        GlobalVariables.stage = 1;      // set default stage to 1
    }
    void Update ()
    {
        ChangeStage(); // change to stage 2
    }

    void ChangeStage()
    {
        if (GlobalVariables.stage == 1)
        {
            // The check comes before the add, so the stage advances on the frame after the timer
            // passes 3. The timer is never reset on exit, so separate looks add up.
            if (timer > 3)
            {
                GlobalVariables.stage++; // increment stage
            }

            if (selected)
            {
                timer += Time.deltaTime; 
            }
        }


        // Only the label being gazed at sets the language.
        if (GlobalVariables.stage == 2 && selected)
        {
            // check what language the player set
            if(select_text.GetComponent<TextMesh>().text == "English (Look to Select)")
            {
                // Labels must match exactly, including spaces and punctuation. Any other text
                // leaves stage 2 with no language set.
                PlayerGlobalVariables.stage = 0;    // reset player var stage
                GlobalVariables.Language = "English";// set language to english
                LanguageStage.SetActive(false);      // hide language selection
                // Stored under the "Language" key, which keeps it across sessions.
                PlayerPrefs.SetString("Language", "English");
            }

            if (select_text.GetComponent<TextMesh>().text == "Español (mirar para seleccionar)")
            {
                PlayerGlobalVariables.stage = 0;     // reset player var stage
                GlobalVariables.Language = "Spanish";// set language to spanish
                LanguageStage.SetActive(false);      // hide language selection
                PlayerPrefs.SetString("Language", "Spanish");
            }

            if (select_text.GetComponent<TextMesh>().text == "日本の（一見を選択してください )")
            {
                PlayerGlobalVariables.stage = 0;     // reset player var stage
                GlobalVariables.Language = "Japanese";// set language to japanese
                LanguageStage.SetActive(false);      // hide language selection
                PlayerPrefs.SetString("Language", "Japanese");
            }

            if (select_text.GetComponent<TextMesh>().text == "中国(选择)")
            {
                PlayerGlobalVariables.stage = 0;     // reset player var stage
                GlobalVariables.Language = "Chinese";// set language to chinese
                PlayerPrefs.SetString("Language", "Chinese");
                LanguageStage.SetActive(false);      // hide language selection
            }

            if (select_text.GetComponent<TextMesh>().text == "Português (Procure selecionar)")
            {
                PlayerGlobalVariables.stage = 0;     // reset player var stage
                GlobalVariables.Language = "Portuguese";// set language to português
                PlayerPrefs.SetString("Language", "Portuguese");
                LanguageStage.SetActive(false);      // hide language selection
            }
        }
    }
    // event: Collision 
    // A collision occurs when the plane collides/hits the target object
    void OnTriggerEnter(Collider other)
    {
        // Point to the language text object
        if (other.gameObject.name == "Pointer")
        {
            selected = true; // set selected true
            select_text.GetComponent<TextMesh>().color = Color.green; // change color
        }
    }

    // event: Collision 
    // A collision occurs when the plane collides/hits the target object
    void OnTriggerExit(Collider other)
    {
        // Point to the language text object
        if (other.gameObject.name == "Pointer")
        {
            selected = false; // set selected false
            select_text.GetComponent<TextMesh>().color = Color.white; // change color
        }
    }
}
