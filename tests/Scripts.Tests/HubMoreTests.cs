using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs C13 to C24 of the hub.</summary>
public class HubMoreTests : SceneTest
{
	[Fact]
	public void MapCounterCountsThePointer()
	{
		Map1 map = new GameObject("Map1").AddComponent<Map1>();
		map.map_count = Scenes.Text("MapCount").gameObject;
		GameObject pointer = Pointer();

		map.gameObject.SendMessage("OnTriggerStay", pointer.GetComponent<Collider>());
		Frame();

		Assert.Equal(" 1", Text("MapCount"));
	}

	[Fact]
	public void SplatShowsThenHidesAfterThreeSeconds()
	{
		NetworkedPlayer player = Scenes.Hub();
		NetworkedPlayer shooter = Scenes.Player(2, false);
		Frame();
		GameObject splat = GameObject.Find("Player").GetComponent<Client>().shot;

		player.Shot_Player(player, shooter);
		Assert.True(splat.activeSelf);
		Host.Run(2.9f, Step);
		Assert.True(splat.activeSelf);
		Host.Run(0.2f, Step);
		Assert.False(splat.activeSelf);
	}
}
