/*
 * Replaces this object's TextMesh with a lobby hint in the language GlobalVariables.Language
 * names. Update checks each frame until one of five known names matches, then languageSet stops
 * further writes, so a later language change is not picked up.
 */
using UnityEngine;

public class TextLanguage : MonoBehaviour {
	bool languageSet;
	// Use this for initialization
	void Start () {
		languageSet = false;
	}
	
	// Update is called once per frame
	void Update () {
		// An unknown or unset language leaves the text as it is and is retried next frame.
		if (languageSet == false) {
			if (GlobalVariables.Language == "English") {
				this.GetComponent<TextMesh> ().text = "Jump off the edge \nto go to the lobby.";
				languageSet = true;
			}
			if (GlobalVariables.Language == "Spanish") {
				this.GetComponent<TextMesh> ().text = "Saltar del borde\nPara ir al lobby.";
				languageSet = true;
			}
			if (GlobalVariables.Language == "Chinese") {
				this.GetComponent<TextMesh> ().text = "跳下边缘\n去大厅";
				languageSet = true;
			}
			if (GlobalVariables.Language == "Japanese") {
				this.GetComponent<TextMesh> ().text = "端から飛び降りる\nロビーに行く";
				languageSet = true;
			}
			if (GlobalVariables.Language == "Portuguese") {
				this.GetComponent<TextMesh> ().text = "\nSaia da borda para ir ao lobby.";
				languageSet = true;
			}
		}
	}
}
