/*
 * Builds the scenes the program plays as GameObjects made in code. Small factories (Obj, Text,
 * Mat, Mesh, Trigger, Menu) make named objects and add components, and the scene builders wire
 * those objects into the scripts' public fields. KeyBinding returns its root so the caller can
 * destroy the whole setup scene at once. Hub lays out the hub, connects, and then makes the local
 * networked player through Player. Point stands in for physics contact by sending trigger messages
 * between the object named "Pointer" and an object found by name, so the names given here are part
 * of how the scenes work.
 */
using UnityEngine;

/// <summary>
/// Plays the engine's part of loading a scene: it makes the objects the scripts look up and adds the
/// real components to them. Scenes are not written, so each one is built here in code.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The order matters because ColourOf turns an entry's index into its colour. With nine
	/// entries, index/8 runs from 0 to 1, so "Grey" gives (0, 1, 0.5) and "Purple" gives (1, 0,
	/// 0.5). Reordering or adding entries changes every colour.
	/// </summary>
	public static readonly string[] Colours = { "Grey", "White", "Black", "Red", "Orange", "Yellow", "Green", "Blue", "Purple" };

	public static GameObject Obj(string name, GameObject parent = null)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent.transform);
		return g;
	}

	public static TextMesh Text(string name, GameObject parent = null, string text = "")
	{
		TextMesh t = Obj(name, parent).AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// The same colour goes into both the main colour and "_EmissionColor".
	/// </summary>
	public static Material Mat(string name, Color color)
	{
		Material m = new Material();
		m.name = name;
		m.color = color;
		m.SetColor("_EmissionColor", color);
		return m;
	}

	/// <summary>
	/// The renderer stores copies of the given materials, made by its materials setter, so later
	/// changes to the passed materials do not reach it.
	/// </summary>
	public static MeshRenderer Mesh(string name, GameObject parent = null, params Material[] materials)
	{
		MeshRenderer r = Obj(name, parent).AddComponent<MeshRenderer>();
		r.materials = materials;
		return r;
	}

	/// <summary>
	/// The trigger box is added before T, so T's object already has a collider. T can itself be
	/// BoxCollider, as with the build slots, and then the object has two boxes, of which only the
	/// first is a trigger.
	/// </summary>
	public static T Trigger<T>(string name, GameObject parent = null) where T : Component
	{
		GameObject g = Obj(name, parent);
		g.AddComponent<BoxCollider>().isTrigger = true;
		return g.AddComponent<T>();
	}

	/// <summary>Controller setup: the key binder and its four stage objects, under one root.</summary>
	public static GameObject KeyBinding()
	{
		GameObject root = Obj("KeyBinding");
		ControllerSetup setup = Obj("ControllerSetup", root).AddComponent<ControllerSetup>();
		setup.button = Obj("Button", root);
		setup.stage1 = Text("Stage1", root, "Press a key to cycle structures").gameObject;
		setup.stage2 = Text("Stage2", root, "Press a key to build").gameObject;
		setup.stage3 = Text("Stage3", root, "Press a key to shoot").gameObject;
		setup.stage4 = Text("Stage4", root, "Press a key to dash").gameObject;
		// Stage1 is the only prompt shown at first, because the other three start inactive.
		setup.stage2.SetActive(false);
		setup.stage3.SetActive(false);
		setup.stage4.SetActive(false);
		return root;
	}

	/// <summary>
	/// One copy of a networked player with the parts its Start, SetLook and Fire use. The copy that
	/// isMine is the local player; the others stand for other players' machines.
	/// </summary>
	public static NetworkedPlayer Player(int viewID, bool isMine)
	{
		GameObject root = Obj("NetworkedPlayer(Clone)");
		root.tag = "NetworkedPlayer";
		PhotonView view = root.AddComponent<PhotonView>();
		view.viewID = viewID;
		view.isMine = isMine;
		NetworkedPlayer p = root.AddComponent<NetworkedPlayer>();
		p.headMask = Mesh("HeadMask", root, Mat("Mask", Color.white)).gameObject;
		p.nameText = Text("Player_NameText", root).gameObject;
		// PlayerName and nameText are the same object.
		p.PlayerName = p.nameText;
		p.levelText = Text("Player_LevelText", root).gameObject;
		p.healthbar = Text("Healthbar", root, "||||||||||||||||||||").gameObject;
		p.Paintball_Hit = Obj("HitSound", root).AddComponent<AudioSource>();
		p.explosion = Obj("Explosion", root).AddComponent<ParticleSystem>();
		p.explosion.gameObject.AddComponent<AudioSource>();
		p.avatar = Obj("Avatar", root);
		p.avatar.AddComponent<Animator>();
		p.avatar.AddComponent<CapsuleCollider>();
		p.avatar.AddComponent<SphereCollider>();
		p.Gun_Pistol = Obj("Gun_Pistol", root);
		p.Gun_SMG = Obj("Gun_SMG", root);
		p.Gun_Sniper = Obj("Gun_Sniper", root);
		p.Gun_Shotgun = Obj("Gun_Shotgun", root);
		p.Pistol_Mesh = Mesh("Pistol_Mesh", p.Gun_Pistol).gameObject;
		p.SMG_Mesh = Mesh("SMG_Mesh", p.Gun_SMG).gameObject;
		p.Sniper_Mesh = Mesh("Sniper_Mesh", p.Gun_Sniper).gameObject;
		p.Shotgun_Mesh = Mesh("Shotgun_Mesh", p.Gun_Shotgun).gameObject;
		foreach (GameObject gun in new[] { p.Gun_Pistol, p.Gun_SMG, p.Gun_Sniper, p.Gun_Shotgun }) gun.AddComponent<Animator>();
		p.Head = Obj("Head", root);
		p.Body = Mesh("Body", root, Mat("Skin", Color.white), Mat("Trim", Color.white), Mat("Suit", Color.white)).gameObject;
		p.bullet_main = Obj("bullet_main");
		p.bullet_main.AddComponent<Rigidbody>();
		p.bullet_main.AddComponent<SphereCollider>();
		p.bullet_main.AddComponent<MeshRenderer>();
		p.bullet_splat = Mesh("bullet_splat").gameObject;
		p.bulletSpawn = Obj("BulletSpawn", root).transform;
		p.buildDetector = Obj("BuildDetector", root);
		// This collider starts off, so Point treats the build detector as untouchable until
		// something enables it.
		p.buildDetector.AddComponent<CapsuleCollider>().enabled = false;
		p.Particles = Obj("Particles", root);
		p.Particles.AddComponent<ParticleSystem>();
		return p;
	}

	/// <summary>
	/// The hub, "TestScene": the player rig with its client and pointer menu, the local networked
	/// player, modes, building, the HUD and the battle royale.
	/// </summary>
	public static NetworkedPlayer Hub()
	{
		// Each colour gives two renderers, "<colour>_Mat" and "<colour>_Gun", each with a white
		// base material followed by the colour material, so nine colours give 18 renderers.
		foreach (string colour in Colours)
		{
			Mesh(colour + "_Mat", null, Mat(colour + "_Base", Color.white), Mat(colour, ColourOf(colour)));
			Mesh(colour + "_Gun", null, Mat(colour + "_Base", Color.white), Mat(colour, ColourOf(colour)));
		}
		Text("Health", null, "||||||||||||||||||||");
		Obj("HeadSetMask");

		GameObject player = Obj("Player");
		Client client = player.AddComponent<Client>();
		client.Player = player;
		client.shot = Obj("Shot", player);
		client.shot_sound = Obj("ShotSound", player).AddComponent<AudioSource>();
		client.splat = Obj("SplatSound", player).AddComponent<AudioSource>();
		client.BuildColliders = Obj("BuildColliders").transform;
		client.BuildCenter = Obj("BuildCenter", client.BuildColliders.gameObject).transform;
		foreach (string slot in new[] { "Wall", "Ramp", "Floor" }) Trigger<BoxCollider>(slot, client.BuildColliders.gameObject);
		player.AddComponent<BattleRoyalTrigger>();
		GameObject camera = Obj("Main Camera", player);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		// Point finds this object by the name "Pointer". Its trigger box is the collider that
		// Touch sends to the other side.
		Trigger<Class>("Pointer", camera);

		Obj("Modes").AddComponent<SwitchMode>();
		Text("Energy", null, "||||||||||||||||||||");
		foreach (string piece in new[] { "Wall", "Ramp", "Floor" })
		{
			CheckBuild check = Obj("Actual" + piece).AddComponent<CheckBuild>();
			Mesh("Preview", check.gameObject, Mat("Preview", Color.white));
			// Every corner's ActualRamp points back to the CheckBuild of its own piece, including
			// Wall and Floor.
			foreach (string corner in new[] { "tl", "tr", "bl", "br" }) Trigger<CheckBuildColliders>(corner, check.gameObject).ActualRamp = check;
			GameObject useable = Mesh("Useable" + piece, null, Mat("Wood", Color.white)).gameObject;
			useable.AddComponent<BoxCollider>().enabled = false;
		}

		CalculateLevel level = Text("Stats_Level").gameObject.AddComponent<CalculateLevel>();
		level.Level = level.gameObject;
		level.Stats = Text("Stats").gameObject;
		level.EXP = Text("EXP").gameObject;
		Obj("HUD").AddComponent<Player_Screen_Stats>().HP = Text("HP").gameObject;
		Text("Scoreboard").gameObject.AddComponent<True_Scoreboard>();
		Obj("Online").AddComponent<Scoreboard>().Text = Text("PlayersOnline").gameObject;
		Text("Coins").gameObject.AddComponent<SetCoinsDisplay>();

		Menu("ChoosePistol", "Pistol");
		Menu("OpenLootCrate", "Open a Loot Crate (100 Coins)");
		Menu("PurchaseCoinsText", "Buy Coins");
		foreach (string gun in new[] { "Assault", "Sniper", "Shotgun" })
		{
			Mesh("Red" + gun + "Back");
			// For each gun, the green back, the choose entry's renderer and the choose entry's
			// collider start off. While that collider is off, Point(pointed, "ChooseSniper")
			// returns null and sends no enter message.
			Mesh("Green" + gun + "Back").enabled = false;
			TextMesh choose = Menu("Choose" + gun, gun);
			choose.gameObject.GetComponent<MeshRenderer>().enabled = false;
			choose.gameObject.GetComponent<BoxCollider>().enabled = false;
			Mesh(gun + "Lock");
			Menu(gun + "Unlock", "Unlock " + gun + " (1000 Coins)");
		}
		Obj("Classes").AddComponent<CheckPlayerClasses>();

		BattleRoyalController royale = Trigger<BattleRoyalController>("BattleRoyaleController");
		royale.playerCount = Text("PlayerCount").gameObject;
		royale.playerMap = Text("PlayerMap").gameObject;
		royale.battleRoyaleStatus = Text("BattleRoyaleStatus").gameObject;
		royale.JoinQueue = Trigger<TextMesh>("JoinQueue").gameObject;
		royale.storm = Obj("Storm");
		royale.storm.tag = "Storm";
		royale.storm.transform.localScale = new Vector3(27, 27, 20);
		Text("UIResult").gameObject.AddComponent<MeshRenderer>().enabled = false;

		// The networked player is made once connected, after the scene's own objects, and carries
		// the builder on its build detector.
		PhotonNetwork.ConnectUsingSettings("1");
		// The local player is made with viewID 1 and isMine set.
		NetworkedPlayer local = Player(1, true);
		local.buildDetector.AddComponent<Build>();
		return local;
	}

	/// <summary>
	/// Moves the pointer from what it touches to the object named, both sides getting the trigger
	/// messages. The engine sends none to an object whose collider is off. Returns what it touches.
	/// </summary>
	public static GameObject Point(GameObject pointed, string name)
	{
		GameObject pointer = GameObject.Find("Pointer");
		// The old target is exited before the new one is entered. Pointing at the same name twice
		// therefore sends an exit and then an enter again.
		if (pointed != null) Touch(pointer, pointed, "OnTriggerExit");
		GameObject target = GameObject.Find(name);
		Collider collider = target != null ? target.GetComponent<Collider>() : null;
		// A missing object, an object with no collider, or one whose first collider is off gives
		// null. The previous target has still been exited.
		pointed = collider != null && collider.enabled ? target : null;
		if (pointed != null) Touch(pointer, pointed, "OnTriggerEnter");
		return pointed;
	}

	static void Touch(GameObject pointer, GameObject other, string message)
	{
		// Each side gets the other's first collider. For the pointer, that is the trigger box
		// added by Trigger.
		pointer.SendMessage(message, other.GetComponent<Collider>());
		other.SendMessage(message, pointer.GetComponent<Collider>());
	}

	/// <summary>
	/// Menu entries carry the "Clickable" tag and a non-trigger box collider. Point needs only the
	/// collider to be enabled.
	/// </summary>
	static TextMesh Menu(string name, string label)
	{
		TextMesh entry = Text(name, null, label);
		entry.gameObject.tag = "Clickable";
		entry.gameObject.AddComponent<MeshRenderer>();
		entry.gameObject.AddComponent<BoxCollider>();
		return entry;
	}

	static Color ColourOf(string colour)
	{
		// This is called only with entries of Colours. For example, "Red" is at index 3, which
		// gives (0.375, 0.625, 0.5).
		int i = System.Array.IndexOf(Colours, colour);
		return new Color(i / 8f, 1 - i / 8f, 0.5f);
	}
}
