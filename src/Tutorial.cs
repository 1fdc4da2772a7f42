/*
 * Runs the tutorial as steps keyed on PlayerGlobalVariables.stage. Each frame Update swaps
 * teleport targets once, after teleportTutorial reaches 1, then calls onStageChange. That method
 * matches the current stage, writes the prompt for the chosen language into talk, and shows or
 * hides stage objects. Steps hand over in the order 0, 5, 2, 3, 4, 6, each hiding the object the
 * previous step showed. Apart from setting -1 at start and 7 at the end, this class never changes
 * the stage.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Tutorial : MonoBehaviour {
	public GameObject talk;
	public GameObject stage0;
	public GameObject stage1;
	public GameObject stage2;
	public GameObject stage3;
	public GameObject stage4;
	public GameObject stage5;
	public GameObject Player_Name;
	public GameObject Player_Level;
	public GameObject npc;
	Vector3 main_spawn;
	public GameObject teleportOne;
	public GameObject teleportTwo;
	public GameObject final_talk;
	public GameObject Appearance;
	public GameObject lobby;
	public GameObject tutorial;
	/// <summary>
	/// Makes the teleport swap in Update happen only once.
	/// </summary>
	bool teleportBool;

	// Use this for initialization
	void Start () {
		teleportBool = false;
		// Cleared so a value left from an earlier run cannot trigger the teleport swap at once.
		GlobalVariables.teleportTutorial = 0;
		// The saved language replaces GlobalVariables.Language before any prompt is written, since
		// every block below picks its text from it.
		if (PlayerPrefs.GetString ("Language") != null) {
			GlobalVariables.Language = PlayerPrefs.GetString ("Language");
		}
		// -1 matches none of the blocks in onStageChange, so nothing is shown until the stage is
		// set to one of the handled values.
		PlayerGlobalVariables.stage = -1;
		GlobalVariables.map = "Tutorial";
	}
	
	// Update is called once per frame
	void Update () {
		// Once the global flag reaches 1, the second teleport target replaces the first.
		if (GlobalVariables.teleportTutorial == 1 && teleportBool == false) {
			teleportBool = true;
			teleportTwo.SetActive (true);
			teleportOne.SetActive (false);
		}
		// Called after the swap every frame; it keeps no state of its own and rechecks all blocks.
		onStageChange ();
	}
	/// <summary>
	/// At most one block matches per call, since each tests a different stage value. Blocks 2, 3
	/// and 4 are guarded by the active flag of an object they toggle, and block 6 moves the stage
	/// to 7, so those run once.
	/// </summary>
	public void onStageChange() {

		// Runs every frame while stage is 0, rewriting the same welcome text; an unknown language
		// keeps whatever text talk already has.
		if (PlayerGlobalVariables.stage == 0) { // First Stage
			if (GlobalVariables.Language == "Chinese") {
				talk.GetComponent<TextMesh> ().text 
				= "欢迎来到VR Paintball！\n"
					+ "获得您的朋友下载和玩！\n\n"
					+ "要拍摄，按下你的磁铁V2按钮，\n"
					+ "和右侧的菜单分配一个按钮控制器。\n"
					+ "在这个游戏中，你把对象选择他们。拍摄'I Am Ready'继续教程。"
				;
			}
			else if (GlobalVariables.Language == "Japanese") {
				talk.GetComponent<TextMesh> ().text 
				= "VR Paintballへようこそ！\n"
					+ "あなたの友人にダウンロードして遊ばせてもらいましょう！\n\n"
					+ "撮影するにはマグネットV2ボタンを押すか、右のメニューを持つコントローラにボタンを割り当てます。\n"
					+ "このゲームでは、それらを選択します。チュートリアルを続行するには、「I Am Ready」を実行します。";
			} 
			else if (GlobalVariables.Language == "Spanish") {
				talk.GetComponent<TextMesh> ().text 
				= "¡Bienvenido a VR Paintball! \n ¡Haz que tus amigos descarguen y jueguen! \n\n "
					+ "Para disparar, presiona el botón imán V2, y no asignes un botón a un controlador con el menú de la derecha. \n"
					+ "En este juego, disparas objetos a seleccionarlos. "
					+ "Dispara 'I Am Ready' para continuar el tutorial.";

			}
			else if (GlobalVariables.Language == "English") {
				talk.GetComponent<TextMesh> ().text 
				= "Welcome to VR Paintball!\n"
					+ "Get your friends to download and play!\n\n"
					+ "To shoot, press your magnet V2 button,\n"
					+ "or assign a button to a controller with the menu on the right.\n"
					+ "In this game, you shoot objects to select them.\n"
					+ "Shoot 'I Am Ready' to continue the tutorial.";

			}
			else if (GlobalVariables.Language == "Portuguese") {
				talk.GetComponent<TextMesh> ().text 
				= "Bem-vindo ao VR Paintball! \n Veja seus amigos para baixar e jogar! \n\n "
					+ "Para fotografar, pressione o botão do ímã V2, \n em atribua um botão a um controlador com o menu à direita. \n "
					+ "Neste jogo, você dispara objetos para selecione-os. Atire no 'I Am Ready' para continuar o tutorial.";

			}
			stage1.SetActive (true);
		}


		// Name entry: it hides stage1 from the welcome step and shows stage5. It is skipped while
		// stage3 is active.
		if (PlayerGlobalVariables.stage == 5) {
			if (stage3.GetActive () == false) {
				stage5.SetActive (true);
				stage1.SetActive (false);
				if (GlobalVariables.Language == "Chinese") {
					talk.GetComponent<TextMesh> ().text 
					= 
					 "现在请键入名称, 您希望使用 \n\n "
					+ "“选择” 按钮您刚刚分配的。 ]当您完成, \n\n "
					+ "拍摄的 “Done” 按钮。";


				}
				else if (GlobalVariables.Language == "Japanese") {
					talk.GetComponent<TextMesh> ().text 
					= 
					"は、と呼ばれるだけで割り当てら \n\n "
					+ "れているボタンを選択し使用したい \n\n "
					+ "名前を入力してください";


				} 
				else if (GlobalVariables.Language == "Spanish") {
					talk.GetComponent<TextMesh> ().text 
					= "Ahora, por favor, \n\n escriba un nombre que le gustaría ser llamado Utilice el botón \n\n Seleccionar que acaba de asignar.";


				}
				else if (GlobalVariables.Language == "English") {
					talk.GetComponent<TextMesh> ().text 
					= "Now please type in a name that you would like to be called \n\n Use the select button you just assigned. \n When you are done, shoot the 'Done' button.";


				}
				else if (GlobalVariables.Language == "Portuguese") {
					talk.GetComponent<TextMesh> ().text 
					= "Agora digite um nome que você \n\n gostaria de ser chamado Utilize o botão de \n\n seleção que você atribuiu.";


				}
			}
		}

		// Shooting practice: activating stage3 here makes the guard false on later frames, so this
		// runs once. It also hides the name-entry object and shows the entered name with level 1.
		if (PlayerGlobalVariables.stage == 2 && stage3.GetActive () == false) { // Second Stage
			stage5.SetActive (false);
			Player_Level.GetComponent<TextMesh> ().text = "1";
			Player_Name.GetComponent<TextMesh> ().text = PlayerGlobalVariables.name;
			// Only the English greeting includes the player's name.
			if (GlobalVariables.Language == "English") {
				talk.GetComponent<TextMesh> ().text = "Welcome, " + PlayerGlobalVariables.name + "\n Let's practice your shooting. \n Please shoot all 3 targets to continue.";
			} else if (GlobalVariables.Language == "Chinese") {
				talk.GetComponent<TextMesh> ().text = "欢迎！ \n让我们练习你的拍摄。 \n请拍摄所有3个目标以继续。";
			} else if (GlobalVariables.Language == "Japanese") {
				talk.GetComponent<TextMesh> ().text = "ようこそ！ \n撮影を練習しましょう。 \n続行するには3つのターゲットをすべて撃ってください。";
			} else if (GlobalVariables.Language == "Spanish") {
				talk.GetComponent<TextMesh> ().text = "¡Bienvenido! \n Practiquemos su disparo. \n Dispara a los 3 objetivos para continuar.";

			} else if (GlobalVariables.Language == "Portuguese") {
				talk.GetComponent<TextMesh> ().text = "Bem vinda! \n Vamos praticar o seu tiro. \n Tire todos os 3 destinos para continuar.";

			}

			stage3.SetActive (true);


		}

		// Teleport practice runs only while stage3 is still active and turns it off, so it too
		// runs once. It enables the main camera's UserTeleport and shows stage2, which the next
		// block needs.
		if (PlayerGlobalVariables.stage == 3 && stage3.GetActive () == true) {
			// The npc's Animator jumps straight to the teleport state; the finish block returns it
			// to idle.
			npc.GetComponent<Animator>().Play("teleport");
			stage3.SetActive (false);
			Camera.main.GetComponent<UserTeleport> ().enabled = true;
			if (GlobalVariables.Language == "English") {
				talk.GetComponent<TextMesh> ().text = "Now lets practice your teleporting! \n Teleport into the yellow circle, then teleport back here. \n To teleport, look down for 1 second to toggle between shooting and teleporting. \n If you assigned a button on your controller to toggle teleporting, you can use that.";
			} else if (GlobalVariables.Language == "Chinese") {
				talk.GetComponent<TextMesh> ().text = "现在让我们练习你的传送！ \n传送到黄色圆圈，然后传回到这里。 \n为了传送，向下看1秒，在拍摄和传送之间切换。 \n如果您在控制器上指定了一个按钮来切换传送，您可以使用该按钮。";
			} else if (GlobalVariables.Language == "Spanish") {
				talk.GetComponent<TextMesh> ().text = "¡Ahora practiquemos su teletransportación! \n Teletransportarse al círculo amarillo, luego teletransportarse aquí. \n Para teletransportarse, mira hacia abajo durante 1 segundo para alternar entre disparar y teletransportar. \n Si asignó un botón en su controlador para alternar \n la teletransportación, puede usarlo.";

			} else if (GlobalVariables.Language == "Japanese") {
				talk.GetComponent<TextMesh> ().text = "今すぐテレポートしましょう！ \n黄色の円にテレポートし、ここでテレポートします。 \nテレポートするには、1秒間見下ろして撮影とテレポートを切り替えます。 \nテレポートを切り替えるためにコントローラのボタンを割り当てた場合は、\nそれを使うことができます。";

			} else if (GlobalVariables.Language == "Portuguese") {
				talk.GetComponent<TextMesh> ().text = "Agora vamos praticar o seu teletransporte! \n Teleportar para o círculo amarelo, então teleportar de volta aqui. \n Para se teletransportar, procure 1 segundo para alternar entre disparar e teletransportar. \n Se você atribuiu um botão no seu controlador para alternar o \n teletransporte, você pode usar isso.";

			}

			stage2.SetActive (true);
		}

		// Finish: needs stage2 active from the teleport step. It then disables teleporting again
		// and shows stage4.
		if (PlayerGlobalVariables.stage == 4 && stage2.GetActive () == true) {
			Camera.main.GetComponent<UserTeleport> ().enabled = false;
			stage2.SetActive (false);
			npc.GetComponent<Animator>().Play("idle");
			if (GlobalVariables.Language == "English") {
				talk.GetComponent<TextMesh> ().text = "You have finished the tutorial! \n Shoot finish to go into the online hub!";
			} else if (GlobalVariables.Language == "Spanish") {
				talk.GetComponent<TextMesh> ().text = "¡Has terminado el tutorial! \n Finaliza el lanzamiento para acceder al centro en línea.";
			} else if (GlobalVariables.Language == "Chinese") {
				talk.GetComponent<TextMesh> ().text = "你已经完成了教程！ \n拍摄完成进入在线枢纽！";
			} else if (GlobalVariables.Language == "Japanese") {
				talk.GetComponent<TextMesh> ().text = "あなたはチュートリアルを終えました！ \nオンラインハブに入るために仕上げてください！";
			} else if (GlobalVariables.Language == "Portuguese") {
				talk.GetComponent<TextMesh> ().text = "Você terminou o tutorial! \n Atire terminar para entrar no hub on-line!";

			}
			stage4.SetActive (true);
		}

			// Setting stage 7 first stops this block from running again on frames before the scene
			// load takes effect; Beta_Tutorial is saved to PlayerPrefs before leaving.
			if (PlayerGlobalVariables.stage == 6) { /* Final Stage */
				GlobalVariables.map = "Hub";
				PlayerGlobalVariables.stage = 7;
				PlayerPrefs.SetInt ("Beta_Tutorial", 19);
				SceneManager.LoadScene ("TestScene");
			}
	}
}
