using System.Linq;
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

	protected static bool Window(string title) => GUI.Drawn.Any(c => c.Kind == "window" && c.Text == title);

	protected static Car Player => Engine.Live<Car>().Single();

	protected static void Race(int traffic = 0, int length = 3, int deadline = 120, string mode = "StoryMode", int weather = 0, int aggression = 1)
	{
		PlayerPrefs.SetInt("TrafficLevel", traffic);
		PlayerPrefs.SetInt("TrackLength", length);
		PlayerPrefs.SetInt("TimeDeadline", deadline);
		PlayerPrefs.SetString("Mode", mode);
		PlayerPrefs.SetInt("Weather", weather);
		PlayerPrefs.SetInt("AIAgression", aggression);
		Load(3);
	}

	protected static void Place(Component thing, float x, float z) => thing.transform.position = new Vector3(x, thing.transform.position.y, z);

	/// <summary>A traffic car (kind 0) or military car (kind 1) in a lane, as TrackGen spawns them: negative lanes face backwards.</summary>
	protected static CarAINonRigid Traffic(int lane, float z, int danger, int kind = 0)
	{
		var ai = ((Transform)Object.Instantiate(Engine.Live<TrackGen>().Single().traffic[kind], Vector3.zero, Quaternion.Euler(0, lane < 0 ? 180 : 0, 0))).GetComponent<CarAINonRigid>();
		ai.otherLane = lane < 0;
		ai.lane = lane;
		ai.dangerLevel = danger;
		ai.CorrelateLaneToPosition();
		ai.transform.position = new Vector3(ai.anchorPoint, 1.308319f, z);
		return ai;
	}
}
