using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh on the engine stand-in, through the example host's levels and commands.</summary>
public abstract class Play
{
	protected Play()
	{
		PlayerPrefs.DeleteAll();
		Input.Reset();
		Engine.Errors.Clear();
		Time.timeScale = 1;
		Settings.showHints = true;
		GlobalMessage.txt = "";
		EndGameTrigger.texts = "";
		Levels.Register();
	}

	protected static void Load(int level)
	{
		Engine.Load(level);
		Engine.Frame();
	}

	protected static void Do(string verb, string rest) => Assert.Null(Program.Command(verb, rest));

	protected static bool Shows(string text) => Program.Show().Contains(text);
}
