/*
 * Drives the crate, daily store, unlocked-gun shelf, practice gun, opponent and training-dummy
 * scripts through simulated frames and checks the scene state they leave. Each test builds its
 * objects with the small factories below, wires their public fields, then advances time with
 * Frame, Press or Host.Run. It then asserts on components, PlayerPrefs and the static game-state
 * classes. The base constructor empties the host and restores the static game state before each
 * test, so objects and globals set in one test do not reach the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Sections D and E of the jobs: the crate and store scenes, and practice.</summary>
public class StoreAndPracticeTests : SceneTest
{
	/// <summary>
	/// Shorthand over Scenes.Obj so scene setup reads as a list of named objects, optionally
	/// parented.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null) { return Scenes.Obj(name, parent); }

	/// <summary>
	/// Gives the renderer three white materials named name_A, name and name_C, so materials[1]
	/// carries the bare name; several asserts read materials[1].name to see which material a script
	/// copied in.
	/// </summary>
	static MeshRenderer Mesh(string name, GameObject parent = null) { return Scenes.Mesh(name, parent, Scenes.Mat(name + "_A", Color.white), Scenes.Mat(name, Color.white), Scenes.Mat(name + "_C", Color.white)); }

	/// <summary>
	/// Maps each prize kind, the text after '-' in a spawned item's name, to the wording the prize
	/// message must end with; the keys also name the parent objects created for each kind.
	/// </summary>
	static readonly Dictionary<string, string> Prize = new Dictionary<string, string>
	{
		{ "gun", "Painted Gun Skin!" }, { "build", "Painted Building Material!" }, { "head", "Painted Helmet Skin!" }, { "body", "Painted Body Skin!" }
	};

	/// <summary>
	/// Reruns the crate scene with new random seeds until all four prize kinds have come up, trying
	/// seeds 1 to 39; if some kind never appears the final count fails.
	/// </summary>
	[Fact]
	public void CrateAwardsTheSecondLastItemOfEachKind()
	{
		HashSet<string> kinds = new HashSet<string>();
		for (int seed = 1; kinds.Count < 4 && seed < 40; seed++)
		{
			// Host.Reset empties the scene for each seed, because the base constructor runs only
			// once for the whole test.
			Host.Reset();
			UnityEngine.Random.seed = seed;
			foreach (string colour in Scenes.Colours) Mesh(colour + "_Gun");
			// Each prize kind gets a parent object carrying a Rigidbody, with a 'change' mesh
			// under it.
			foreach (string part in Prize.Keys) Mesh("change", Obj(part)).gameObject.transform.parent.gameObject.AddComponent<Rigidbody>();
			Open_Chest chest = Obj("Chest").AddComponent<Open_Chest>();
			chest.explode = Obj("Explosion").AddComponent<ParticleSystem>();
			chest.text = Scenes.Text("Prize").gameObject;
			chest.text.SetActive(false);

			Host.Run(2, 0.05f);
			// Every spawned item, found by '_Gun-' in its name, must be falling at -1.8 in y to
			// one decimal place; frames then run until the prize text shows, capped at thirty
			// seconds of game time.
			Assert.All(UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Where(g => g.name.Contains("_Gun-")),
				item => Assert.Equal(-1.8f, ((GameObject)item).GetComponent<Rigidbody>().velocity.y, 1));
			while (!chest.text.activeSelf && Time.time < 30) Host.Frame(0.05f);

			// The expected prize is the second entry of the reversed list of spawned items; the
			// colour is the text before its first '_' and the kind the text after its first '-'.
			GameObject prize = UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Where(g => g.name.Contains("_Gun-")).Reverse().ElementAt(1);
			string colourWon = prize.name.Split('_')[0], kind = prize.name.Split('-')[1];
			// Message and PlayerPrefs entry both derive from that name: the kind key stores '-'
			// followed by the colour.
			Assert.Equal("You recieved " + colourWon + " " + Prize[kind], chest.text.GetComponent<TextMesh>().text);
			Assert.Equal("-" + colourWon, PlayerPrefs.GetString(kind));
			Assert.Equal(1, chest.explode.playCount);
			kinds.Add(kind);
			// The scene is still unnamed 6.9 s later and is TestScene within another 0.2 s,
			// pinning the crate's scene change between those two times.
			Host.Run(6.9f, 0.05f);
			Assert.Equal("", Scene());
			Host.Run(0.2f, 0.05f);
			Assert.Equal("TestScene", Scene());
		}
		// All four kinds must have turned up across the seeds tried.
		Assert.Equal(4, kinds.Count);
	}

	/// <summary>
	/// Sixteen numbered meshes per prefix make up the daily stock; after one frame the store's
	/// displays must show today's numbered entries and a countdown text.
	/// </summary>
	[Fact]
	public void StoreShowsTodaysItems()
	{
		foreach (string prefix in new[] { "Store_Heads_", "Store_Heads2_", "Back_" })
		{
			// Each mesh's MeshFilter mesh is named after its object, so the displayed mesh name
			// tells which day's item was copied.
			foreach (int day in Enumerable.Range(1, 16)) Mesh(prefix + day).gameObject.AddComponent<MeshFilter>().mesh = new Mesh { name = prefix + day };
		}
		Store_Change_Heads store = Obj("Store").AddComponent<Store_Change_Heads>();
		store.headTwo = Mesh("HeadTwo").gameObject;
		store.headThree = Mesh("HeadThree").gameObject;
		store.back = Mesh("Back").gameObject;
		// The displays get their own MeshFilter, whose mesh name the asserts read.
		foreach (GameObject shown in new[] { store.headTwo, store.headThree, store.back }) shown.AddComponent<MeshFilter>();
		store.headTime = Scenes.Text("Timer");
		Frame();

		// Days above 16 wrap by subtracting 16: the 20th gives 4, the 16th stays 16, the 31st
		// gives 15.
		int today = DateTime.Now.Day > 16 ? DateTime.Now.Day - 16 : DateTime.Now.Day;
		Assert.Equal("Store_Heads_" + today, store.headTwo.GetComponent<MeshFilter>().mesh.name);
		// HeadThree is checked through its second material rather than its mesh.
		Assert.Equal("Store_Heads2_" + today, store.headThree.GetComponent<MeshRenderer>().materials[1].name);
		Assert.Equal("Back_" + today, store.back.GetComponent<MeshFilter>().mesh.name);
		Assert.StartsWith("New Daily Items in:\n ", store.headTime.text);
	}

	[Fact]
	public void UnlockedGunsAreShown()
	{
		// Unlocked guns are one string of entries each preceded by '-'; the matching objects are
		// named with a leading '_'. White_Pistol is not listed, so it must stay hidden while the
		// three listed guns get renderer and collider enabled.
		PlayerPrefs.SetString("Unlocked_Guns", "-Red_Pistol-Blue_Assault Rifle-Green_Sniper");
		string[] names = { "_Red_Pistol", "_Blue_Assault Rifle", "_Green_Sniper", "_White_Pistol" };
		foreach (string name in names)
		{
			Mesh(name).enabled = false;
			GameObject.Find(name).AddComponent<BoxCollider>().enabled = false;
		}
		Obj("Guns").AddComponent<UnlockedGuns>();
		Frame();
		Assert.Equal(new[] { true, true, true, false }, names.Select(n => GameObject.Find(n).GetComponent<MeshRenderer>().enabled && GameObject.Find(n).GetComponent<BoxCollider>().enabled));
	}

	/// <summary>
	/// A gun mesh with an Animator, whose state the asserts read after firing.
	/// </summary>
	static GameObject Gun(string name)
	{
		GameObject gun = Mesh(name).gameObject;
		gun.AddComponent<Animator>();
		return gun;
	}

	/// <summary>
	/// Paintball template; its Rigidbody is what Balls() uses to tell fired copies from the plain
	/// collider balls that Ball() creates.
	/// </summary>
	static GameObject Bullet()
	{
		GameObject bullet = Mesh("PaintBall").gameObject;
		bullet.AddComponent<Rigidbody>();
		bullet.AddComponent<SphereCollider>();
		return bullet;
	}

	/// <summary>
	/// Builds a SinglePlayer with four guns, three sniper meshes, bullet and splat templates and a
	/// muzzle, sets shooting to the Space key, and runs one frame so the component has started
	/// before tests use it.
	/// </summary>
	static SinglePlayer Practice()
	{
		SinglePlayer player = Obj("Practice").AddComponent<SinglePlayer>();
		player.gameObject.AddComponent<BoxCollider>();
		player.pistol_gun = Gun("Pistol");
		player.smg_gun = Gun("SMG");
		player.sniper_gun = Gun("Sniper");
		player.shotgun_gun = Gun("Shotgun");
		player.Sniper_Mesh_1 = Mesh("Scope").gameObject;
		player.Sniper_Mesh_2 = Mesh("Barrel").gameObject;
		player.Sniper_Mesh_3 = Mesh("Stock").gameObject;
		player.shot = Obj("ShotSound").AddComponent<AudioSource>();
		player.bullet_main = Bullet();
		player.bullet_splat = Mesh("Splat").gameObject;
		player.bulletSpawn = Obj("Muzzle").transform;
		player.dummy = Obj("Dummy");
		GlobalVariables.shootType = "keycode";
		GlobalVariables.shootCode = KeyCode.Space;
		Frame();
		return player;
	}

	/// <summary>The paintballs fired, which carry a rigidbody.</summary>
	static GameObject[] Balls() { return Named("PaintBall(Clone)").Where(b => b.GetComponent<Rigidbody>() != null).ToArray(); }

	/// <summary>
	/// Two Space presses one frame apart yield one ball at z 35, so the second press fires nothing;
	/// after 0.9 s the sniper fires at z 55.
	/// </summary>
	[Fact]
	public void PracticeGunFiresSwitchesAndSpawnsDummies()
	{
		SinglePlayer player = Practice();
		Press(KeyCode.Space);
		Press(KeyCode.Space);
		Assert.Single(Balls());
		Assert.Equal(new Vector3(0, 0, 35), Balls()[0].GetComponent<Rigidbody>().velocity);
		Assert.Equal("kickback", player.pistol_gun.GetComponent<Animator>().state);

		// Switching leaves only the named gun active, and the sniper's damage reads 16.
		player.Switch_Guns("Sniper");
		Assert.Equal(new[] { false, false, true, false }, new[] { player.pistol_gun, player.smg_gun, player.sniper_gun, player.shotgun_gun }.Select(g => g.activeSelf));
		Assert.Equal(16, player.Get_Bullet_Damage());
		Host.Run(0.9f, Step);
		Press(KeyCode.Space);
		Assert.Equal(new Vector3(0, 0, 55), Balls().Last().GetComponent<Rigidbody>().velocity);

		// Fifteen more seconds produce exactly one dummy, standing at y 2.1.
		Host.Run(15, Step);
		Assert.Single(Named("Dummy(Clone)"));
		Assert.Equal(2.1f, Named("Dummy(Clone)")[0].transform.position.y, 3);

		// Two ball hits take health from 31 to 27.
		PlayerGlobalVariables.health = 31;
		Hit(player, Ball());
		Hit(player, Ball());
		Assert.Equal(27, PlayerGlobalVariables.health);
	}

	/// <summary>
	/// An unknown name like 'Rocket' leaves the shotgun active at damage 7; teleport mode blocks a
	/// shot, then Mouse0 fires three balls whose z speeds lie between 24.2 and 25.8, though the
	/// shoot key is Space.
	/// </summary>
	[Fact]
	public void ShotgunFiresThreeAndTeleportModeHoldsFire()
	{
		SinglePlayer player = Practice();
		player.Switch_Guns("Shotgun");
		player.Switch_Guns("Rocket");
		Assert.True(player.shotgun_gun.activeSelf);
		Assert.Equal(7, player.Get_Bullet_Damage());
		PlayerGlobalVariables.teleportMode = true;
		Press(KeyCode.Space);
		Assert.Empty(Balls());

		PlayerGlobalVariables.teleportMode = false;
		Press(KeyCode.Mouse0);
		Assert.Equal(3, Balls().Length);
		Assert.All(Balls(), b => Assert.InRange(b.GetComponent<Rigidbody>().velocity.z, 24.2f, 25.8f));
	}

	/// <summary>
	/// Creates named cosmetic meshes and texts for the scripts under test: one gun per colour,
	/// count numbered bullet, splat, head and body meshes, the tutorial head and chest, and the
	/// player level and name texts.
	/// </summary>
	static void Looks(int count)
	{
		string[] colours = { "Grey", "Black", "White", "Red", "Orange", "Yellow", "Green", "Blue", "Purple" };
		foreach (string colour in colours) Mesh(colour + "_Gun");
		foreach (int i in Enumerable.Range(1, count))
		{
			foreach (string prefix in new[] { "bullet_", "splat_", "head_", "body_" }) Mesh(prefix + i);
		}
		foreach (string name in new[] { "TutorialHead", "TutorialChest" }) Mesh(name);
		foreach (string name in new[] { "Player_Level", "Player_Name" }) Scenes.Text(name);
	}

	/// <summary>
	/// Hitting the Buy_Snip shelf switches to the sniper and dresses it, while the Buy_Nothing
	/// shelf leaves things as they are.
	/// </summary>
	[Fact]
	public void ShootingAGunOnTheShelfBuysIt()
	{
		Looks(9);
		SinglePlayer player = Practice();
		Buy_Gun shelf = Mesh("Buy_Snip").gameObject.AddComponent<Buy_Gun>();
		shelf.player = player.gameObject;
		Buy_Gun other = Mesh("Buy_Nothing").gameObject.AddComponent<Buy_Gun>();
		other.player = player.gameObject;

		Hit(shelf, Ball());
		Assert.True(player.sniper_gun.activeSelf);
		string bullet = player.bullet_main.GetComponent<MeshRenderer>().materials[1].name;
		Assert.StartsWith("bullet_", bullet);
		// The scope's material must match the sniper's.
		Assert.Equal(player.sniper_gun.GetComponent<MeshRenderer>().materials[1].name, player.Sniper_Mesh_1.GetComponent<MeshRenderer>().materials[1].name);
		// Substring(7) drops the seven-character 'bullet_' prefix, so bullet_4 expects splat_4.
		Assert.Equal("splat_" + bullet.Substring(7), player.bullet_splat.GetComponent<MeshRenderer>().materials[1].name);

		Hit(other, Ball());
		Assert.True(player.sniper_gun.activeSelf);
	}

	/// <summary>
	/// Builds an NPC at z -100 aimed at the practice player, with a 32-bar health text, its own
	/// muzzle, avatar and four-gun set.
	/// </summary>
	static NPC Opponent(SinglePlayer target)
	{
		NPC npc = Obj("Opponent").AddComponent<NPC>();
		npc.dummy = npc.gameObject;
		npc.Target = target.gameObject;
		npc.transform.position = new Vector3(0, 0, -100);
		npc.bullet_main = Bullet();
		npc.bulletSpawn = Obj("NpcMuzzle", npc.gameObject).transform;
		npc.Hit = Obj("NpcHit").AddComponent<AudioSource>();
		npc.avatar = Obj("NpcAvatar", npc.gameObject);
		npc.avatar.AddComponent<Animator>();
		npc.avatar.AddComponent<BoxCollider>();
		npc.healthbar = Scenes.Text("NpcHealth", npc.gameObject, new string('|', 32)).gameObject;
		npc.headMask = Mesh("NpcMask", npc.gameObject).gameObject;
		npc.Gun_Pistol = Gun("NpcPistol"); npc.Gun_SMG = Gun("NpcSMG"); npc.Gun_Sniper = Gun("NpcSniper"); npc.Gun_Shotgun = Gun("NpcShotgun");
		npc.Sniper_Mesh_1 = Mesh("NpcScope").gameObject; npc.Sniper_Mesh_2 = Mesh("NpcBarrel").gameObject; npc.Sniper_Mesh_3 = Mesh("NpcStock").gameObject;
		npc.bullet_splat = Mesh("NpcSplat").gameObject;
		npc.Head = Mesh("NpcHead").gameObject;
		npc.Body = Mesh("NpcBody").gameObject;
		npc.nameText = Scenes.Text("NpcName").gameObject;
		npc.levelText = Scenes.Text("NpcLevel").gameObject;
		return npc;
	}

	[Fact]
	public void OpponentWalksFiresDiesAndIsRemoved()
	{
		Looks(7);
		SinglePlayer target = Practice();
		NPC npc = Opponent(target);
		Frame();
		// Exactly one of the four guns is active after the first frame.
		Assert.Single(new[] { npc.Gun_Pistol, npc.Gun_SMG, npc.Gun_Sniper, npc.Gun_Shotgun }, g => g.activeSelf);
		Host.Run(1, Step);
		// In its first second the opponent walks about 3 units toward the player without firing.
		Assert.InRange(npc.transform.position.z, -97.1f, -96.9f);
		Assert.Empty(Balls());

		Host.Run(20, Step);
		Assert.NotEmpty(Balls());
		float walked = npc.transform.position.z;
		// Within the next 20 s it fires and stops somewhere between z -76.1 and -48.9, then holds
		// that spot.
		Assert.InRange(walked, -76.1f, -48.9f);
		Host.Run(1, Step);
		Assert.Equal(walked, npc.transform.position.z);

		// With ten bars left a single hit empties the health text, plays Dealth and makes the
		// avatar collider a trigger; the object is destroyed between 3.4 and 3.6 s later and no
		// fired balls remain.
		npc.healthbar.GetComponent<TextMesh>().text = new string('|', 10);
		Hit(npc, Ball());
		Assert.Equal("", npc.healthbar.GetComponent<TextMesh>().text);
		Assert.Equal("Dealth", npc.avatar.GetComponent<Animator>().state);
		Assert.True(npc.avatar.GetComponent<BoxCollider>().isTrigger);
		Host.Run(3.4f, Step);
		Assert.NotNull(GameObject.Find("Opponent"));
		Host.Run(0.2f, Step);
		Assert.Null(GameObject.Find("Opponent"));
		Assert.Empty(Balls());
	}

	/// <summary>
	/// A training dummy aimed at a Player object 10 units ahead on z, with a 32-bar health text at
	/// scene root.
	/// </summary>
	static Training_Dummy Dummy()
	{
		Training_Dummy dummy = Obj("Training_Dummy").AddComponent<Training_Dummy>();
		dummy.Target = Obj("Player");
		dummy.Target.transform.position = new Vector3(0, 0, 10);
		dummy.bullet_main = Bullet();
		dummy.bulletSpawn = Obj("DummyMuzzle", dummy.gameObject).transform;
		dummy.Hit = Obj("DummyHit").AddComponent<AudioSource>();
		dummy.avatar = Obj("DummyAvatar", dummy.gameObject);
		dummy.avatar.AddComponent<Animator>();
		dummy.avatar.AddComponent<BoxCollider>();
		dummy.healthbar = Scenes.Text("DummyHealth", null, new string('|', 32)).gameObject;
		dummy.headMask = Obj("DummyMask");
		return dummy;
	}

	/// <summary>
	/// On the Snow map the dummy fires one ball at z 35 within 2.1 s; four hits from full health
	/// empty the bar and hide the head mask. Balls are gone after 3 s, and 2.1 s later the dummy is
	/// back with 32 bars, a solid collider, a new position and a new shot.
	/// </summary>
	[Fact]
	public void TrainingDummyFiresDiesAndRevives()
	{
		GlobalVariables.map = "Snow";
		Training_Dummy dummy = Dummy();
		Host.Run(2.1f, Step);
		Assert.Single(Balls());
		Assert.Equal(new Vector3(0, 0, 35), Balls()[0].GetComponent<Rigidbody>().velocity);

		for (int i = 0; i < 4; i++) Hit(dummy, Ball());
		Assert.Equal("", Text("DummyHealth"));
		Assert.Equal("Dealth", dummy.avatar.GetComponent<Animator>().state);
		Assert.False(dummy.headMask.activeSelf);
		Host.Run(3, Step);
		Assert.Empty(Balls());

		Host.Run(2.1f, Step);
		Assert.Equal(32, Text("DummyHealth").Length);
		Assert.False(dummy.avatar.GetComponent<BoxCollider>().isTrigger);
		Assert.True(dummy.headMask.activeSelf);
		Assert.NotEqual("Dealth", dummy.avatar.GetComponent<Animator>().state);
		Assert.NotEqual(Vector3.zero, dummy.transform.position);
		Assert.Single(Balls());
	}

	/// <summary>
	/// Path_18's neighbour list, order included, comes from the Waypoints script alone, with no
	/// other nodes in the scene.
	/// </summary>
	[Fact]
	public void WaypointsMadeByTheEngineListTheirNeighbours()
	{
		Waypoints node = Obj("Path_18").AddComponent<Waypoints>();
		node.pathName = "Path_18";
		Assert.Equal(new[] { "Path_14", "Path_17", "Path_15", "Path_19", "Path_20" }, node.GetValidPaths());
	}

	/// <summary>
	/// The dummy fires nothing while the map is Hub, nor on Snow with a player count of 2.
	/// </summary>
	[Fact]
	public void TrainingDummyWaitsOffTheSnowMapOrWithOthersOnline()
	{
		Dummy();
		GlobalVariables.map = "Hub";
		Host.Run(3, Step);
		GlobalVariables.map = "Snow";
		GlobalVariables.playercount = 2;
		Host.Run(3, Step);
		Assert.Empty(Balls());
	}

	/// <summary>
	/// After one frame team colour 1 is reset to 0, mode is shoot, health 31 and the region text
	/// eu. Join_Red sets team 2 and the join flag and moves the player; Join_Blue sets team 1. A
	/// blue-tagged ball then leaves the splat hidden, while a red one shows it and moves the player
	/// elsewhere.
	/// </summary>
	[Fact]
	public void TeamsAreJoinedAndShotsSendPlayersHome()
	{
		GameObject player = Obj("Player");
		Join_Red red = Scenes.Trigger<Join_Red>("Join_Red");
		red.Player = player;
		Join_Blue blue = Scenes.Trigger<Join_Blue>("Join_Blue");
		blue.Player = player;
		blue.reg = Scenes.Text("Region").gameObject;
		Check_Hit hit = player.AddComponent<Check_Hit>();
		hit.Shot = Obj("Splat");
		GlobalVariables.team_color = 1;
		Frame();
		Assert.Equal(0, GlobalVariables.team_color);
		Assert.Equal("shoot", PlayerGlobalVariables.mode);
		Assert.Equal(31, PlayerGlobalVariables.health);
		Assert.Equal("eu", Text("Region"));

		GameObject pointer = Pointer();
		Enter(red, pointer);
		Assert.Equal(2, GlobalVariables.team_color);
		Assert.True(GlobalVariables.join);
		Assert.Equal(new Vector3(-249.79f, -12.78f, -12.89f), player.transform.position);

		GameObject redBall = Ball(), blueBall = Ball();
		redBall.tag = "Paintball_RED";
		blueBall.tag = "Paintball_BLUE";
		Enter(blue, pointer);
		Assert.Equal(1, GlobalVariables.team_color);
		Hit(hit, blueBall);
		Assert.False(hit.Shot.activeSelf);
		Hit(hit, redBall);
		Assert.True(hit.Shot.activeSelf);
		Assert.Equal(new Vector3(-132.66f, -12.78f, -129.33f), player.transform.position);
	}
}
