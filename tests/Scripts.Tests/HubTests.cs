/*
 * Drives the hub scene end to end: the Photon lobby and room, firing and fire rate, pointer-menu
 * purchases and colour choices, periodic stats and HUD redraws, the input mode, wall building with
 * energy, structure damage, and the battle-royale queue, drop, dash, elimination, win and storm.
 * Hub binds Q, E, Space and D before the scene is built. Royale adds the drop parts on top of it,
 * and Drop puts the match state at the start of a drop. HoverWall and Structure prepare the build
 * preview and damageable pieces. Results are read from static game state, PlayerPrefs, TextMesh
 * texts and object lookups by name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs C1 to C12 of the hub, on the hub scene the example builds.</summary>
public class HubTests : SceneTest
{
	/// <summary>The hub with its keys bound as ControllerSetup binds them, after its first frame.</summary>
	static NetworkedPlayer Hub()
	{
		PlayerGlobalVariables.structureCode = KeyCode.Q;
		PlayerGlobalVariables.buildCode = KeyCode.E;
		PlayerGlobalVariables.shootCode = KeyCode.Space;
		PlayerGlobalVariables.dashCode = KeyCode.D;
		NetworkedPlayer player = Scenes.Hub();
		// This first frame runs the scene's start-up code, which includes joining the room.
		Frame();
		return player;
	}

	/// <summary>
	/// Points the scene pointer at the named object, so that the next shoot press acts on it.
	/// </summary>
	static GameObject Point(string name) { return Scenes.Point(null, name); }

	[Fact]
	public void ClientJoinsTheLobbyAndTheRoomOnce()
	{
		Hub();
		Assert.True(PhotonNetwork.insideLobby);
		Assert.Equal("Cardboard_Networking", PhotonNetwork.room.Name);

		// After the room is left, one more frame must not join it again.
		PhotonNetwork.LeaveRoom(false);
		Frame();
		Assert.Null(PhotonNetwork.room);
	}

	[Fact]
	public void FireRateAndTheShotgunsThreePellets()
	{
		NetworkedPlayer player = Hub();
		// Two presses in a row make only one pistol ball. After 0.5 s the next press fires again.
		Press(KeyCode.Space);
		Press(KeyCode.Space);
		Assert.Single(Named("PistolPaintBall"));
		Host.Run(0.5f, Step);
		Press(KeyCode.Space);
		Assert.Equal(2, Named("PistolPaintBall").Length);

		player.Switch_Guns("Shotgun");
		// After 0.9 s, one shotgun press spawns three pellets and plays ShotgunShoot.
		Host.Run(0.9f, Step);
		Press(KeyCode.Space);
		Assert.Equal(3, Named("ShotgunPaintBall").Length);
		Assert.Equal("ShotgunShoot", player.Gun_Shotgun.GetComponent<Animator>().state);
	}

	[Fact]
	public void PointerMenuChoosesUnlocksAndOpensACrate()
	{
		NetworkedPlayer player = Hub();
		PlayerPrefs.SetInt("Coins", 1100);
		GameObject unlock = Point("ShotgunUnlock");
		// 1100 coins minus the 1000 unlock leaves 100. Shotgun is saved as 1, its choose entry is
		// shown and its lock is removed.
		Press(KeyCode.Space);
		Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("Shotgun"));
		Assert.True(GameObject.Find("ChooseShotgun").GetComponent<MeshRenderer>().enabled);
		Assert.Null(GameObject.Find("ShotgunLock"));
		// Leaves the unlock so that only the next target is hovered.
		Exit(GameObject.Find("Pointer").GetComponent<Class>(), unlock);

		Point("ChooseShotgun");
		// A hovered choice turns cyan.
		Assert.Equal(Color.cyan, GameObject.Find("ChooseShotgun").GetComponent<TextMesh>().color);
		Press(KeyCode.Space);
		Assert.Equal("shotgun", player.GetGun());
		Exit(GameObject.Find("Pointer").GetComponent<Class>(), GameObject.Find("ChooseShotgun"));

		Point("OpenLootCrate");
		// The crate costs the last 100 coins, loads open_crate and disconnects.
		Press(KeyCode.Space);
		Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
		Assert.Equal("open_crate", Scene());
		Assert.False(PhotonNetwork.connectedAndReady);
	}

	[Fact]
	public void AnUnlockIsNotBoughtTwice()
	{
		Hub();
		PlayerPrefs.SetInt("Coins", 2100);
		Point("ShotgunUnlock");
		Press(KeyCode.Space);
		// The second press on an owned unlock costs nothing: 2100 goes to 1100, not 100.
		Press(KeyCode.Space);
		Assert.Equal(1100, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void ALockedClassCannotBeChosen()
	{
		NetworkedPlayer player = Hub();
		Point("ChooseAssault");
		// Assault is not unlocked, so the gun stays the pistol.
		Press(KeyCode.Space);
		Assert.Equal("pistol", player.GetGun());
	}

	[Fact]
	public void PurchasesNeedTheCoins()
	{
		Hub();
		PlayerPrefs.SetInt("Coins", 999);
		Point("SniperUnlock");
		// 999 is one short of the 1000 unlock price, so the coins and the lock stay.
		Press(KeyCode.Space);
		Assert.Equal(999, PlayerPrefs.GetInt("Coins"));
		Assert.NotNull(GameObject.Find("SniperLock"));
		Exit(GameObject.Find("Pointer").GetComponent<Class>(), GameObject.Find("SniperUnlock"));

		PlayerPrefs.SetInt("Coins", 99);
		Point("OpenLootCrate");
		// 99 is short of the crate's 100, so no scene loads.
		Press(KeyCode.Space);
		Assert.Equal(99, PlayerPrefs.GetInt("Coins"));
		Assert.Equal("", Scene());
		Exit(GameObject.Find("Pointer").GetComponent<Class>(), GameObject.Find("OpenLootCrate"));

		Point("PurchaseCoinsText");
		Press(KeyCode.Space);
		Assert.Equal("IAP Demo", Scene());
		Assert.False(PhotonNetwork.connectedAndReady);
	}

	[Fact]
	public void OwnedColoursDressTheGunHeadBodyAndBuild()
	{
		NetworkedPlayer player = Hub();
		// Each slot's saved string lists only one owned colour.
		PlayerPrefs.SetString("gun", "-Red");
		PlayerPrefs.SetString("head", "-Blue");
		PlayerPrefs.SetString("body", "-Green");
		PlayerPrefs.SetString("build", "-Purple");
		foreach (string slot in new[] { "Gun_", "Head_", "Body_", "Build_" })
		{
			GameObject palette = new GameObject(slot + "Palette");
			palette.AddComponent<ColorPallete>();
			foreach (string colour in new[] { "Red", "Blue", "Green", "Purple", "Black" })
			{
				GameObject swatch = Scenes.Mesh("Lock_" + colour, palette).gameObject;
				swatch.tag = "Clickable";
				swatch.AddComponent<BoxCollider>();
			}
		}
		Frame();
		GameObject pointer = GameObject.Find("Pointer");

		foreach (Transform palette in new[] { "Gun_Palette", "Head_Palette", "Body_Palette", "Build_Palette" }.Select(n => GameObject.Find(n).transform))
		{
			// Every swatch is clicked in the same order, ending with Purple, yet each slot keeps
			// its owned colour. So clicks on colours that are not owned change nothing.
			foreach (string colour in new[] { "Black", "Red", "Blue", "Green", "Purple" })
			{
				GameObject swatch = palette.Find("Lock_" + colour).gameObject;
				Enter(pointer.GetComponent<Class>(), swatch);
				Press(KeyCode.Space);
				Exit(pointer.GetComponent<Class>(), swatch);
			}
		}

		Assert.Equal("Red", PlayerGlobalVariables.gunColor);
		Assert.Equal("Red", player.Pistol_Mesh.GetComponent<MeshRenderer>().materials[1].name);
		Assert.Equal("Blue", player.headMask.GetComponent<MeshRenderer>().material.name);
		// The body takes its colour from the Green_Mat object's second material, copied into the
		// body's third.
		Color green = GameObject.Find("Green_Mat").GetComponent<MeshRenderer>().materials[1].color;
		Assert.Equal(green, player.Body.GetComponent<MeshRenderer>().materials[2].color);
		Assert.Equal("Purple", PlayerGlobalVariables.BuildColor.name);
	}

	[Fact]
	public void UnlockedClassesShowAtStart()
	{
		PlayerPrefs.SetInt("Sniper", 1);
		// Only 1 counts as unlocked: Sniper shows as unlocked, while Assault with 2 stays locked.
		PlayerPrefs.SetInt("Assault", 2);
		Hub();

		Assert.False(GameObject.Find("RedSniperBack").GetComponent<MeshRenderer>().enabled);
		Assert.True(GameObject.Find("GreenSniperBack").GetComponent<MeshRenderer>().enabled);
		Assert.True(GameObject.Find("ChooseSniper").GetComponent<MeshRenderer>().enabled);
		Assert.Null(GameObject.Find("SniperLock"));
		Assert.Null(GameObject.Find("SniperUnlock"));
		Assert.NotNull(GameObject.Find("AssaultLock"));
		Assert.False(GameObject.Find("ChooseAssault").GetComponent<MeshRenderer>().enabled);
	}

	[Fact]
	public void LevelAndStatsAreDrawnAndSavedEverySevenSeconds()
	{
		Hub();
		// Stats are drawn on a seven-second timer: nothing at 6.9 s, drawn by 7.1 s.
		Host.Run(6.9f, Step);
		Assert.Equal("", Text("EXP"));
		Host.Run(0.2f, Step);

		Assert.Equal("Level: 1", Text("Stats_Level"));
		Assert.Equal("Kills: 1       Deaths: 1       1 K/D", Text("Stats"));
		Assert.Equal("||", Text("EXP"));
		Assert.Equal(1, PlayerPrefs.GetInt("EXP"));

		// With exp set to 100, the next save raises the saved level to 2 and saves EXP 57.
		PlayerGlobalVariables.exp = 100;
		Host.Run(7, Step);
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
		Assert.Equal(57, PlayerPrefs.GetInt("EXP"));
		Assert.Equal("||", Text("EXP"));
	}

	[Fact]
	public void HealthHudRedrawsEverySecond()
	{
		Hub();
		// The HP text is redrawn once a second, with 32 bars at start and 10 once health is 9.
		Host.Run(1, Step);
		Assert.Equal(new string('|', 32), Text("HP"));

		PlayerGlobalVariables.health = 9;
		Host.Run(1.1f, Step);
		Assert.Equal(new string('|', 10), Text("HP"));
	}

	[Fact]
	public void ModeFollowsTheLastKeyOfTheFrame()
	{
		Hub();
		// A single key per frame sets the mode directly. When E and D are pressed in the same
		// frame, the later key, D, wins.
		Press(KeyCode.E);
		Assert.Equal("build", PlayerGlobalVariables.mode);
		Press(KeyCode.Space);
		Assert.Equal("shoot", PlayerGlobalVariables.mode);
		Host.Press(KeyCode.E);
		Host.Press(KeyCode.D);
		Frame();
		Assert.Equal("dash", PlayerGlobalVariables.mode);
	}
	[Fact]
	public void LocalPlayerStartsUnderTheCamera()
	{
		// Built without Hub's key binding, to check the defaults: 100 coins, level 1, and a grey
		// gun and build colour.
		NetworkedPlayer player = Scenes.Hub();
		Frame();

		Transform camera = GameObject.Find("Player").transform.Find("Main Camera");
		Assert.Equal("NetworkedPlayer", player.name);
		Assert.Same(camera, player.transform.parent);
		Assert.Same(player, GlobalVariables.NetPlayer);
		Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(1, PlayerGlobalVariables.level);
		Assert.Equal("Grey", player.Pistol_Mesh.GetComponent<MeshRenderer>().materials[1].name);
		Assert.Equal("Grey", PlayerGlobalVariables.BuildColor.name);
	}

	[Fact]
	public void ShotReachesTheRemoteCopy()
	{
		Scenes.Hub();
		Scenes.Player(1, false);
		PlayerGlobalVariables.mode = "shoot";
		PlayerGlobalVariables.shootCode = KeyCode.Space;
		Frame();

		// The local player and its copy each spawn a ball, moving at 165 along their own forward
		// direction.
		Press(KeyCode.Space);

		GameObject[] balls = Named("PistolPaintBall");
		Assert.Equal(2, balls.Length);
		foreach (GameObject ball in balls) Assert.Equal(ball.transform.forward * 165, ball.GetComponent<Rigidbody>().velocity);
	}

	[Fact]
	public void NoShotWhileDropping()
	{
		Scenes.Hub();
		PlayerGlobalVariables.mode = "shoot";
		PlayerGlobalVariables.shootCode = KeyCode.Space;
		Frame();
		// Set after the first frame so that start-up code cannot reset it.
		BattleRoyalVariables.playerState = "dropping";

		Press(KeyCode.Space);

		Assert.Empty(Named("PistolPaintBall"));
	}

	[Fact]
	public void ScoreboardListsEveryPlayer()
	{
		Hub();
		// The remote player's 3 kills appear on its own scoreboard line after about three seconds.
		// Each line ends in a newline, which leaves an empty last entry.
		Scenes.Player(2, false).UpdateKills(3);
		Host.Run(3.1f, Step);

		Assert.Equal("2 Players Online", Text("PlayersOnline"));
		Assert.Equal(new[] { "      Kills: 0  Deaths: 0", "      Kills: 3  Deaths: 0", "" }, Text("Scoreboard").Split('\n'));
	}

	[Fact]
	public void MatchTimesOutAfter430Seconds()
	{
		Scenes.Hub();
		Frame();
		BattleRoyalVariables.playTimer = PhotonNetwork.ServerTimestamp;
		BattleRoyalVariables.state = "playing";
		BattleRoyalVariables.playersLeft = 3;
		PlayerGlobalVariables.playerMap = "battleRoyale";

		// In one-second steps: at 429 s the match is still running. By 431 s it has ended with one
		// player left and the state back to waiting.
		Host.Run(429, 1);
		Assert.Equal(3, BattleRoyalVariables.playersLeft);
		Host.Run(2, 1);
		Assert.Equal(1, BattleRoyalVariables.playersLeft);
		Assert.Equal("waiting", BattleRoyalVariables.state);
	}

	/// <summary>
	/// Sends OnTriggerStay to the target as if the other object's collider stayed inside it.
	/// </summary>
	static void Stay(GameObject target, GameObject other) { target.SendMessage("OnTriggerStay", other.GetComponent<Collider>()); }

	/// <summary>The wall slot hovered by the build detector, with corners tl and tr touching.</summary>
	static GameObject HoverWall(NetworkedPlayer player, params string[] corners)
	{
		// E enters build mode. The Wall slot is placed at (0,0,6) with yaw 90 and then hovered, so
		// that the ActualWall preview moves onto it.
		Press(KeyCode.E);
		GameObject slot = GameObject.Find("Wall");
		slot.transform.position = new Vector3(0, 0, 6);
		slot.transform.rotation = Quaternion.Euler(0, 90, 0);
		Stay(player.buildDetector, slot);
		GameObject wall = GameObject.Find("ActualWall");
		// Each named corner is kept in contact with the Floor.
		foreach (string corner in corners) Stay(wall.transform.Find(corner).gameObject, GameObject.Find("Floor"));
		Frame();
		return wall;
	}

	[Fact]
	public void BuildKeyPlacesAColouredWallOnTheHoveredSlot()
	{
		NetworkedPlayer player = Hub();
		Scenes.Player(1, false);
		GameObject wall = HoverWall(player, "tl", "tr");
		// With two corners touching, the preview glows green.
		Assert.Equal(new Vector3(0, 0, 6), wall.transform.position);
		Assert.Equal(new Color(0.1520687f, 0.3382353f, 0.1367864f), wall.GetComponentInChildren<MeshRenderer>().material.GetColor("_EmissionColor"));

		Press(KeyCode.E);

		GameObject[] built = Named("UseableWall(Clone)");
		// Two walls are built, one for the local player and one for the copy, each grey and solid.
		// One build leaves 18 of 20 energy, and the preview goes back to the origin.
		Assert.Equal(2, built.Length);
		foreach (GameObject piece in built)
		{
			Assert.Equal(new Vector3(0, 0, 6), piece.transform.position);
			Assert.Equal(90, piece.transform.eulerAngles.y, 3);
			Assert.Equal("Grey", piece.GetComponent<MeshRenderer>().material.name);
			Assert.True(piece.GetComponent<BoxCollider>().enabled);
		}
		Assert.Equal(new string('|', 18), Text("Energy"));
		Assert.Equal(Vector3.zero, wall.transform.position);
	}

	[Fact]
	public void BuildingNeedsTwoCornersAndLowGroundAndEnergyComesBack()
	{
		NetworkedPlayer player = Hub();
		GameObject wall = HoverWall(player, "tl");
		// With one corner touching the glow is red, and no wall is built.
		Assert.Equal(new Color(0.3382353f, 0.1367864f, 0.1367864f), wall.GetComponentInChildren<MeshRenderer>().material.GetColor("_EmissionColor"));
		Press(KeyCode.E);
		Assert.Empty(Named("UseableWall(Clone)"));

		Stay(wall.transform.Find("br").gameObject, GameObject.Find("Floor"));
		Frame();
		// A rig at y 121 is too high to build and one at 119 is low enough, so the limit lies
		// between them.
		GameObject.Find("Player").transform.position = new Vector3(0, 121, 0);
		Press(KeyCode.E);
		Assert.Empty(Named("UseableWall(Clone)"));

		GameObject.Find("Player").transform.position = new Vector3(0, 119, 0);
		Press(KeyCode.E);
		Assert.Single(Named("UseableWall(Clone)"));
		// Energy returns one bar about every three seconds: 18, then 19, then 20.
		Host.Run(3.1f, Step);
		Assert.Equal(new string('|', 19), Text("Energy"));
		Host.Run(3.1f, Step);
		Assert.Equal(new string('|', 20), Text("Energy"));
	}

	[Fact]
	public void LeavingBuildModeClearsThePreviewEachTime()
	{
		NetworkedPlayer player = Hub();
		GameObject wall = HoverWall(player, "tl", "tr");
		Assert.Equal(new Vector3(0, 0, 6), wall.transform.position);

		// Switching to shoot mode sends the preview back to the origin.
		Press(KeyCode.Space);
		Assert.Equal(Vector3.zero, wall.transform.position);
	}

	/// <summary>
	/// Builds a named mesh with BuildDamage, a collider and an explosion with sound, ready for
	/// paintball hits.
	/// </summary>
	static BuildDamage Structure(string name)
	{
		BuildDamage structure = Scenes.Mesh(name).gameObject.AddComponent<BuildDamage>();
		structure.gameObject.AddComponent<BoxCollider>();
		structure.explosion = new GameObject("Boom").AddComponent<ParticleSystem>();
		structure.expSound = structure.explosion.gameObject.AddComponent<AudioSource>();
		return structure;
	}

	[Fact]
	public void TwoSniperHitsDestroyAStructure()
	{
		BuildDamage structure = Structure("Piece");
		Frame();
		// One sniper hit leaves the piece standing. The second hides it, turns off its collider,
		// plays the explosion once and removes it within 1.1 s.
		Hit(structure, Ball("SniperPaintBall"));
		Frame();
		Assert.True(structure.GetComponent<MeshRenderer>().enabled);

		Hit(structure, Ball("SniperPaintBall"));
		Frame();
		Assert.False(structure.GetComponent<MeshRenderer>().enabled);
		Assert.False(structure.GetComponent<BoxCollider>().enabled);
		Assert.Equal(1, structure.explosion.playCount);
		Host.Run(1.1f, Step);
		Assert.Empty(Named("Piece"));
	}

	[Fact]
	public void StructureDamageDependsOnThePaintball()
	{
		BuildDamage structure = Structure("Piece");
		Frame();
		// These four hits together leave the piece standing; one more Assault hit destroys it.
		foreach (string ball in new[] { "PistolPaintBall", "ShotgunPaintBall", "AssaultPaintBall", "PaintBall(Clone)" }) Hit(structure, Ball(ball));
		Host.Run(1.1f, Step);
		Assert.True(structure.GetComponent<MeshRenderer>().enabled);

		Hit(structure, Ball("AssaultPaintBall"));
		Host.Run(1.1f, Step);
		Assert.Empty(Named("Piece"));
	}

	/// <summary>The hub with the drop parts: JoinBattle on the camera, a floor under the drop point, a gun to drop.</summary>
	static NetworkedPlayer Royale()
	{
		NetworkedPlayer player = Hub();
		GameObject camera = GameObject.Find("Main Camera");
		// The camera points straight down.
		camera.transform.localRotation = Quaternion.Euler(90, 0, 0);
		JoinBattle join = camera.AddComponent<JoinBattle>();
		join.player = GameObject.Find("Player");
		join.battleRoyalTeleport = new GameObject("DropMarker");
		join.dashCollider = Scenes.Trigger<dashCollider>("DashCollider").gameObject;
		GameObject floor = new GameObject("Arena");
		floor.tag = "Floor";
		// The arena floor sits under the drop point, and its trigger checks look for the Floor
		// tag.
		floor.transform.position = new Vector3(-5.7f, 100, 1371.7f);
		floor.AddComponent<BoxCollider>().size = new Vector3(50, 1, 50);
		// This is the template for the pistol copy dropped when a player is eliminated.
		new GameObject("PistolDrop").tag = "DroppedGuns";
		// The collider lets the arena trigger receive this player.
		player.gameObject.AddComponent<CapsuleCollider>();
		Frame();
		return player;
	}

	static void Drop()
	{
		// Two players queued and the timer set to the current server time, so the drop starts from
		// this frame.
		BattleRoyalVariables.state = "waiting";
		BattleRoyalVariables.playersInQueue = 2;
		BattleRoyalVariables.inQueue = true;
		BattleRoyalVariables.timer = PhotonNetwork.ServerTimestamp;
		Frame();
	}

	[Fact]
	public void QueueCountdownDropAndDash()
	{
		NetworkedPlayer player = Royale();
		NetworkedPlayer other = Scenes.Player(2, false);
		other.gameObject.AddComponent<CapsuleCollider>();
		// With one player queued the status text says there are not enough players.
		other.AddPlayerToQueue();
		Frame();
		Assert.Equal("Players in Queue: 1\nNot enough players to start!", Text("BattleRoyaleStatus"));

		// Entering the JoinQueue trigger and shooting queues the local player, which starts an
		// 11-second countdown.
		GameObject.Find("Player").SendMessage("OnTriggerEnter", GameObject.Find("JoinQueue").GetComponent<Collider>());
		Press(KeyCode.Space);
		Frame();
		Assert.True(BattleRoyalVariables.inQueue);
		Assert.Equal("Players in Queue: 2\nStarting in: 00 Minutes and 11 Seconds.", Text("BattleRoyaleStatus"));

		Host.Run(11.9f, Step);
		// The state is still waiting just after the countdown ends. The loop waits for the drop,
		// capped at 20 s of game time.
		Assert.Equal("waiting", BattleRoyalVariables.state);
		while (BattleRoyalVariables.playerState != "dropping" && Time.time < 20) Frame();
		// Both players land inside the arena's trigger.
		foreach (NetworkedPlayer p in new[] { player, other }) GameObject.Find("BattleRoyaleController").SendMessage("OnTriggerEnter", p.GetComponent<Collider>());
		// Once both players are in, the match is playing. The rig is placed 53.3 above the arena
		// floor, with its avatar hidden while dropping.
		Frame();
		Assert.Equal("playing", BattleRoyalVariables.state);
		Assert.Equal(new Vector3(-5.7f, 153.3f, 1371.7f), GameObject.Find("Player").transform.position);
		Assert.Equal("15 seconds to drop before elimination!", Text("UIResult"));
		Assert.False(player.avatar.activeSelf);

		// Dashing lands the player within about 2 s. The avatar shows again, the player-count
		// texts give 2, and the field timer reads 01:57.
		Press(KeyCode.D);
		Host.Run(2.1f, Step);
		Assert.Equal("battleRoyale", BattleRoyalVariables.playerState);
		Assert.InRange(GameObject.Find("Player").transform.position.y, 102.7f, 104f);
		Assert.True(player.avatar.activeSelf);
		Assert.Equal("2 Players Left!", Text("BattleRoyaleStatus"));
		Assert.Equal("Player(s) Left: 2", Text("PlayerCount"));
		Assert.Equal("Force Field: 01:57", Text("PlayerMap"));
	}

	[Fact]
	public void NoDashForFifteenSecondsEliminatesAndTheSpectatorReturns()
	{
		NetworkedPlayer player = Royale();
		NetworkedPlayer other = Scenes.Player(2, false);
		Vector3 lobby = GameObject.Find("Player").transform.position;
		Drop();
		BattleRoyalVariables.playersLeft = 4;
		// At 14.9 s the countdown reads 0 and the remote avatar is hidden during the drop.
		Host.Run(14.9f, Step);
		Assert.Equal("0 seconds to drop before elimination!", Text("UIResult"));
		Assert.Equal("dropping", BattleRoyalVariables.playerState);
		Assert.False(other.avatar.activeSelf);

		// Past 15 s without a dash the player is eliminated. The copy shows, the local avatar
		// hides, the bar empties, one pistol copy drops, and the place is taken from playersLeft:
		// 4.
		Host.Run(0.2f, Step);
		Assert.Equal("BattleRoyaleSpectate", PlayerGlobalVariables.playerMap);
		Assert.True(other.avatar.activeSelf);
		Assert.False(player.avatar.activeSelf);
		Assert.Equal("", player.healthbar.GetComponent<TextMesh>().text);
		Assert.Single(Named("PistolDrop(Clone)"));
		Assert.Equal("You placed 4!", Text("UIResult"));

		// About five seconds later the player is back at the lobby position with the full 20-bar
		// health.
		Host.Run(5.1f, Step);
		Assert.Equal("Lobby", PlayerGlobalVariables.playerMap);
		Assert.Equal(lobby, GameObject.Find("Player").transform.position);
		Assert.True(player.avatar.activeSelf);
		Assert.Equal(20, player.healthbar.GetComponent<TextMesh>().text.Length);
	}

	[Fact]
	public void TheWinnerIsPaidOnce()
	{
		Royale();
		Drop();
		// As the last player left, dashing wins at once.
		BattleRoyalVariables.playersLeft = 1;
		Press(KeyCode.D);
		Host.Run(2, Step);
		Assert.Equal("You Won Battle Royale!\n+100 Coins", Text("UIResult"));

		// 20 more seconds add the 100 coins only once, taking 100 to 200, and return the player to
		// the Lobby.
		Host.Run(20, Step);
		Assert.Equal(200, PlayerPrefs.GetInt("Coins"));
		Assert.Equal("Lobby", PlayerGlobalVariables.playerMap);
	}

	[Fact]
	public void StormShrinksAfterTwoMinutes()
	{
		Royale();
		Drop();
		BattleRoyalVariables.playersLeft = 3;
		Press(KeyCode.D);
		// In half-second steps: at 119 s the storm is still 27 wide. By 130 s it shows the
		// warning, has shrunk to about 26 in x and is 20 in z.
		Host.Run(119, 0.5f);
		Assert.Equal(27, GameObject.Find("Storm").transform.localScale.x);

		Host.Run(11, 0.5f);
		Assert.Equal("Force Field is coming!", Text("PlayerMap"));
		Assert.Equal(26, GameObject.Find("Storm").transform.localScale.x, 1);
		Assert.Equal(20, GameObject.Find("Storm").transform.localScale.z);

		// The last one left wins, leaves the arena, and the next match's storm starts full size.
		BattleRoyalVariables.playersLeft = 1;
		Host.Run(15, 0.5f);
		Assert.Equal("Lobby", PlayerGlobalVariables.playerMap);
		// Resetting playersLeft to 0 for one frame clears the finished match before the next drop.
		BattleRoyalVariables.playersLeft = 0;
		Frame();
		Drop();
		BattleRoyalVariables.playersLeft = 3;
		Press(KeyCode.D);
		// At 125 s into the new match the storm is 26.4–26.6 wide, close to the first match's size
		// at 130 s.
		Host.Run(125, 0.5f);
		Assert.InRange(GameObject.Find("Storm").transform.localScale.x, 26.4f, 26.6f);
	}
}
