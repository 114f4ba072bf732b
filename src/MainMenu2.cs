/*
 * Draws the main menu with Unity's immediate-mode GUI and stores race settings in PlayerPrefs
 * before loading the race scene. OnGUI draws the main window each frame. While otherWindowOpened
 * is set, it also draws the story, custom or survival window picked by other, plus the mission
 * details window once a story mission is chosen. The sub-windows share current, aggression and
 * currentDensity. Race and Accept buttons write those choices under keys such as Weather,
 * AIAgression, TrafficLevel, TrackLength, TimeDeadline and Mode, then call LoadLevel(3).
 */
using System;
using UnityEngine;

[Serializable]
public class MainMenu2 : UnityEngine.MonoBehaviour
{
	public UnityEngine.GUISkin skinned;
	/// <summary>
	/// Start replaces these rects with ones centered on the current screen.
	/// </summary>
	private UnityEngine.Rect newWindow = new UnityEngine.Rect(0, 0, 200, 400);
	private UnityEngine.Rect storyWindow = new UnityEngine.Rect(0, 0, 200, 400);
	private UnityEngine.Rect customWindow = new UnityEngine.Rect(0, 0, 200, 400);
	private UnityEngine.Rect survivalWindow = new UnityEngine.Rect(0, 0, 200, 400);
	private UnityEngine.Rect missionDetailsWindow = new UnityEngine.Rect(0, 0, 200, 400);
	public bool otherWindowOpened;
	public otherWindows other;
	private string[] weatherNames;
	public string[] aggressionNames;
	public string[] trafficDensityNames;
	private int current;
	private int aggression = 1;
	private string lengthText = "Type Track Length";
	private int length = 10;
	private int currentDensity;
	public mission[] missions;
	public bool openMissionWindow;
	public int currentMission;
	/// <summary>
	/// Highest mission index the player may start; Start overwrites it with UnlockedToLevel.
	/// </summary>
	public int unlockedTo = 1;
	private UnityEngine.Vector2 scrollPos;
	public UnityEngine.Texture2D locked;
	public UnityEngine.Texture2D unlocked;
	public virtual void Start()
	{
		UnityEngine.Time.timeScale = 1;
		// PlayerPrefs returns 0 when the key is missing, which leaves only the first mission open.
		unlockedTo = UnityEngine.PlayerPrefs.GetInt("UnlockedToLevel");
		// The offsets center each window: on a 1920 by 1080 screen the main window starts at 810,
		// 440.
		newWindow = new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 150, UnityEngine.Screen.height / 2 - 100, 300, 280);
		storyWindow = new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 150, UnityEngine.Screen.height / 2 - 100, 300, 350);
		customWindow = new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 150, UnityEngine.Screen.height / 2 - 200, 300, 500);
		survivalWindow = new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 150, UnityEngine.Screen.height / 2 - 100, 300, 350);
		missionDetailsWindow = new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 250, UnityEngine.Screen.height / 2 - 250, 500, 500);
		// Seven names, matching the 0 to 6 range that the weather buttons cycle through.
		weatherNames = new string[] { "Sunny", "Cloudy", "Rainy", "Heavy Rain", "Night", "Snowy", "Sunset" };
	}
	public virtual void OnGUI()
	{
		UnityEngine.GUI.skin = skinned;
		// Window ids 0 to 4 keep each window distinct for GUI.Window.
		UnityEngine.GUI.Window(0, newWindow, windowId => PauseWindow(), string.Empty);
		if (otherWindowOpened)
		{
			if (other == otherWindows.storyMode)
			{
				UnityEngine.GUI.Window(1, storyWindow, windowId => StoryMode(), "Story");
			}
			if (other == otherWindows.customRace)
			{
				UnityEngine.GUI.Window(2, customWindow, windowId => CustomRace(), "Custom");
			}
			if (other == otherWindows.survival)
			{
				UnityEngine.GUI.Window(3, survivalWindow, windowId => SurvivalMode(), "Survival");
			}
			// The mission window is drawn inside this branch, so closing the story window also
			// hides it.
			if (openMissionWindow)
			{
				UnityEngine.GUI.Window(4, missionDetailsWindow, windowId => MissionWindow(), missions[currentMission].missionName);
			}
		}
	}
	public virtual void PauseWindow()
	{
		UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(20, 60, 250, 260));
		if (UnityEngine.GUILayout.Button("Story Game"))
		{
			other = otherWindows.storyMode;
			// Each mode button toggles otherWindowOpened, so pressing it again closes the
			// sub-window.
			otherWindowOpened = !otherWindowOpened;
		}
		if (UnityEngine.GUILayout.Button("Custom Game"))
		{
			// Custom games need an UnlockedToLevel of at least 9 and survival at least 4; below
			// that only a GlobalMessage is shown.
			if (UnityEngine.PlayerPrefs.GetInt("UnlockedToLevel") < 9)
			{
				GlobalMessage.txt = "You can only play custom games after you've unlocked all the story mode missions";
			}
			else
			{
				other = otherWindows.customRace;
				otherWindowOpened = !otherWindowOpened;
			}
		}
		if (UnityEngine.GUILayout.Button("Survival Game"))
		{
			if (UnityEngine.PlayerPrefs.GetInt("UnlockedToLevel") < 4)
			{
				GlobalMessage.txt = "You haven't unlocked this mode yet! Try beating to at least <color=white>'Trigger Happy'</color> in story mode to play in this mode!";
			}
			else
			{
				other = otherWindows.survival;
				otherWindowOpened = !otherWindowOpened;
			}
		}
		if (UnityEngine.GUILayout.Button("Garage"))
		{
			UnityEngine.Application.LoadLevel(4);
		}
		if (UnityEngine.GUILayout.Button("< Back"))
		{
			UnityEngine.Application.LoadLevel(1);
			UnityEngine.PlayerPrefs.SetInt("CashPrize", 0);
		}
		UnityEngine.GUILayout.EndArea();
	}
	public virtual void StoryMode()
	{
		UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(20, 60, 250, 260));
		scrollPos = UnityEngine.GUILayout.BeginScrollView(scrollPos, UnityEngine.GUILayout.Width(250), UnityEngine.GUILayout.Height(200));
		int count = 0;
		foreach (mission m in missions)
		{
			UnityEngine.GUILayout.BeginHorizontal();
			// Missions 0 through unlockedTo are playable, so an unlockedTo of 1 opens the first
			// two. Later ones are drawn in red with a button whose click is ignored.
			if (count <= unlockedTo)
			{
				UnityEngine.GUILayout.Label(unlocked);
				if (UnityEngine.GUILayout.Button("<color=lime>" + m.missionName + "</color>"))
				{
					currentMission = count;
					openMissionWindow = true;
					// GlobalMoney.currentLevel records which mission was picked.
					GlobalMoney.currentLevel = count;
				}
			}
			else
			{
				UnityEngine.GUILayout.Label(locked);
				UnityEngine.GUILayout.Button("<color=red>" + m.missionName + "</color>");
			}
			UnityEngine.GUILayout.EndHorizontal();
			count++;
		}
		UnityEngine.GUILayout.EndScrollView();
		if (UnityEngine.GUILayout.Button("< Back"))
		{
			otherWindowOpened = !otherWindowOpened;
			UnityEngine.PlayerPrefs.SetInt("CashPrize", 0);
		}
		UnityEngine.GUILayout.EndArea();
		// Mode is written every time this window is drawn, not only when a mission is accepted.
		UnityEngine.PlayerPrefs.SetString("Mode", "StoryMode");
	}
	public virtual void CustomRace()
	{
		UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(20, 60, 250, 460));
		if (UnityEngine.GUILayout.Button("Race!"))
		{
			// An invalid length only skips loading the scene; the settings below are still saved.
			if (CheckStringValid())
			{
				length = CheckString();
				UnityEngine.PlayerPrefs.SetInt("TrackLength", length);
				UnityEngine.Application.LoadLevel(3);
			}
			UnityEngine.PlayerPrefs.SetInt("Weather", current);
			UnityEngine.PlayerPrefs.SetInt("AIAgression", aggression);
			UnityEngine.PlayerPrefs.SetString("Mode", "CustomMode");
			UnityEngine.PlayerPrefs.SetInt("TrafficLevel", currentDensity);
			UnityEngine.PlayerPrefs.SetInt("CashPrize", 0);
			UnityEngine.PlayerPrefs.SetInt("TimeDeadline", 9999999);
		}
		if (UnityEngine.GUILayout.Button("Weather : " + weatherNames[current]))
		{
			// Weather cycles 0 to 6, then wraps to 0.
			if (current < 6)
			{
				current++;
			}
			else
			{
				current = 0;
			}
		}
		if (UnityEngine.GUILayout.Button("AI Aggression : " + aggressionNames[aggression]))
		{
			// Aggression cycles 1, 2, 3, then wraps to 1, so index 0 of aggressionNames is never
			// picked here.
			if (aggression < 3)
			{
				aggression++;
			}
			else
			{
				aggression = 1;
			}
		}
		if (UnityEngine.GUILayout.Button("Traffic : " + trafficDensityNames[currentDensity]))
		{
			// Traffic cycles 0 to 4, so trafficDensityNames needs at least five entries.
			if (currentDensity < 4)
			{
				currentDensity++;
			}
			else
			{
				currentDensity = 0;
			}
		}
		lengthText = UnityEngine.GUILayout.TextField(lengthText);
		if (UnityEngine.GUILayout.Button("< Back"))
		{
			otherWindowOpened = !otherWindowOpened;
			UnityEngine.PlayerPrefs.SetInt("Weather", current);
			UnityEngine.PlayerPrefs.SetInt("AIAgression", aggression);
			UnityEngine.PlayerPrefs.SetInt("TrafficLevel", currentDensity);
			UnityEngine.PlayerPrefs.SetInt("CashPrize", 0);
		}
		UnityEngine.GUILayout.EndArea();
	}
	public virtual void SurvivalMode()
	{
		UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(20, 60, 250, 260));
		if (UnityEngine.GUILayout.Button("Race!"))
		{
			UnityEngine.Application.LoadLevel(3);
			UnityEngine.PlayerPrefs.SetInt("Weather", current);
			// Survival fixes aggression at 1 and uses a TrackLength of 10000000 and a TimeDeadline
			// of 9999999, far beyond a normal race.
			UnityEngine.PlayerPrefs.SetInt("AIAgression", 1);
			UnityEngine.PlayerPrefs.SetInt("TrackLength", 10000000);
			UnityEngine.PlayerPrefs.SetString("Mode", "SurvivalMode");
			UnityEngine.PlayerPrefs.SetInt("TimeDeadline", 9999999);
			UnityEngine.PlayerPrefs.SetInt("CashPrize", 0);
		}
		if (UnityEngine.GUILayout.Button("Weather : " + weatherNames[current]))
		{
			if (current < 6)
			{
				current++;
			}
			else
			{
				current = 0;
			}
		}
		if (UnityEngine.GUILayout.Button("< Back"))
		{
			otherWindowOpened = !otherWindowOpened;
			UnityEngine.PlayerPrefs.SetInt("Weather", current);
			UnityEngine.PlayerPrefs.SetInt("AIAgression", 1);
			UnityEngine.PlayerPrefs.SetInt("TrackLength", 10000000);
			UnityEngine.PlayerPrefs.SetInt("CashPrize", 0);
		}
		UnityEngine.GUILayout.EndArea();
	}
	public virtual void MissionWindow()
	{
		UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(20, 60, 430, 860));
		if (UnityEngine.GUILayout.Button("Accept Mission"))
		{
			UnityEngine.PlayerPrefs.SetInt("Weather", missions[currentMission].weather);
			UnityEngine.PlayerPrefs.SetInt("AIAgression", missions[currentMission].aggression);
			UnityEngine.PlayerPrefs.SetInt("TrackLength", missions[currentMission].raceLength);
			UnityEngine.PlayerPrefs.SetInt("TrafficLevel", missions[currentMission].density);
			// The deadline is stored in seconds: 2.5 minutes becomes 150.
			UnityEngine.PlayerPrefs.SetInt("TimeDeadline", (int)(missions[currentMission].timeLimitMinutes * 60));
			UnityEngine.PlayerPrefs.SetInt("CashPrize", missions[currentMission].cashPrize);
			UnityEngine.PlayerPrefs.SetInt("Weapon", missions[currentMission].weapon);
			UnityEngine.PlayerPrefs.SetString("Mode", "StoryMode");
			UnityEngine.Application.LoadLevel(3);
		}
		if (UnityEngine.GUILayout.Button("< Back"))
		{
			openMissionWindow = !openMissionWindow;
		}
		UnityEngine.GUILayout.Label(missions[currentMission].objective);
		UnityEngine.GUILayout.Label("_____________________________________");
		UnityEngine.GUILayout.Label("Weather : " + weatherNames[missions[currentMission].weather]);
		UnityEngine.GUILayout.Label("AI Aggression: " + aggressionNames[missions[currentMission].aggression]);
		// The displayed length adds 4 to the stored raceLength.
		UnityEngine.GUILayout.Label("Race Length : " + (missions[currentMission].raceLength + 4) + " sections");
		UnityEngine.GUILayout.Label("Traffic : " + trafficDensityNames[missions[currentMission].density]);
		UnityEngine.GUILayout.Label("Deadline : " + missions[currentMission].timeLimitMinutes + " minutes");
		UnityEngine.GUILayout.Label("Reward : $" + missions[currentMission].cashPrize);
		// Weapon codes 0 to 3 map to no weapon, missile launcher, laser and bomb launcher; the
		// same number is saved as Weapon.
		if (missions[currentMission].weapon == 0)
		{
			UnityEngine.GUILayout.Label("No Weapon");
		}
		if (missions[currentMission].weapon == 1)
		{
			UnityEngine.GUILayout.Label("Weapon : Missile Launcher");
		}
		if (missions[currentMission].weapon == 2)
		{
			UnityEngine.GUILayout.Label("Weapon : Laser");
		}
		if (missions[currentMission].weapon == 3)
		{
			UnityEngine.GUILayout.Label("Weapon : YourFreightFast Bomb Launcher");
		}
		UnityEngine.GUILayout.EndArea();
	}
	public virtual bool CheckStringValid()
	{
		// The typed track length must be a whole number above 0.
		return int.TryParse(lengthText, out int typed) && typed > 0;
	}
	public virtual int CheckString()
	{
		// CustomRace calls this only after CheckStringValid has accepted the text, so Parse does
		// not throw there.
		return int.Parse(lengthText);
	}
	public virtual void Main()
	{
	}
}
