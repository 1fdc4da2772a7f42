using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One key of the in-world keyboard and menu. Keys show and accept the pointer only after 4
/// seconds, and the word list is filled once, after more than 1 second.
/// </summary>
public class Letter_Color : MonoBehaviour {

    public GameObject backdrop;                         // object which displays text of the name of the player 
    private GameObject Name_Field;                      // object which includes all the letters        
    private bool Selected;                              // if letter selection is selected
    private string Name_Field_Text;                     // object "Name_Field"'s text

    private string name;                                // player name
    private float count;                                // cout for time until letters are enabled

    private List<string> badWords;                      // List that includes all the naughties.
    private bool badwordsbool;
    // Use this for initialization
    void Start () {
        // The field is found by the name ">". Its first two characters are a prefix that backspace
        // keeps and Done strips off.
        Name_Field = GameObject.Find(">");  // gameobject naming convention
        badwordsbool = false;
        Selected = false;                   // boolean that will determine if the Letter object is selected
        name = string.Empty;                // empty string upon starting
        count = 0;                          // timer
        badWords = new List<string>();
    }
	
	// Update is called once per frame
	void Update () {
        // Until the list is filled, Done accepts any name because there is nothing to match.
        if ( !badwordsbool && count > 1)
        {
            // Matching is a case-sensitive substring test against these upper-case entries, so
            // e.g. "BASSIST" is rejected for containing "ASS".
            badWords.Add("ASS");
            badWords.Add("ANAL");
            badWords.Add("SHIT");
            badWords.Add("FUCK");
            badWords.Add("PISS");
            badWords.Add("SLUT");
            badWords.Add("CUNT");
            badWords.Add("NIGG");
            badWords.Add("PORN");
            badWords.Add("SEX");
            badWords.Add("DAMN");
            badWords.Add("PENIS");
            badWords.Add("DICK");
            badWords.Add("VAGINA");
            badWords.Add("BITCH");

            badwordsbool = true;
        }
        count += Time.deltaTime;
        if (count > 4)
        {
            GetComponent<MeshRenderer>().enabled = true;
            GetComponent<BoxCollider>().enabled = true;
        }

        if (Selected)
        {

            // check if shoot button was pressed 
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || (GlobalVariables.shootType == "keycode" && Input.GetKeyDown(GlobalVariables.shootCode)))
            {
                // Typing works only in stage 5, which "I Am Ready" sets. The repeated input test
                // is always true here.
                if(Selected && PlayerGlobalVariables.stage == 5)
                {
                    if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || (GlobalVariables.shootType == "keycode" && Input.GetKeyDown(GlobalVariables.shootCode)))
                    {
                        // Backspace never drops below two characters, e.g. length 3 becomes 2,
                        // while length 2 is left alone.
                        if (GetComponent<TextMesh>().text == "<<" && Name_Field.GetComponent<TextMesh>().text.Length > 2)
                        {
                            Name_Field.GetComponent<TextMesh>().text = Name_Field.GetComponent<TextMesh>().text.Substring(0, Name_Field.GetComponent<TextMesh>().text.Length - 1);
                        }

                        else if (GetComponent<TextMesh>().text != "<<" && GetComponent<TextMesh>().text != "Done" )
                        {
                            // Any label other than "<<" and "Done" is appended as typed.
                            Name_Field.GetComponent<TextMesh>().text += GetComponent<TextMesh>().text;
                        } 
                    }
                    
                    
                }

                // Unloads TestScene and loads "intro".
                if (GetComponent<TextMesh>().text == "Skip Wait")
                {
                    UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync("TestScene");
                    UnityEngine.SceneManagement.SceneManager.LoadScene("intro");
                }
                
                if (GetComponent<TextMesh>().text == "I Am Ready")
                {
                    PlayerGlobalVariables.stage = 5;
                }

                // Remove(0, 2) needs at least two characters. A rejected name leaves the field and
                // stage unchanged and keeps the key selected, so the player can edit and press
                // again. An accepted name is saved under "Name" and moves to stage 2.
                if (GetComponent<TextMesh>().text == "Done")
                {
                    bool badword = false;
                    name = Name_Field.GetComponent<TextMesh>().text;
                    name = name.Remove(0, 2);

                    for (int naughty = 0; naughty < badWords.Count; naughty++)
                    {
                        if (name.Contains(badWords[naughty]))
                        {
                            badword = true;
                        }

                    }

                    if (!badword)
                    {
                        name = Name_Field.GetComponent<TextMesh>().text;        // get the players name 
                        name = name.Remove(0, 2);                               // cut starting template
                        backdrop.SetActive(false);                              // close the touch pad
                        PlayerGlobalVariables.stage = 2;
                        PlayerGlobalVariables.name = name;                      // set the player's name
                        PlayerPrefs.SetString("Name", name);
                        Selected = false;
                    }
                    
                }
                else if (GetComponent<TextMesh>().text == "Skip")
                {
                    // Clearing Selected means the pointer must leave and re-enter before this key
                    // acts again.
                    PlayerGlobalVariables.stage = 4;
                    Selected = false;
                }
                else if (GetComponent<TextMesh>().text == "Finish")
                {
                    PlayerGlobalVariables.stage = 6;

                    Selected = false;
                }
                else if (GetComponent<TextMesh>().text == "Done ")
                {
                    // "Done " with a trailing space is a different key from "Done": it moves to
                    // stage 3 without touching the name.
                    PlayerGlobalVariables.stage = 3;
                    Selected = false;
                }               
            }
        }
    }

    // event: Collision 
    // A collision occurs when the letter object collides with something
    void OnTriggerEnter(Collider other)
    {
        // Point to letter object
        if (other.gameObject.name == "Pointer")
        {
            GetComponent<TextMesh>().color = Color.green;   // set to green
            // Selected stays true until the pointer exits or a menu key clears it.
            Selected = true;                                // set the boolean to true
        }
    }

    // event: Collision 
    // A collision occurs when the plane collides/hits the target object
    void OnTriggerExit(Collider other)
    {
        // Point to letter object
        if (other.gameObject.name == "Pointer")
        {
            GetComponent<TextMesh>().color = Color.white;   // set to white
            Selected = false;                               // set the boolean to false
        }
    }
}
