using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the engine's part: loads the scene the game asks for, reads one command a line from
/// standard input, runs frames and prints the texts that changed, the scenes asked for and the log.
/// Commands: a KeyCode name, "point NAME", "wait SECONDS", "quit".
/// </summary>
public static class Program
{
	const float FrameTime = 1f / 60f;

	public static void Main()
	{
		GameObject scene = Scenes.KeyBinding();
		GameObject pointed = null;
		Dictionary<TextMesh, string> shown = Texts();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 2);
			Console.WriteLine("> " + line.Trim());
			System.IO.TextWriter console = Console.Out;
			System.IO.StringWriter log = new System.IO.StringWriter();
			Console.SetOut(log);
			string before = SceneManager.GetActiveScene().name;
			if (words[0] == "wait")
			{
				Host.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture), FrameTime);
			}
			else if (words[0] == "point")
			{
				pointed = Scenes.Point(pointed, words[1]);
			}
			else if (words[0] != "")
			{
				Host.Press(words[0]);
				Host.Frame(FrameTime);
			}
			string now = SceneManager.GetActiveScene().name;
			if (now != before && now == "TestScene")
			{
				scene.SetActive(false);
				UnityEngine.Object.Destroy(scene);
				Scenes.Hub();
				Host.Frame(FrameTime);
			}
			Console.SetOut(console);
			// Repeated log lines are folded into one with a count.
			string[] logged = log.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0, repeats; i < logged.Length; i += repeats)
			{
				for (repeats = 1; i + repeats < logged.Length && logged[i + repeats] == logged[i]; repeats++) { }
				Console.WriteLine("  log: " + logged[i] + (repeats > 1 ? " (x" + repeats + ")" : ""));
			}
			if (now != before) Console.WriteLine("  scene asked for: " + now);
			Dictionary<TextMesh, string> texts = Texts();
			foreach (KeyValuePair<TextMesh, string> text in texts)
			{
				string old;
				if (!shown.TryGetValue(text.Key, out old) || old != text.Value) Console.WriteLine("  " + text.Key.name + ": " + (text.Value ?? "").Replace("\n", " / "));
			}
			shown = texts;
		}
	}

	static Dictionary<TextMesh, string> Texts()
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>()
			.Select(g => g.GetComponent<TextMesh>()).Where(t => t != null).ToDictionary(t => t, t => t.text);
	}
}
