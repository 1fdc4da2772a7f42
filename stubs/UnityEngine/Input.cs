// Stand-in for the Unity engine (not Unity's code): Input and KeyCode, fed by Host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Unity's names and numbers for the keys used here.</summary>
	public enum KeyCode
	{
		None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public static class Input
	{
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }

		public static bool GetKeyDown(string name)
		{
			KeyCode key;
			return Enum.TryParse(name, true, out key) && pressed.Contains(key);
		}

		public static bool GetMouseButtonDown(int button) { return pressed.Contains(KeyCode.Mouse0 + button); }

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}
	}
}
