using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs C1 to C12 of the hub, on the hub scene the example builds.</summary>
public class HubTests : SceneTest
{
	[Fact]
	public void LocalPlayerStartsUnderTheCamera()
	{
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
		BattleRoyalVariables.playerState = "dropping";

		Press(KeyCode.Space);

		Assert.Empty(Named("PistolPaintBall"));
	}

	[Fact]
	public void ScoreboardCountsTheLocalPlayer()
	{
		Scenes.Hub();
		Host.Run(3.1f, Step);

		Assert.Equal("1 Players Online", Text("PlayersOnline"));
		Assert.StartsWith("      Kills: 0  Deaths: 0", Text("Scoreboard"));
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

		Host.Run(429, 1);
		Assert.Equal(3, BattleRoyalVariables.playersLeft);
		Host.Run(2, 1);
		Assert.Equal(1, BattleRoyalVariables.playersLeft);
		Assert.Equal("waiting", BattleRoyalVariables.state);
	}
}
