// The example host: does the Unity player's part on the engine stand-in. It loads level 0, reads
// one command a line from standard input and prints the screen after each (shared/ENGINE.md).
// Saved preferences are kept in the file named by the first argument (game.prefs by default).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	static readonly string[] LevelNames = { "Intro", "Main menu", "Level select", "Race", "Garage", "Help", "Story" };

	public static void Main(string[] args)
	{
		string prefs = args.Length > 0 ? args[0] : "game.prefs";
		PlayerPrefs.Load(prefs);
		Levels.Register();
		Engine.Load(0);
		Engine.Frame();
		Console.WriteLine(Show());
		for (string line; (line = Console.ReadLine()) != null;)
		{
			string[] words = line.Trim().Split(' ', 2);
			string rest = words.Length > 1 ? words[1] : "";
			if (words[0] == "quit") break;
			string answer;
			try { answer = Command(words[0], rest); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { answer = Command("help", ""); }
			PlayerPrefs.Save(prefs);
			Console.WriteLine("> " + line + (answer == null ? "" : "\n" + answer));
			Console.WriteLine(Show());
		}
		PlayerPrefs.Save(prefs);
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	/// <summary>Carries out one command; returns a complaint, or null.</summary>
	public static string Command(string verb, string rest)
	{
		string[] words = rest.Split(' ');
		switch (verb)
		{
			case "click": if (!GUI.Click(rest)) return "nothing on screen reads \"" + rest + "\""; break;
			case "type": if (!GUI.Type(rest)) return "no text field on screen"; break;
			case "slide": if (!GUI.Slide(int.Parse(words[0]), Number(words[1]))) return "no slider " + words[0] + " on screen"; break;
			case "key": Input.Press(rest); break;
			case "mouse": Input.Press("mouse " + rest); break;
			case "hold": Input.Hold(rest); break;
			case "release": Input.Release(rest); break;
			case "axis": Input.SetAxis(words[0], Number(words[1])); break;
			case "wait": Engine.Run(Number(rest)); return null;
			default: return "commands: click TEXT, type TEXT, slide N VALUE, key NAME, hold NAME, release NAME, axis NAME VALUE, mouse N, wait SECONDS, quit";
		}
		Engine.Frame();
		Engine.Frame();
		return null;
	}

	/// <summary>The screen: the level, the camera, each window with its controls, the GUI texts and bars.</summary>
	public static string Show()
	{
		var lines = new System.Collections.Generic.List<string> { "== " + LevelNames[Application.loadedLevel] + " (level " + Application.loadedLevel + ") ==" };
		var camera = Engine.Live<Camera>().FirstOrDefault();
		if (camera) lines.Add("camera at " + camera.transform.position);
		string window = null;
		foreach (var control in GUI.Drawn)
		{
			string header = control.Kind == "window" ? control.Text : control.Window ?? "screen";
			if (control.Kind == "window" || header != window) lines.Add("[" + header + "]");
			window = header;
			if (control.Kind != "window") lines.Add("  " + control);
		}
		foreach (var text in Engine.Live<GUIText>().Where(t => t.enabled && t.text != ""))
			lines.Add(text.name + ": " + text.text.Replace("\n", " | "));
		foreach (var bar in Engine.Live<GUITexture>().Where(t => t.enabled))
			lines.Add(bar.name + " bar: " + bar.pixelInset.width.ToString("0") + " x " + bar.pixelInset.height.ToString("0"));
		return string.Join("\n", lines);
	}
}
