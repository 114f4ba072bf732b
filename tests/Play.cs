using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh on the engine stand-in, through the example host's levels and commands.</summary>
public abstract class Play : System.IDisposable
{
	protected Play()
	{
		PlayerPrefs.DeleteAll();
		Input.Reset();
		Engine.Errors.Clear();
		Time.timeScale = 1;
		Settings.showHints = true;
		Screen.fullScreen = false;
		QualitySettings.SetQualityLevel(3, true);
		GlobalMessage.txt = "";
		EndGameTrigger.texts = "";
		Levels.Register();
	}

	/// <summary>A script's exception, which the engine only reports, fails the test.</summary>
	public void Dispose() => Assert.Empty(Engine.Errors);

	protected static void Load(int level)
	{
		Engine.Load(level);
		Engine.Frame();
	}

	protected static void Do(string verb, string rest) => Assert.Null(Program.Command(verb, rest));

	protected static bool Shows(string text) => Program.Show().Contains(text);

	protected static bool Window(string title) => System.Linq.Enumerable.Any(GUI.Drawn, c => c.Kind == "window" && c.Text == title);
}
