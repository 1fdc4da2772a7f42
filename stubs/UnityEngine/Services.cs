// Stand-in for the Unity engine (not Unity's code): PlayerPrefs in memory, scene requests, VR
// settings and the console log.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }

		/// <summary>0 for a missing key or one that holds a string.</summary>
		public static int GetInt(string key)
		{
			object value;
			return values.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		/// <summary>"" for a missing key or one that holds an int.</summary>
		public static string GetString(string key)
		{
			object value;
			return values.TryGetValue(key, out value) && value is string ? (string)value : "";
		}
	}

	public static class Debug
	{
		public static void Log(object message) { System.Console.WriteLine(message); }
		public static void LogWarning(object message) { System.Console.WriteLine("Warning: " + message); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	/// <summary>Scenes are not written: a load only records the request.</summary>
	public static class SceneManager
	{
		internal static string active = "";

		public static void LoadScene(string sceneName) { active = sceneName; }
		public static void UnloadSceneAsync(string sceneName) { }
		public static Scene GetActiveScene() { return new Scene { name = active }; }
	}
}

namespace UnityEngine.VR
{
	public static class VRSettings
	{
		public static bool enabled;
		public static string loadedDeviceName = "";

		public static void LoadDeviceByName(string deviceName) { loadedDeviceName = deviceName; }
		public static void LoadDeviceByName(string[] prioritizedDeviceNameList) { loadedDeviceName = prioritizedDeviceNameList[0]; }
	}
}

namespace UnityEngine.UI
{
	// The scripts import this namespace but use nothing from it.
}
