using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts from an empty engine and cleared static game state, and drives the scripts as
/// the engine would.
/// </summary>
public abstract class SceneTest
{
	protected const float Step = 0.02f;

	static readonly FieldInfo[] GameState = new[] { typeof(GlobalVariables), typeof(PlayerGlobalVariables), typeof(BattleRoyalVariables) }
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)).Where(f => !f.IsLiteral).ToArray();
	static readonly object[] Initial = GameState.Select(f => f.GetValue(null)).ToArray();

	protected SceneTest()
	{
		Host.Reset();
		for (int i = 0; i < GameState.Length; i++)
		{
			GameState[i].SetValue(null, Initial[i] is IList ? Activator.CreateInstance(Initial[i].GetType()) : Initial[i]);
		}
	}

	protected static void Frame() { Host.Frame(Step); }

	protected static void Press(KeyCode key)
	{
		Host.Press(key);
		Frame();
	}

	protected static void Enter(Component target, GameObject other) { target.gameObject.SendMessage("OnTriggerEnter", other.GetComponent<Collider>()); }

	protected static void Exit(Component target, GameObject other) { target.gameObject.SendMessage("OnTriggerExit", other.GetComponent<Collider>()); }

	protected static void Hit(Component target, GameObject bullet) { target.gameObject.SendMessage("OnCollisionEnter", new Collision(bullet.GetComponent<Collider>())); }

	/// <summary>A paintball as another object meets it: a named object with a collider.</summary>
	protected static GameObject Ball(string name = "PaintBall(Clone)")
	{
		GameObject ball = new GameObject(name);
		ball.AddComponent<SphereCollider>();
		return ball;
	}

	/// <summary>The pointer the player aims with, as a trigger collider.</summary>
	protected static GameObject Pointer() { return Scenes.Trigger<BoxCollider>("Pointer").gameObject; }

	protected static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }

	protected static GameObject[] Named(string name)
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Where(g => g.name == name).ToArray();
	}

	protected static string Scene() { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }
}
