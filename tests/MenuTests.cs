/*
 * Runs the front-end levels by number, as the tests use them: 0 intro, 1 main menu, 2 mode select,
 * 4 garage, 5 help and 6 story. Each test loads a level, sends text commands such as click, type,
 * slide, key and wait, then reads the result back. The checks look at Application.loadedLevel,
 * PlayerPrefs, the drawn GUI windows and text, and the objects that are still alive. Every test
 * starts from the cleared state that Play's constructor sets up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Theory]
	[InlineData(0, 6)]
	[InlineData(1, 1)]
	public void IntroWaitsForAClickThenGoesToTheStoryOnAFirstRunElseTheMenu(int playedBefore, int level)
	{
		PlayerPrefs.SetInt("HasPlayedBefore", playedBefore);
		Load(0);
		// Six seconds with no input keep the game on level 0, so the intro moves on only after a
		// click.
		Do("wait", "6");
		Assert.Equal(0, Application.loadedLevel);
		Do("mouse", "0");
		Assert.False(Shows("Disclaimer"));
		Do("wait", "6");
		// HasPlayedBefore 0 goes to level 6, the story, and 1 goes to level 1, the menu.
		Assert.Equal(level, Application.loadedLevel);
	}

	[Fact]
	public void StoryPagesStepTheCameraBackThenLeaveForTheMenu()
	{
		Load(6);
		Do("mouse", "0");
		Do("wait", "20");
		// One click and 20 seconds leave the single camera at z -20, compared to zero decimal
		// places.
		Assert.Equal(-20, Engine.Live<Camera>().Single().transform.position.z, 0);
		// Pages 2 to 6 take five more clicks, and the last one loads the menu.
		for (int page = 2; page <= 6; page++) Do("mouse", "0");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void HelpGoesBackToTheMenuOnAClick()
	{
		Load(5);
		Do("mouse", "0");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Theory]
	[InlineData("Play", 2)]
	[InlineData("Help", 5)]
	[InlineData("Story", 6)]
	public void MainMenuButtonsLoadTheirLevels(string button, int level)
	{
		Load(1);
		Do("click", button);
		Assert.Equal(level, Application.loadedLevel);
	}

	[Fact]
	public void OptionsSaveVolumeAndHintsCycleQualityAndResetOnTheSecondClick()
	{
		Load(1);
		Do("click", "Options");
		// Sets slider 1 to 0.5, which the test later reads back as AudioVol.
		Do("slide", "1 0.5");
		Do("click", "-  Pop-ups  -");
		// Play's constructor set quality 3, so this one click moves it to 4 and the button's label
		// changes to Beautiful.
		Do("click", "Quality : Good");
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("AudioVol"));
		Assert.Equal(1, PlayerPrefs.GetInt("showHints"));
		Assert.Equal(4, QualitySettings.GetQualityLevel());
		Assert.True(Shows("Quality : Beautiful"));
		Do("click", "Toggle Fullscreen");
		Assert.True(Screen.fullScreen);
		// The first reset click only asks for confirmation: the 100 that was seeded on the first
		// run is still saved until "Click to Reset" is pressed.
		Do("click", "Reset Entire Game");
		Assert.Equal(100, PlayerPrefs.GetInt("PlayerMoney"));
		Do("click", "Click to Reset");
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerMoney"));
		Do("click", "< Back");
		// Going back closes Settings, and the only window still drawn has an empty title.
		Assert.False(Window("Settings"));
		Assert.True(Window(""));
	}

	[Fact]
	public void FirstRunSeedsAHundredAndMPlusYAddsFiveThousand()
	{
		Load(1);
		Assert.True(Shows("Cash: 100"));
		// Holding m and then pressing y adds 5000 to the seeded 100, giving 5100, and the new
		// total is saved.
		Do("hold", "m");
		Do("key", "y");
		Assert.True(Shows("Cash: 5100"));
		Assert.Equal(5100, PlayerPrefs.GetInt("PlayerMoney"));
	}

	[Fact]
	public void StoryMissionsOpenOnlyWhenUnlockedAndAcceptingStartsTheRaceWithTheirSettings()
	{
		PlayerPrefs.SetInt("UnlockedToLevel", 1);
		Load(2);
		Do("click", "Story Game");
		// With UnlockedToLevel 1, the first two mission images are drawn as unlocked and the third
		// as locked.
		Assert.Equal(new[] { "unlocked", "unlocked", "locked" }, GUI.Drawn.Where(c => c.Kind == "image").Take(3).Select(c => c.Text));
		Do("click", "Wet Asphalt");
		Assert.False(Window("Wet Asphalt"));
		Do("click", "Night Shift");
		Assert.True(Window("Night Shift"));
		Assert.True(Shows("Race Length : 12 sections"));
		// Accepting loads the race level, 3, and saves the mission's weather, track length,
		// deadline, prize and StoryMode, which the following lines read back.
		Do("click", "Accept Mission");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal((int)conditions.night, PlayerPrefs.GetInt("Weather"));
		Assert.Equal(8, PlayerPrefs.GetInt("TrackLength"));
		Assert.Equal(150, PlayerPrefs.GetInt("TimeDeadline"));
		Assert.Equal(100, PlayerPrefs.GetInt("CashPrize"));
		Assert.Equal("StoryMode", PlayerPrefs.GetString("Mode"));
		Assert.Equal(1, GlobalMoney.currentLevel);
	}

	[Theory]
	[InlineData("Custom Game", 8, "Custom")]
	[InlineData("Survival Game", 3, "Survival")]
	public void CustomAndSurvivalOpenOnlyFromTheirUnlockLevel(string mode, int unlocked, string window)
	{
		// Having UnlockedToLevel equal to the mode's threshold still shows the alert: Custom opens
		// only at 9 and Survival only at 4.
		PlayerPrefs.SetInt("UnlockedToLevel", unlocked);
		Load(2);
		Do("click", mode);
		Assert.True(Window("Alert!"));
		Assert.False(Window(window));
		Do("click", "OK");
		Assert.False(Window("Alert!"));
		PlayerPrefs.SetInt("UnlockedToLevel", unlocked + 1);
		Do("click", mode);
		Assert.True(Window(window));
	}

	[Fact]
	public void CustomRaceTakesTheCycledSettings()
	{
		PlayerPrefs.SetInt("UnlockedToLevel", 9);
		Load(2);
		Do("click", "Custom Game");
		// Each click moves its setting one step, and the race then saves Weather 1, AIAgression 2
		// and TrafficLevel 1.
		Do("click", "Weather : Sunny");
		Do("click", "AI Aggression : Calm");
		Do("click", "Traffic : Empty");
		Do("type", "7");
		Do("click", "Race!");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("Weather"));
		Assert.Equal(2, PlayerPrefs.GetInt("AIAgression"));
		Assert.Equal(1, PlayerPrefs.GetInt("TrafficLevel"));
		Assert.Equal("CustomMode", PlayerPrefs.GetString("Mode"));
	}

	[Fact]
	public void SurvivalRaceRunsEndlessly()
	{
		PlayerPrefs.SetInt("UnlockedToLevel", 4);
		Load(2);
		Do("click", "Survival Game");
		Do("click", "Race!");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal("SurvivalMode", PlayerPrefs.GetString("Mode"));
		// Survival saves a track length of 10,000,000 and does not use a number typed by the
		// player.
		Assert.Equal(10000000, PlayerPrefs.GetInt("TrackLength"));
	}

	[Fact]
	public void GarageBuysWithCashOnlySellsTogglesExtrasAndPaints()
	{
		PlayerPrefs.SetInt("HasPlayedBefore", 1);
		PlayerPrefs.SetInt("PlayerMoney", 250);
		Load(4);
		// With 250 cash the $100 buy leaves 150, and the $200 buy then fails because 150 is less
		// than 200, so speed stays at level 1.
		Do("click", "+ Speed ($100)");
		Do("click", "+ Speed ($200)");
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerSpeed"));
		Assert.Equal(150, PlayerPrefs.GetInt("PlayerMoney"));
		// Selling refunds $50, so speed goes back to 0 and cash rises to 200.
		Do("click", "- Speed ($50)");
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerSpeed"));
		Assert.True(Shows("Cash: 200"));
		// The spoiler part starts with its renderer off, and buying it for $100 turns it on and
		// leaves 100 cash.
		var spoiler = Engine.Live<DestroyIfFalse>().First(part => part.param == "Spoiler").renderer;
		Assert.False(spoiler.enabled);
		Do("click", "Additional Upgrades");
		Do("click", "Decorative Spoiler ($100)");
		Assert.True(spoiler.enabled);
		Assert.Equal(100, GlobalMoney.cash);
		// Slider 2 set to 0.5 saves HullG and also sets the green channel of the hull material.
		Do("slide", "2 0.5");
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("HullG"));
		Assert.Equal(0.5f, Engine.Live<UpgradeShop>().Single().hullMat.color.g);
		Do("click", "< Back");
		Assert.False(Window("Upgrades"));
		// The first Back closes the Upgrades window and the second leaves the garage for level 2.
		Do("click", "< Back");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void MenuSpawnsCruisersEveryThreeSecondsAndTheCameraNodsWithTheMouse()
	{
		Load(1);
		var camera = Engine.Live<SlightCameraNod>().Single().transform;
		// After 3.1 seconds one cruiser exists. It covers 30 units in the next second, and a
		// second cruiser appears three seconds later.
		Do("wait", "3.1");
		var cruiser = Engine.Live<Simplzturn>().Single().transform;
		Vector3 start = cruiser.position;
		Do("wait", "1");
		Assert.Equal(30, Vector3.Distance(start, cruiser.position), 0);
		Do("wait", "3");
		Assert.Equal(2, Engine.Live<Simplzturn>().Count);
		// With the mouse placed at this position, the camera's rotation is expected to be (0, 10,
		// 0).
		Input.mousePosition = new Vector3(513, 384, 0);
		Do("wait", "0.1");
		Assert.Equal(new Vector3(0, 10, 0).ToString(), camera.rotation.eulerAngles.ToString());
	}
}
