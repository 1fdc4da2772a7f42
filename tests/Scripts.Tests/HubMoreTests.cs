/*
 * Checks the hub's combat, drops, building grid, key binding, menus and small scene components by
 * building scenes in code, driving them with frames, timed runs, key presses and sent collision or
 * trigger messages, then asserting on text, active flags, transforms and the static
 * PlayerGlobalVariables, BattleRoyalVariables and GlobalVariables fields. Hub and HitBy are the
 * shared setup: Hub adds tagged gun objects before the first frame, and HitBy lands a paintball on
 * one collider of a victim's avatar. Health is read as the length of a healthbar's TextMesh text.
 * The kill and death counts start at 1, as HubTests' stats line shows, so one death reads as 2.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs C13 to C24 of the hub.</summary>
public class HubMoreTests : SceneTest
{
	/// <summary>
	/// Builds the hub, then adds a PistolDrop and a SniperDrop tagged DroppedGuns, each with a
	/// BoxCollider. The frame after them lets the scene's start-up code see them. Later tests
	/// expect "PistolDrop(Clone)" and "SniperDrop(Clone)", Unity's naming for instantiated copies,
	/// so these objects are the templates that gets copied.
	/// </summary>
	static NetworkedPlayer Hub()
	{
		NetworkedPlayer player = Scenes.Hub();
		foreach (string gun in new[] { "Pistol", "Sniper" })
		{
			GameObject drop = new GameObject(gun + "Drop");
			drop.tag = "DroppedGuns";
			drop.AddComponent<BoxCollider>();
		}
		Frame();
		return player;
	}

	/// <summary>A paintball fired by the shooter, hitting the victim's avatar on the given collider.</summary>
	static Bullet_Hit HitBy<T>(NetworkedPlayer shooter, NetworkedPlayer victim) where T : Collider
	{
		Bullet_Hit bullet = Scenes.Mesh("Paintball").gameObject.AddComponent<Bullet_Hit>();
		// The paintball is given a moving Rigidbody, and a particle system for its hit burst,
		// before its first frame runs.
		bullet.gameObject.AddComponent<Rigidbody>().velocity = Vector3.forward;
		bullet.particleHit = new GameObject("Burst").AddComponent<ParticleSystem>();
		// The shooter is set on the bullet; KillCreditOnlyInTheArenaAndWithOthersOnline shows that
		// the kill credit follows this player.
		bullet.NetPlayer = shooter;
		Frame();
		// The collision is built from the victim avatar's collider of type T, so T selects the hit
		// region. In the first test a SphereCollider hit takes 20 bars to 12 (8), and each
		// CapsuleCollider hit takes 4.
		bullet.gameObject.SendMessage("OnCollisionEnter", new Collision(victim.avatar.GetComponent<T>()));
		return bullet;
	}

	/// <summary>
	/// Health is compared by the length of this text, one character per point.
	/// </summary>
	static string Health(NetworkedPlayer player) { return player.healthbar.GetComponent<TextMesh>().text; }

	[Fact]
	public void HitsCostHealthByColliderAndDeathMakesASpectator()
	{
		NetworkedPlayer player = Hub();
		NetworkedPlayer shooter = Scenes.Player(2, false);
		// The hits count as arena hits only once the map is battleRoyale.
		PlayerGlobalVariables.playerMap = "battleRoyale";

		// 20 bars minus 8 for a sphere hit gives 12. The world-space bar, the HUD "Health" text
		// and the static health all agree.
		HitBy<SphereCollider>(shooter, player);
		Assert.Equal(12, Health(player).Length);
		Assert.Equal(12, Text("Health").Length);
		Assert.Equal(12, PlayerGlobalVariables.health);
		// Two capsule hits take 12 to 8 and then to 4, which still leaves the avatar alive.
		HitBy<CapsuleCollider>(shooter, player);
		HitBy<CapsuleCollider>(shooter, player);
		Assert.Equal(4, Health(player).Length);
		Assert.True(player.avatar.activeSelf);

		// A sphere hit for 8 against 4 left empties the bar. It records one death (1 becomes 2),
		// hides the avatar, switches to spectating, drops one pistol copy and plays the explosion
		// once.
		HitBy<SphereCollider>(shooter, player);
		Assert.Equal("", Health(player));
		Assert.Equal(2, PlayerGlobalVariables.deaths);
		Assert.False(player.avatar.activeSelf);
		Assert.Equal("BattleRoyaleSpectate", PlayerGlobalVariables.playerMap);
		Assert.Single(Named("PistolDrop(Clone)"));
		Assert.Equal(1, player.explosion.playCount);
	}

	[Fact]
	public void KillCreditOnlyInTheArenaAndWithOthersOnline()
	{
		NetworkedPlayer player = Hub();
		NetworkedPlayer victim = Scenes.Player(2, false);
		// Three bars, so one sphere hit kills the victim.
		victim.healthbar.GetComponent<TextMesh>().text = "|||";
		Bullet_Hit bullet = HitBy<SphereCollider>(player, victim);
		// In the hub map the kill does not raise the count; it stays at its starting 1.
		Assert.Equal(1, PlayerGlobalVariables.kills);
		// The bullet that hit is hidden and frozen, and it is shown again after about three
		// seconds.
		Assert.False(bullet.GetComponent<MeshRenderer>().enabled);
		Assert.True(bullet.GetComponent<Rigidbody>().isKinematic);
		Host.Run(3.1f, Step);
		Assert.True(bullet.GetComponent<MeshRenderer>().enabled);

		// In the arena with two players online the same kill counts, both in the static total and
		// on the shooter's networked count.
		PlayerGlobalVariables.playerMap = "battleRoyale";
		HitBy<SphereCollider>(player, victim);
		Assert.Equal(2, GlobalVariables.playercount);
		Assert.Equal(2, PlayerGlobalVariables.kills);
		Assert.Equal(1, player.GetKills());
	}

	[Fact]
	public void DamageEqualToTheHealthLeftKills()
	{
		NetworkedPlayer player = Hub();
		NetworkedPlayer other = Scenes.Player(2, false);
		// Gives the timed updates about three seconds to run once before any hit lands.
		Host.Run(3.1f, Step);
		PlayerGlobalVariables.playerMap = "battleRoyale";

		// Exactly 8 bars against an 8-point sphere hit, so damage equal to the health left must
		// count as a kill.
		other.healthbar.GetComponent<TextMesh>().text = new string('|', 8);
		HitBy<SphereCollider>(player, other);
		Assert.Equal(2, PlayerGlobalVariables.kills);

		// The same boundary case in reverse: the local player dies and becomes a spectator.
		player.healthbar.GetComponent<TextMesh>().text = new string('|', 8);
		HitBy<SphereCollider>(other, player);
		Assert.Equal(2, PlayerGlobalVariables.deaths);
		Assert.Equal("BattleRoyaleSpectate", PlayerGlobalVariables.playerMap);
	}

	[Fact]
	public void TheOthersSeeTheShotgunAgainAfterTheRespawn()
	{
		NetworkedPlayer player = Hub();
		// Player id 1 is the same as the local player's, so this object acts as its remote copy.
		NetworkedPlayer copy = Scenes.Player(1, false);
		new GameObject("ShotgunDrop");
		Frame();
		player.Switch_Guns("Shotgun");
		// Sending zero health hides the shotgun on the copy. After about five seconds the player
		// respawns in the Lobby and the copy shows it again.
		player.Send_Healthbar_Updates(0);
		Assert.False(copy.Gun_Shotgun.activeSelf);

		Host.Run(5.2f, Step);
		Assert.Equal("Lobby", PlayerGlobalVariables.playerMap);
		Assert.True(copy.Gun_Shotgun.activeSelf);
	}

	[Fact]
	public void ChosenHeadIsWornHereAndByTheCopies()
	{
		NetworkedPlayer player = Hub();
		NetworkedPlayer copy = Scenes.Player(1, false);
		// The head mesh carries two materials, Base and Crown.
		Scenes.Mesh("Store_Heads2_3", null, Scenes.Mat("Base", Color.white), Scenes.Mat("Crown", Color.red));
		Frame();

		// SetHead(3, 1) must end with the second material, Crown, on both the local head mask and
		// the copy's.
		player.SetHead(3, 1);

		Assert.Equal("Crown", player.headMask.GetComponent<MeshRenderer>().material.name);
		Assert.Equal("Crown", copy.headMask.GetComponent<MeshRenderer>().material.name);
	}

	[Fact]
	public void DroppedGunIsPickedUpOnlyByAVisibleAvatar()
	{
		NetworkedPlayer player = Hub();
		PickupGun pickup = Scenes.Trigger<PickupGun>("Body");
		// The drop lands one unit below the given point: y 5 becomes 4.
		player.DropGun("Sniper", new Vector3(0, 5, 0));
		GameObject drop = Named("SniperDrop(Clone)").Single();
		Assert.Equal(new Vector3(0, 4, 0), drop.transform.position);

		// With the avatar hidden the pickup is ignored and the gun stays the pistol. Once the
		// avatar is shown the same trigger gives the sniper, and the drop copy is gone within 0.2
		// s.
		player.avatar.SetActive(false);
		Enter(pickup, drop);
		Assert.Equal("pistol", player.GetGun());
		player.avatar.SetActive(true);
		Enter(pickup, drop);
		Assert.Equal("sniper", player.GetGun());
		Host.Run(0.2f, Step);
		Assert.Empty(Named("SniperDrop(Clone)"));
	}

	[Fact]
	public void ClientEasesDownADropMovesTheGridAndMeetsTheStorm()
	{
		NetworkedPlayer player = Hub();
		// The ground's top face is at y 0, from its 1-unit height centred at −0.5.
		GameObject ground = new GameObject("Ground");
		ground.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
		ground.transform.position = new Vector3(0, -0.5f, 0);
		Transform rig = GameObject.Find("Player").transform;
		rig.position = new Vector3(3, 10, 3);
		Frame();
		// With the rig at y 10, the build grid sits at y 6 after one frame.
		Assert.Equal(6, GameObject.Find("BuildColliders").transform.position.y);

		// The rig holds at y 10 for the first 1.4 s, then over the next second it eases down to
		// somewhere between 1 and 9.
		Host.Run(1.4f, Step);
		Assert.Equal(10, rig.position.y);
		Host.Run(1, Step);
		Assert.InRange(rig.position.y, 1, 9);

		GameObject storm = GameObject.Find("Storm");
		// Entering the storm's trigger eliminates the player in the same way a lethal hit does.
		storm.AddComponent<BoxCollider>().isTrigger = true;
		rig.gameObject.SendMessage("OnTriggerEnter", storm.GetComponent<Collider>());
		Assert.False(player.avatar.activeSelf);
		Assert.Equal("BattleRoyaleSpectate", PlayerGlobalVariables.playerMap);
	}

	[Fact]
	public void KeyBindingTakesFourDifferentKeys()
	{
		GameObject scene = Scenes.KeyBinding();
		Transform stage4 = scene.transform.Find("Stage4");
		stage4.position = new Vector3(0, -1, 2);
		Frame();
		// The repeated Q and E presses are rejected as duplicates, so after this loop only three
		// distinct keys are bound. Stage4 is active, the button has moved to Stage4's position,
		// and no scene has loaded yet.
		foreach (KeyCode key in new[] { KeyCode.Q, KeyCode.Q, KeyCode.E, KeyCode.E, KeyCode.Space })
		{
			Press(key);
		}
		Assert.True(GameObject.Find("Stage4").activeSelf);
		Assert.Equal(stage4.position, scene.transform.Find("Button").position);
		Assert.Equal("", Scene());
		// The fourth distinct key completes the binding. All four are saved in PlayerPrefs in
		// order, dash takes effect at once, and TestScene loads.
		Press(KeyCode.D);

		Assert.Equal(new[] { "Q", "E", "Space", "D" }, new[] { "StructureSelect", "Build", "Shoot", "Dash" }.Select(PlayerPrefs.GetString));
		Assert.Equal(KeyCode.D, PlayerGlobalVariables.dashCode);
		Assert.Equal("TestScene", Scene());
	}

	[Fact]
	public void CoinsAreShown()
	{
		PlayerPrefs.SetInt("Coins", 40);
		Scenes.Text("Wallet").gameObject.AddComponent<SetCoinsDisplay>();
		Scenes.Text("Balance").gameObject.AddComponent<ShowCoins>();
		Frame();
		// SetCoinsDisplay refreshes on a timer of about three seconds: at 2.9 s it still shows 40,
		// and by 3.1 s it shows 70. ShowCoins keeps the value it read at start.
		Assert.Equal("You have 40 Coins.", Text("Wallet"));

		PlayerPrefs.SetInt("Coins", 70);
		Host.Run(2.9f, Step);
		Assert.Equal("You have 40 Coins.", Text("Wallet"));
		Host.Run(0.2f, Step);
		Assert.Equal("You have 70 Coins.", Text("Wallet"));
		Assert.Equal("40", Text("Balance"));
	}

	/// <summary>
	/// Builds a trigger named Entry with the given TextMesh label and a MeshRenderer, which the
	/// menu scripts read and toggle.
	/// </summary>
	static T MenuEntry<T>(string label) where T : Component
	{
		T entry = Scenes.Trigger<T>("Entry");
		entry.gameObject.AddComponent<TextMesh>().text = label;
		entry.gameObject.AddComponent<MeshRenderer>();
		return entry;
	}

	[Fact]
	public void StoreEntryWarnsThenLoadsTheStore()
	{
		// Joining first lets the test check that loading the store leaves the lobby and the room.
		PhotonNetwork.ConnectUsingSettings("1");
		PhotonNetwork.JoinLobby();
		PhotonNetwork.JoinOrCreateRoom("Cardboard_Networking", null, null);
		LoadCrateScene entry = MenuEntry<LoadCrateScene>("Store");
		entry.headsetWarning = new GameObject("Warning");
		entry.headsetWarning.SetActive(false);
		GlobalVariables.shootType = "keycode";
		GlobalVariables.shootCode = KeyCode.Space;
		Frame();
		// The pointer has to be inside the entry for the shoot key to act on it.
		Enter(entry, Pointer());

		// Shooting first shows the headset warning. The Store scene loads only after about 3.1 s,
		// and by then the room is left.
		Press(KeyCode.Space);
		Assert.True(entry.headsetWarning.activeSelf);
		Host.Run(3, Step);
		Assert.Equal("", Scene());
		Host.Run(0.1f, Step);
		Assert.Equal("Store", Scene());
		Assert.False(PhotonNetwork.insideLobby);
		Assert.Null(PhotonNetwork.room);
	}

	[Fact]
	public void ParticleSettingToggles()
	{
		Particles_Settings setting = MenuEntry<Particles_Settings>("OFF (Shoot to Change)");
		GameObject[] particles = Enumerable.Range(1, 4).Select(i => new GameObject("Particles" + i)).ToArray();
		setting.particle1 = particles[0]; setting.particle2 = particles[1]; setting.particle3 = particles[2]; setting.particle4 = particles[3];
		Frame();
		Enter(setting, Pointer());

		// Mouse0 switches the particles on and Mouse1 switches them off, and the label's ON/OFF
		// text changes to match.
		Press(KeyCode.Mouse0);
		Assert.Equal("ON (Shoot to Change)", setting.GetComponent<TextMesh>().text);
		Assert.All(particles, p => Assert.True(p.activeSelf));
		Press(KeyCode.Mouse1);
		Assert.Equal("OFF (Shoot to Change)", setting.GetComponent<TextMesh>().text);
		Assert.All(particles, p => Assert.False(p.activeSelf));
	}

	[Fact]
	public void DanceFloorTileBobsAndChangesColour()
	{
		Material[] palette = Enumerable.Range(1, 4).Select(i => Scenes.Mat("Dance" + i, Color.white)).ToArray();
		// Each Dance_i mesh holds palette colour i, and the tile's light takes one of these
		// colours.
		foreach (int i in Enumerable.Range(1, 4)) Scenes.Mesh("Dance_" + i).sharedMaterials = new[] { palette[i - 1] };
		danceFloor tile = new GameObject("2").AddComponent<danceFloor>();
		Scenes.Mesh("Light", tile.gameObject, Scenes.Mat("Off", Color.white));
		// The tile starts at y 83.2. After 0.5 s it has risen to 83.6 and still has its Off
		// material. By 0.9 s the light shows a palette colour, and the tile then keeps bobbing
		// between 83.2 and 84.2.
		tile.transform.localPosition = new Vector3(0, 83.2f, 0);

		Host.Run(0.5f, Step);
		Assert.Equal(83.6f, tile.transform.localPosition.y, 3);
		Assert.Equal("Off", tile.GetComponentInChildren<MeshRenderer>().materials[0].name);
		Host.Run(0.4f, Step);
		Assert.Contains(tile.GetComponentInChildren<MeshRenderer>().sharedMaterials[0], palette);
		Host.Run(1, Step);
		Assert.InRange(tile.transform.localPosition.y, 83.2f, 84.2f);
	}

	[Fact]
	public void MapCounterCountsThePointer()
	{
		Map1 map = new GameObject("Map1").AddComponent<Map1>();
		map.map_count = Scenes.Text("MapCount").gameObject;
		GameObject pointer = Pointer();

		map.gameObject.SendMessage("OnTriggerStay", pointer.GetComponent<Collider>());
		Frame();

		// The count is written with a leading space.
		Assert.Equal(" 1", Text("MapCount"));
	}

	[Fact]
	public void SplatShowsThenHidesAfterThreeSeconds()
	{
		NetworkedPlayer player = Hub();
		NetworkedPlayer shooter = Scenes.Player(2, false);
		GameObject splat = GameObject.Find("Player").GetComponent<Client>().shot;

		// The splat stays visible until 2.9 s and is gone by 3.1 s.
		player.Shot_Player(player, shooter);
		Assert.True(splat.activeSelf);
		Host.Run(2.9f, Step);
		Assert.True(splat.activeSelf);
		Host.Run(0.2f, Step);
		Assert.False(splat.activeSelf);
	}

	[Fact]
	public void RemoteCopyFollowsThePlayer()
	{
		Hub();
		// Id 1 matches the local player, so within 2 s this copy takes the rig's position, its yaw
		// and the camera's height.
		NetworkedPlayer copy = Scenes.Player(1, false);
		Transform rig = GameObject.Find("Player").transform;
		rig.position = new Vector3(5, 0, 5);
		rig.rotation = Quaternion.Euler(0, 90, 0);
		rig.Find("Main Camera").localPosition = new Vector3(0, 1.7f, 0);

		Host.Run(2, Step);
		Assert.Equal(new Vector3(5, 0, 5), copy.transform.position);
		Assert.Equal(90, copy.transform.eulerAngles.y, 3);
		Assert.Equal(1.7f, copy.avatar.transform.localPosition.y, 2);
	}

	[Fact]
	public void FacePlayerLooksAtThePlayerOrAway()
	{
		// The "Player" object sits at the origin. The sign at z 5 turns to yaw 180 to face it,
		// while the object named "Shoot me" keeps yaw 0 and faces away.
		new GameObject("Player");
		FacePlayer sign = new GameObject("Sign").AddComponent<FacePlayer>();
		FacePlayer target = new GameObject("Shoot me").AddComponent<FacePlayer>();
		sign.transform.position = target.transform.position = new Vector3(0, 0, 5);
		Frame();
		Assert.Equal(180, sign.transform.eulerAngles.y, 3);
		Assert.Equal(0, target.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void HeadsetUiEasesToItsTarget()
	{
		HeadSetUI panel = new GameObject("Panel").AddComponent<HeadSetUI>();
		panel.ui = new GameObject("Anchor");
		panel.ui.transform.position = new Vector3(0, 0, 10);
		// From z 0 toward 10: one 0.05 s frame reaches 6, and a 0.1 s frame after it reaches 10.
		Host.Frame(0.05f);
		Assert.Equal(6, panel.transform.position.z, 3);
		Host.Frame(0.1f);
		Assert.Equal(10, panel.transform.position.z, 3);
	}

	[Fact]
	public void ObjectsSpinAtTwentyFiveDegreesASecond()
	{
		Object_Rotation head = new GameObject("Store_Head_2").AddComponent<Object_Rotation>();
		Object_Rotation gun = new GameObject("Gun").AddComponent<Object_Rotation>();
		// The head turns +25° about z in one second. The object named Gun turns −25° about y,
		// which reads as 335.
		Host.Run(1, Step);
		Assert.Equal(25, head.transform.eulerAngles.z, 2);
		Assert.Equal(335, gun.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void BackgroundShowsAndSpinsWhilePointedAt()
	{
		Show_Background background = Scenes.Trigger<Show_Background>("Background");
		background.gameObject.AddComponent<MeshRenderer>().enabled = false;
		background.gun = new GameObject("Gun");
		GameObject pointer = Pointer();
		Frame();
		// While pointed at, the background is shown and the gun spins 25° in one second. After
		// Exit it hides and the gun stays at 25°.
		Enter(background, pointer);
		Host.Run(1, Step);
		Assert.True(background.GetComponent<MeshRenderer>().enabled);
		Assert.Equal(25, background.gun.transform.eulerAngles.z, 2);
		Exit(background, pointer);
		Host.Run(1, Step);
		Assert.False(background.GetComponent<MeshRenderer>().enabled);
		Assert.Equal(25, background.gun.transform.eulerAngles.z, 2);
	}

	[Fact]
	public void HitBoxFollowsThePlayersCentre()
	{
		ChangeHitBox box = new GameObject("HitBox").AddComponent<ChangeHitBox>();
		box.gameObject.AddComponent<BoxCollider>();
		box.netplayer = new GameObject("NetworkedPlayer");
		box.netplayer.AddComponent<BoxCollider>().center = new Vector3(0, 1, 0);
		Frame();
		// The hit box takes the player collider's centre.
		Assert.Equal(new Vector3(0, 1, 0), box.GetComponent<BoxCollider>().center);
	}

	[Fact]
	public void EditorScriptGivesEveryPartAMeshCollider()
	{
		EditorScript editor = new GameObject("Editor").AddComponent<EditorScript>();
		editor.e = new GameObject("Map");
		new GameObject("Rock").transform.SetParent(editor.e.transform);
		Frame();
		// The target and its child each get a non-convex MeshCollider.
		Assert.All(new[] { "Map", "Rock" }, n => Assert.False(GameObject.Find(n).GetComponent<MeshCollider>().convex));
	}

	[Fact]
	public void MenusOpenAndCloseByTheirOwnNumbers()
	{
		Menus menus = new GameObject("Menus").AddComponent<Menus>();
		menus.Body_Menu = new GameObject("Body"); menus.Head_Menu = new GameObject("Head");
		menus.Gun_Menu = new GameObject("Gun"); menus.Paintball_Menu = new GameObject("Paintball");
		// Close_Menu(1) hides Body and Close_Menu(4) hides Paintball; Head and Gun stay active.
		menus.Close_Menu(1);
		menus.Close_Menu(4);
		Assert.Equal(new[] { false, true, false, true }, new[] { menus.Body_Menu, menus.Head_Menu, menus.Gun_Menu, menus.Paintball_Menu }.Select(m => m.activeSelf));
		// Select_Menu(2) and Select_Menu(3) leave Body and Gun active.
		menus.Select_Menu(2);
		menus.Select_Menu(3);
		Assert.True(menus.Body_Menu.activeSelf && menus.Gun_Menu.activeSelf);
	}

	[Fact]
	public void RollSpherePushesAlongTheAxes()
	{
		RollSphere sphere = new GameObject("Sphere").AddComponent<RollSphere>();
		sphere.gameObject.AddComponent<Rigidbody>();
		sphere.speed = 10;
		Host.SetAxis("Horizontal", 1);
		Host.SetAxis("Vertical", -0.5f);
		Frame();
		// The force is speed times the axes: (1·10, 0, −0.5·10) = (10, 0, −5).
		Assert.Equal(new Vector3(10, 0, -5), sphere.GetComponent<Rigidbody>().force);
	}
}
