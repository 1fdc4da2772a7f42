/*
 * Sets this object's TextMesh to the join-game label in the chosen language. It checks every frame
 * until GlobalVariables.Language matches one of five names, then stops. An unmatched or unset
 * language leaves the text unchanged and keeps the check running.
 */
using UnityEngine;

public class Join_Game_Language : MonoBehaviour {
    bool languageSet;
    // Use this for initialization
    void Start () {
        languageSet = false;
	}

    // Update is called once per frame
    void Update() {
        if (!languageSet)
        {
            setLanguageText();
        }
    }

    void setLanguageText()
    {
        // The name strings here must match exactly what Language_Selection stores.
        if (GlobalVariables.Language == "English")
        {
            GetComponent<TextMesh>().text = "Join Game\n(Shoot to Join)";
            languageSet = true;
        }

        if (GlobalVariables.Language == "Spanish")
        {
            GetComponent<TextMesh>().text = "Join Game\n(Disparar a unirse)";
            languageSet = true;
        }

        if (GlobalVariables.Language == "Chinese")
        {
            GetComponent<TextMesh>().text = "加入游戏\n(拍摄加入)";
            languageSet = true;
        }

        if (GlobalVariables.Language == "Japanese")
        {
            GetComponent<TextMesh>().text = "ゲームに参加\n （ 参加撮影 )";
            languageSet = true;
        }

        if (GlobalVariables.Language == "Portuguese")
        {
            GetComponent<TextMesh>().text = "Entrar no jogo\n(Disparar para se juntar)";
            languageSet = true;
        }
    }
}
