/*
 * Exercises the tutorial scene's scripts: gaze-chosen language, key mapping, the name keyboard,
 * staged tutorial text, target shooting, dashing, autowalk, colour swatches and the gun menu. A
 * test looks at something by sending OnTriggerEnter with the pointer's collider, holds the gaze by
 * running the host for a set time, and shoots by pressing a mouse button while the pointer is
 * inside. Progress is read back from the static game state, PlayerPrefs, active flags and TextMesh
 * texts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Section B of the jobs: the tutorial scene.</summary>
public class TutorialTests : SceneTest
{
	/// <summary>
	/// A gaze trigger whose text object holds the language string; LanguageStage shows whether the
	/// language stage was closed.
	/// </summary>
	static Language_Selection Label(string text)
	{
		Language_Selection label = Scenes.Trigger<Language_Selection>("Label");
		label.select_text = Scenes.Text("LabelText", null, text).gameObject;
		label.LanguageStage = new GameObject("LanguageStage");
		return label;
	}

	/// <summary>
	/// Builds a Tutorial with its talk text, six inactive stage objects, an animated guide and a
	/// main camera holding a disabled UserTeleport, so stage changes can be seen toggling stage
	/// objects and the dash.
	/// </summary>
	static Tutorial Tutorial()
	{
		Tutorial tutorial = new GameObject("Tutorial").AddComponent<Tutorial>();
		tutorial.talk = Scenes.Text("Talk").gameObject;
		GameObject[] stages = Enumerable.Range(0, 6).Select(i => new GameObject("Stage" + i)).ToArray();
		foreach (GameObject stage in stages) stage.SetActive(false);
		tutorial.stage0 = stages[0]; tutorial.stage1 = stages[1]; tutorial.stage2 = stages[2];
		tutorial.stage3 = stages[3]; tutorial.stage4 = stages[4]; tutorial.stage5 = stages[5];
		tutorial.Player_Name = Scenes.Text("Player_Name").gameObject;
		tutorial.Player_Level = Scenes.Text("Player_Level").gameObject;
		tutorial.npc = new GameObject("Guide");
		tutorial.npc.AddComponent<Animator>();
		tutorial.teleportOne = new GameObject("TeleportOne");
		tutorial.teleportTwo = new GameObject("TeleportTwo");
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		UserTeleport dash = camera.AddComponent<UserTeleport>();
		dash.enabled = false;
		dash.teleportIndicator = new GameObject("Indicator");
		dash.teleportIndicator.AddComponent<ParticleSystem>();
		return tutorial;
	}

	/// <summary>
	/// Entering turns the English label green at once; holding the gaze 3.1 s stores English
	/// globally and in PlayerPrefs, closes the language stage and opens stage 1 with the ready
	/// prompt, while the Spanish label is never looked at.
	/// </summary>
	[Fact]
	public void GazeChoosesTheLanguageAndStartsTheTutorial()
	{
		Tutorial tutorial = Tutorial();
		Language_Selection label = Label("English (Look to Select)");
		Label("Español (mirar para seleccionar)");
		Frame();

		Enter(label, Pointer());
		Assert.Equal(Color.green, label.select_text.GetComponent<TextMesh>().color);
		Host.Run(3.1f, Step);

		Assert.Equal("English", GlobalVariables.Language);
		Assert.Equal("English", PlayerPrefs.GetString("Language"));
		Assert.False(label.LanguageStage.activeSelf);
		Assert.EndsWith("Shoot 'I Am Ready' to continue the tutorial.", Text("Talk"));
		Assert.True(tutorial.stage1.activeSelf);
	}

	/// <summary>
	/// Gaze time adds up across an exit: 2 s, a five-second break that leaves stage 1, then 1.1 s
	/// more, 3.1 s in total, moves the stage to 2. The unrecognised label leaves the language at en
	/// and its stage object showing.
	/// </summary>
	[Fact]
	public void GlancesAddUpAndAnUnknownLabelSetsNothing()
	{
		Language_Selection label = Label("Klingon (Look to Select)");
		GameObject pointer = Pointer();
		Frame();

		Enter(label, pointer);
		Host.Run(2, Step);
		Exit(label, pointer);
		Host.Run(5, Step);
		Assert.Equal(1, GlobalVariables.stage);
		Enter(label, pointer);
		Host.Run(1.1f, Step);

		Assert.Equal(2, GlobalVariables.stage);
		Assert.Equal("en", GlobalVariables.Language);
		Assert.True(label.LanguageStage.activeSelf);
	}

	/// <summary>
	/// An empty language leaves the help text as '?'; switching to Spanish makes one frame rewrite
	/// every label, including the teleport mapper created just before that frame.
	/// </summary>
	[Fact]
	public void LabelsFollowTheChosenLanguage()
	{
		Controller_Language help = Scenes.Text("Help", null, "?").gameObject.AddComponent<Controller_Language>();
		help.dontHave = Scenes.Text("DontHave"); help.magnet = Scenes.Text("Magnet");
		help.shoot = Scenes.Text("Shoot"); help.teleport = Scenes.Text("Teleport");
		Scenes.Text("Join", null, "?").gameObject.AddComponent<Join_Game_Language>();
		Scenes.Text("Edge", null, "?").gameObject.AddComponent<TextLanguage>();
		GlobalVariables.Language = "";
		Frame();
		Assert.Equal("?", Text("Help"));

		GlobalVariables.Language = "Spanish";
		Mapper<ControllerMapTeleport>("TeleportMap");
		Frame();

		Assert.Equal("Desea utilizar un controlador?", Text("Help"));
		Assert.Equal("Mire aquí para seleccionar el Botón de Disparo", Text("Shoot"));
		Assert.Equal("Join Game\n(Disparar a unirse)", Text("Join"));
		Assert.Equal("Saltar del borde\nPara ir al lobby.", Text("Edge"));
		Assert.Equal("Selecciona un botón de Teleport(mira aquí)", Text("TeleportMapText"));
	}

	/// <summary>
	/// Makes a gaze trigger of type T and sets its public select_text field by reflection; for a
	/// type without that field GetField returns null and SetValue throws.
	/// </summary>
	static T Mapper<T>(string name) where T : Component
	{
		T mapper = Scenes.Trigger<T>(name);
		typeof(T).GetField("select_text").SetValue(mapper, Scenes.Text(name + "Text").gameObject);
		return mapper;
	}

	/// <summary>
	/// After 1.1 s of gaze the shoot mapper drops its '(Look here)' hint; Space then becomes the
	/// shoot key as a keycode, saved as 'Space'. On the teleport mapper a Space press leaves the
	/// prompt up, and T is then taken and saved.
	/// </summary>
	[Fact]
	public void GazeThenAKeyBindsTheShootAndTeleportKeys()
	{
		ControllerMapShoot shoot = Mapper<ControllerMapShoot>("ShootMap");
		ControllerMapTeleport teleport = Mapper<ControllerMapTeleport>("TeleportMap");
		GameObject pointer = Pointer();
		GlobalVariables.Language = "English";
		Frame();
		Assert.Equal("Select a Shoot Button (Look here)", Text("ShootMapText"));

		Enter(shoot, pointer);
		Host.Run(1.1f, Step);
		Assert.Equal("Select a Shoot Button", Text("ShootMapText"));
		Press(KeyCode.Space);
		Assert.Equal("Space", Text("ShootMapText"));
		Assert.Equal(KeyCode.Space, GlobalVariables.shootCode);
		Assert.Equal("keycode", GlobalVariables.shootType);
		Assert.Equal("Space", PlayerPrefs.GetString("Shoot"));

		Exit(shoot, pointer);
		Enter(teleport, pointer);
		Host.Run(1.1f, Step);
		Press(KeyCode.Space);
		Assert.Equal("Select a Teleport Button", Text("TeleportMapText"));
		Press(KeyCode.T);
		Assert.Equal(KeyCode.T, GlobalVariables.teleportCode);
		Assert.Equal("T", PlayerPrefs.GetString("Teleport"));
	}

	/// <summary>
	/// With no key within 5.1 s of the prompt, the mapper returns to its gaze hint and the shoot
	/// key stays None.
	/// </summary>
	[Fact]
	public void MappingGoesBackAfterFiveIdleSeconds()
	{
		ControllerMapShoot shoot = Mapper<ControllerMapShoot>("ShootMap");
		Frame();
		Enter(shoot, Pointer());
		Host.Run(1.1f, Step);
		Assert.Equal("Select a Shoot Button", Text("ShootMapText"));

		Host.Run(5.1f, Step);

		Assert.Equal("Select a Shoot Button (Look here)", Text("ShootMapText"));
		Assert.Equal(KeyCode.None, GlobalVariables.shootCode);
	}

	/// <summary>
	/// A keyboard key as a trigger whose TextMesh holds its label; renderer and collider start
	/// disabled so tests can see the keyboard appear, and the optional backdrop is what the Done
	/// key hides.
	/// </summary>
	static Letter_Color Key(string label, GameObject backdrop = null)
	{
		Letter_Color key = Scenes.Trigger<Letter_Color>("Key " + label);
		key.gameObject.AddComponent<TextMesh>().text = label;
		key.gameObject.AddComponent<MeshRenderer>().enabled = false;
		key.GetComponent<BoxCollider>().enabled = false;
		key.backdrop = backdrop;
		return key;
	}

	/// <summary>
	/// Aims at the key, clicks Mouse0 for one frame, then looks away before the next key.
	/// </summary>
	static void Shoot(Letter_Color key, GameObject pointer)
	{
		Enter(key, pointer);
		Press(KeyCode.Mouse0);
		Exit(key, pointer);
	}

	/// <summary>
	/// Keys are still hidden at 3.9 s and shown with colliders by 4.1 s. Shooting ready, B, O, O,
	/// backspace, B leaves '&gt; BOB'; Done saves BOB to PlayerPrefs and the player, sets stage 2
	/// and hides the backdrop.
	/// </summary>
	[Fact]
	public void NameKeyboardSavesACleanName()
	{
		Scenes.Text(">", null, "> ");
		GameObject backdrop = new GameObject("Keyboard");
		Letter_Color ready = Key("I Am Ready"), b = Key("B"), o = Key("O"), back = Key("<<"), done = Key("Done", backdrop);
		GameObject pointer = Pointer();
		Host.Run(3.9f, Step);
		Assert.False(b.GetComponent<MeshRenderer>().enabled);
		Host.Run(0.2f, Step);
		Assert.True(b.GetComponent<MeshRenderer>().enabled && b.GetComponent<BoxCollider>().enabled);

		foreach (Letter_Color key in new[] { ready, b, o, o, back, b })
		{
			Shoot(key, pointer);
		}
		Assert.Equal("> BOB", Text(">"));
		Shoot(done, pointer);

		Assert.Equal("BOB", PlayerPrefs.GetString("Name"));
		Assert.Equal("BOB", PlayerGlobalVariables.name);
		Assert.Equal(2, PlayerGlobalVariables.stage);
		Assert.False(backdrop.activeSelf);
	}

	/// <summary>
	/// Backspace on the bare '&gt; ' prefix leaves it intact, and Done after the BASS key neither
	/// saves a name nor moves stage 5.
	/// </summary>
	[Fact]
	public void KeyboardRefusesBadWordsAndKeepsThePrefix()
	{
		Scenes.Text(">", null, "> ");
		Letter_Color back = Key("<<"), bass = Key("BASS"), done = Key("Done", new GameObject("Keyboard"));
		GameObject pointer = Pointer();
		Host.Run(4.1f, Step);
		PlayerGlobalVariables.stage = 5;

		Shoot(back, pointer);
		Assert.Equal("> ", Text(">"));
		Shoot(bass, pointer);
		Shoot(done, pointer);

		Assert.Equal(5, PlayerGlobalVariables.stage);
		Assert.Equal("", PlayerPrefs.GetString("Name"));
	}

	/// <summary>
	/// Skip sets stage 4, Finish 6 and 'Done ' with a trailing space 3, which differs from the
	/// name-saving Done; Skip Wait loads the intro scene.
	/// </summary>
	[Fact]
	public void MenuKeysMoveTheTutorialStage()
	{
		Scenes.Text(">", null, "> ");
		GameObject pointer = Pointer();
		Letter_Color skip = Key("Skip"), finish = Key("Finish"), done = Key("Done "), wait = Key("Skip Wait");
		Frame();
		foreach (var menu in new[] { new { key = skip, stage = 4 }, new { key = finish, stage = 6 }, new { key = done, stage = 3 } })
		{
			Shoot(menu.key, pointer);
			Assert.Equal(menu.stage, PlayerGlobalVariables.stage);
		}
		Shoot(wait, pointer);
		Assert.Equal("intro", Scene());
	}

	/// <summary>
	/// With no stage set the talk text is empty. Stage objects do not follow stage numbers: stage 2
	/// shows stage3, stage 3 shows stage2 and enables the dash with the guide's teleport animation,
	/// stage 4 shows stage4 and disables the dash; stage 6 writes 19 to Beta_Tutorial and loads
	/// TestScene.
	/// </summary>
	[Fact]
	public void TutorialStagesShowTheirTextsAndObjects()
	{
		PlayerPrefs.SetString("Language", "English");
		Tutorial tutorial = Tutorial();
		Frame();
		Assert.Equal("", Text("Talk"));

		PlayerGlobalVariables.stage = 5;
		Frame();
		Assert.StartsWith("Now please type in a name", Text("Talk"));
		Assert.True(tutorial.stage5.activeSelf);

		PlayerGlobalVariables.name = "BOB";
		PlayerGlobalVariables.stage = 2;
		Frame();
		Assert.StartsWith("Welcome, BOB", Text("Talk"));
		Assert.Equal("BOB", Text("Player_Name"));
		Assert.True(tutorial.stage3.activeSelf && !tutorial.stage5.activeSelf);

		PlayerGlobalVariables.stage = 3;
		Frame();
		Assert.StartsWith("Now lets practice your teleporting!", Text("Talk"));
		Assert.True(Camera.main.GetComponent<UserTeleport>().enabled);
		Assert.Equal("teleport", tutorial.npc.GetComponent<Animator>().state);
		Assert.True(tutorial.stage2.activeSelf && !tutorial.stage3.activeSelf);

		PlayerGlobalVariables.stage = 4;
		Frame();
		Assert.StartsWith("You have finished the tutorial!", Text("Talk"));
		Assert.False(Camera.main.GetComponent<UserTeleport>().enabled);
		Assert.True(tutorial.stage4.activeSelf && !tutorial.stage2.activeSelf);

		PlayerGlobalVariables.stage = 6;
		Frame();
		Assert.Equal(19, PlayerPrefs.GetInt("Beta_Tutorial"));
		Assert.Equal("TestScene", Scene());
	}

	/// <summary>
	/// The same ball hits three targets in turn: two leave stage 0, the third sets stage 3 and
	/// deactivates every target.
	/// </summary>
	[Fact]
	public void ThirdTargetHitMovesToStageThree()
	{
		GameObject ball = Ball();
		Tutorial_Shooting[] targets = Enumerable.Range(1, 3).Select(i => new GameObject("Target" + i).AddComponent<Tutorial_Shooting>()).ToArray();

		Hit(targets[0], ball);
		Hit(targets[1], ball);
		Assert.Equal(0, PlayerGlobalVariables.stage);
		Hit(targets[2], ball);

		Assert.Equal(3, PlayerGlobalVariables.stage);
		Assert.All(targets, t => Assert.False(t.gameObject.activeSelf));
	}

	/// <summary>A camera looking down at a floor, with the dash parts UserTeleport uses.</summary>
	static UserTeleport Dash()
	{
		// The Player object the asserts read back; it starts at the origin.
		new GameObject("Player");
		GameObject floor = new GameObject("Floor");
		floor.tag = "Floor";
		floor.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
		// A box one unit tall centred at y -0.5 puts the floor's top at y 0.
		floor.transform.position = new Vector3(0, -0.5f, 0);
		UserTeleport dash = new GameObject("Main Camera").AddComponent<UserTeleport>();
		dash.transform.position = new Vector3(0, 2, 0);
		// From height 2, pitched 45° down, the view ray meets the floor 2 units ahead, which is
		// where the indicator is asserted at z 2.
		dash.transform.rotation = Quaternion.Euler(45, 0, 0);
		dash.teleportIndicator = new GameObject("Indicator");
		dash.teleportIndicator.AddComponent<ParticleSystem>();
		dash.teleportIndicator.SetActive(false);
		dash.dashCollider = Scenes.Trigger<dashCollider>("DashCollider").gameObject;
		GlobalVariables.NetPlayer = Scenes.Player(1, false);
		PlayerGlobalVariables.dashCode = KeyCode.D;
		PlayerGlobalVariables.mode = "dash";
		return dash;
	}

	/// <summary>
	/// The indicator shows after one frame; 2.1 s after pressing D the player sits within 0.1 of z
	/// 2 with y between 2.0 and 2.2.
	/// </summary>
	[Fact]
	public void DashSlidesThePlayerToTheFloorPoint()
	{
		UserTeleport dash = Dash();
		Frame();
		Assert.True(dash.teleportIndicator.activeSelf);
		Assert.Equal(new Vector3(0, 0.15f, 2), dash.teleportIndicator.transform.position);

		Press(KeyCode.D);
		Host.Run(2.1f, Step);

		Vector3 player = GameObject.Find("Player").transform.position;
		Assert.InRange(player.z, 1.9f, 2f);
		Assert.InRange(player.y, 2.0f, 2.2f);
	}

	/// <summary>
	/// A second D about a second after the first leaves the player at x 0 even though the camera
	/// moved to x 10; once the dash collider reports the camera entering, a further D also leaves x
	/// 0.
	/// </summary>
	[Fact]
	public void CooldownAndTheDashColliderBlockADash()
	{
		UserTeleport dash = Dash();
		Frame();
		Press(KeyCode.D);
		Host.Run(1, Step);
		dash.transform.position = new Vector3(10, 2, 0);
		Press(KeyCode.D);
		Host.Run(1.1f, Step);
		Assert.Equal(0, GameObject.Find("Player").transform.position.x);

		Enter(dash.dashCollider.GetComponent<dashCollider>(), dash.gameObject);
		Press(KeyCode.D);
		Host.Run(1, Step);
		Assert.Equal(0, GameObject.Find("Player").transform.position.x);
	}

	/// <summary>
	/// With the camera yawed 90° the player walks along x, 5 units in one second; a collision on
	/// the bumper halts it, and after the exit speed reads 5.
	/// </summary>
	[Fact]
	public void AutowalkWalksUntilACollision()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.transform.rotation = Quaternion.Euler(30, 90, 0);
		GameObject player = new GameObject("Player");
		player.AddComponent<Autowalk>();
		Stop_Autowalk stop = new GameObject("Bumper").AddComponent<Stop_Autowalk>();
		stop.Player = player;

		Host.Run(1, Step);
		Assert.Equal(new Vector3(5, 0, 0), player.transform.position);

		stop.gameObject.SendMessage("OnCollisionEnter", new Collision(camera.AddComponent<BoxCollider>()));
		Host.Run(1, Step);
		Assert.Equal(new Vector3(5, 0, 0), player.transform.position);
		stop.gameObject.SendMessage("OnCollisionExit", new Collision(camera.GetComponent<BoxCollider>()));
		Assert.Equal(5, player.GetComponent<Autowalk>().speed);
	}

	/// <summary>
	/// The head_3 mesh's second material is named Red; gazing lights the swatch's emission green,
	/// and Mouse1 saves head 3, puts Red on the tutorial head and tints the name text and mask
	/// emission red.
	/// </summary>
	[Fact]
	public void SwatchAppliesAndSavesAHeadColour()
	{
		Color red = new Color(1, 0, 0);
		Scenes.Mesh("head_3", null, Scenes.Mat("Helmet", Color.white), Scenes.Mat("Red", red));
		Scenes.Mesh("TutorialHead");
		Color_Selection swatch = Scenes.Trigger<Color_Selection>("Red_Head");
		swatch.gameObject.AddComponent<MeshRenderer>();
		swatch.headMask = Scenes.Mesh("HeadMask").gameObject;
		swatch.nameText = Scenes.Text("Name").gameObject;
		swatch.levelText = Scenes.Text("Level").gameObject;
		GameObject pointer = Pointer();
		Frame();

		Enter(swatch, pointer);
		Assert.Equal(Color.green, swatch.GetComponent<MeshRenderer>().material.GetColor("_EmissionColor"));
		Press(KeyCode.Mouse1);

		Assert.Equal(3, PlayerPrefs.GetInt("head"));
		Assert.Equal("Red", GameObject.Find("TutorialHead").GetComponent<MeshRenderer>().materials[1].name);
		Assert.Equal(red, swatch.nameText.GetComponent<TextMesh>().color);
		Assert.Equal(red, swatch.headMask.GetComponent<MeshRenderer>().material.GetColor("_EmissionColor"));
	}

	/// <summary>
	/// A click before the pointer enters leaves the pistol active; after entering, a click on the
	/// 'Sniper' entry leaves only the sniper active.
	/// </summary>
	[Fact]
	public void GunMenuLeavesOnlyTheChosenGun()
	{
		Gun_Selection entry = Scenes.Trigger<Gun_Selection>("Entry");
		entry.gameObject.AddComponent<TextMesh>().text = "Sniper";
		entry.pistol = new GameObject("Pistol");
		entry.smg = new GameObject("SMG");
		entry.sniper = new GameObject("Sniper");
		entry.sniper.SetActive(false);
		Frame();

		Press(KeyCode.Mouse0);
		Assert.True(entry.pistol.activeSelf);
		Enter(entry, Pointer());
		Press(KeyCode.Mouse0);

		Assert.Equal(new[] { false, false, true }, new[] { entry.pistol.activeSelf, entry.smg.activeSelf, entry.sniper.activeSelf });
	}
}
