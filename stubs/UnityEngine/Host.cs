// Stand-in for the Unity engine (not Unity's code): the host controls that play the part of Unity's
// player loop, for tests and the example. Not Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>
		/// One frame: Start for behaviours not yet started, then FixedUpdate, Update, coroutines,
		/// due Invoke calls and due Destroy calls; the keys pressed for the frame are then released.
		/// </summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<MonoBehaviour> fresh;
			while ((fresh = Live().Where(b => !b.started).ToList()).Count > 0)
			{
				foreach (MonoBehaviour behaviour in fresh.Where(b => !b.started))
				{
					behaviour.started = true;
					object routine = Call(behaviour, "Start");
					if (routine is IEnumerator) behaviour.StartCoroutine((IEnumerator)routine);
				}
			}
			List<MonoBehaviour> running = Live().ToList();
			foreach (MonoBehaviour behaviour in running) if (IsLive(behaviour)) Call(behaviour, "FixedUpdate");
			foreach (MonoBehaviour behaviour in running) if (IsLive(behaviour)) Call(behaviour, "Update");
			foreach (MonoBehaviour behaviour in running)
			{
				foreach (IEnumerator routine in behaviour.coroutines.ToList())
				{
					if (IsLive(behaviour) && !routine.MoveNext()) behaviour.coroutines.Remove(routine);
				}
			}
			foreach (Scene.Invocation call in Scene.invokes.Where(i => i.due <= Time.time).ToList())
			{
				if (call.target.destroyed) { Scene.invokes.Remove(call); continue; }
				Call(call.target, call.method);
				call.due += call.repeat;
			}
			foreach (KeyValuePair<Object, float> due in Scene.pendingDestroys.Where(d => d.Value <= Time.time).ToList())
			{
				Scene.pendingDestroys.Remove(due);
				Scene.DestroyNow(due.Key);
			}
			Input.pressed.Clear();
		}

		/// <summary>Runs frames of the given step until the seconds have passed.</summary>
		public static void Run(float seconds, float step = 0.02f)
		{
			for (int i = (int)Math.Round(seconds / step); i > 0; i--) Frame(step);
		}

		/// <summary>Presses a key, or a mouse button as Mouse0 to Mouse2, for the next frame.</summary>
		public static void Press(KeyCode key) { Input.pressed.Add(key); }

		public static void Press(string keyName) { Press((KeyCode)Enum.Parse(typeof(KeyCode), keyName, true)); }

		public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }

		/// <summary>
		/// Empties the scene, time, input, PlayerPrefs, the scene request and the network, and seeds
		/// Random so that runs repeat.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject g in Scene.objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			Scene.objects.Clear();
			Scene.pendingDestroys.Clear();
			Scene.invokes.Clear();
			Random.seed = 1;
			Time.time = 0;
			Time.deltaTime = 0;
			Input.pressed.Clear();
			Input.axes.Clear();
			PlayerPrefs.values.Clear();
			SceneManagement.SceneManager.active = "";
			PhotonNetwork.Clear();
		}

		static bool IsLive(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static IEnumerable<MonoBehaviour> Live()
		{
			return Scene.objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).Where(IsLive);
		}

		static object Call(MonoBehaviour behaviour, string name)
		{
			MethodInfo method = Scene.FindMethod(behaviour.GetType(), name);
			if (method == null || method.GetParameters().Length > 0) return null;
			try
			{
				return method.Invoke(behaviour, null);
			}
			catch (TargetInvocationException e)
			{
				// As in Unity, a script's exception is logged and the frame goes on.
				Debug.Log(e.InnerException);
				return null;
			}
		}
	}
}
