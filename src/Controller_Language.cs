/*
 * Shows the controller-setup prompts in the chosen language. Each frame, until
 * GlobalVariables.Language matches one of five names, it tries to fill this object's TextMesh and
 * the four linked TextMeshes. Once a name matches, languageSet stops any further writes. If no
 * name ever matches, for example while Language is still unset, nothing is written and the check
 * repeats every frame.
 */
using UnityEngine;

public class Controller_Language : MonoBehaviour {

    public TextMesh dontHave, magnet, shoot, teleport;  // templates set
    /// <summary>
    /// This is the only stop condition, so text written after a match is never refreshed, even if
    /// GlobalVariables.Language changes later.
    /// </summary>
    bool languageSet;
    // Use this for initialization
    void Start () {
	languageSet = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (!languageSet)
        {
            setLanguageText();
        }
	}

    void setLanguageText()
    {
        // Every branch must set all five texts and languageSet. A new language needs a branch whose
        // name matches exactly what Language_Selection stores.
        if (GlobalVariables.Language == "English")
        {
            // The "\n" in some strings breaks the line inside the TextMesh, so long prompts fit
            // the panel.
            GetComponent<TextMesh>().text = "Want to use a Controller?";

            shoot.text = "Look here to select Shooting Button";
            teleport.text = "Look here to select Teleport Toggle Button";

            dontHave.text = "Don't have a controller?";
            magnet.text = "Try pressing the button / magnet V2 trigger on your \n headset!";

            languageSet = true;
        }

        if (GlobalVariables.Language == "Spanish")
        {
            GetComponent<TextMesh>().text = "Desea utilizar un controlador?";

            shoot.text = "Mire aquí para seleccionar el Botón de Disparo";
            teleport.text = "Mire aquí para seleccionar un botón de cambio de Teleport";

            dontHave.text = "No tienes un controlador?";
            magnet.text = "¡Intenta presionar el botón / disparador \n de imán en tu auricular!";

            languageSet = true;
        }

        if (GlobalVariables.Language == "Chinese")
        {
            GetComponent<TextMesh>().text = "要使用\n控制器的吗?";

            shoot.text = "看这里选择拍摄按钮";
            teleport.text = "看这里选择一个传送切换按钮";

            dontHave.text = "没有控制器？";
            magnet.text = "尝试按下耳机上的按钮/\n磁铁触发器！";

            languageSet = true;
        }

        if (GlobalVariables.Language == "Japanese")
        {
            GetComponent<TextMesh>().text = "コントローラを使用しますか？";

            shoot.text = "ここをクリックして撮影ボタンを選択してください";
            teleport.text = "テレポートポートを選択するにはここをクリックしてください";

            dontHave.text = "コントローラーを持っていない？";
            magnet.text = "ヘッドセットのボタン/マグネッ\nトトリガーを押してみてください！";

            languageSet = true;
        }

        if (GlobalVariables.Language == "Portuguese")
        {
            GetComponent<TextMesh>().text = "Quer usar um Controlador?";

            shoot.text = "Olhe aqui para selecionar o botão de disparo";
            teleport.text = "Olhe aqui para selecionar um botão de alternância Teleport";

            dontHave.text = "Não tem um controlador?";
            magnet.text = "Tente pressionar o botão / gatilho magnético \n no fone de ouvido!";

            languageSet = true;
        }
    }
}
