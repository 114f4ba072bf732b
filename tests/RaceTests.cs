/*
 * Tests the race level through Play.Race, which writes the race settings to PlayerPrefs and then
 * loads level 3. Inside the race they place the player or traffic cars, hold inputs, advance time
 * with wait commands, and read back the car, the HUD text, the track pieces and PlayerPrefs.
 * Traffic cars come from Play.Traffic, which positions them at their lane's anchor. A fixed
 * Random.seed is set wherever the result depends on random spawns.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : Play
{
	[Fact]
	public void TrackLaysSegments260ApartThenTheEndCap()
	{
		// With length 3 the segments sit at z 0, 260, 520 and 780. The exit ramp appears at 1040,
		// which is 4 × 260, only after the player has moved to z 100.
		Race(length: 3);
		Do("wait", "0.5");
		Assert.Equal(new[] { 0f, 260, 520, 780 }, Engine.Live<Uvscroll>().Select(r => r.transform.position.z));
		Assert.DoesNotContain(Engine.Live<EndGameTrigger>(), e => e.name == "Exit Ramp");
		Place(Player, 47, 100);
		Do("wait", "0.5");
		Assert.Equal(1040, Engine.Live<EndGameTrigger>().Single(e => e.name == "Exit Ramp").transform.position.z);
		// Race's default traffic level of 0 spawns no traffic cars.
		Assert.Empty(Engine.Live<CarAINonRigid>());
	}

	[Theory]
	[InlineData(0, false, 100)]
	[InlineData(1, true, 100)]
	[InlineData(2, true, 40)]
	[InlineData(3, true, 20)]
	[InlineData(4, true, 10)]
	public void TrafficLevelSetsTheChanceOfASpotFilling(int level, bool traffic, int probability)
	{
		// Level 0 turns traffic off. Levels 1 to 4 turn it on with a value of 100, 40, 20 and 10,
		// so the value falls as the level rises.
		Race(traffic: level);
		var track = Engine.Live<TrackGen>().Single();
		Assert.Equal(traffic, track.generateTraffic);
		Assert.Equal(probability, track.trafficProbability);
	}

	[Fact]
	public void DenseTrafficFillsItsLanes()
	{
		// The fixed seed makes the spawn pattern repeat from run to run, so the count of more than
		// 16 cars stays stable.
		Random.seed = 1;
		Race(traffic: 4, length: 2);
		Do("wait", "1");
		var cars = Engine.Live<CarAINonRigid>();
		Assert.True(cars.Count > 16);
		// Cars in lane -4 are left out of the x check. For cars before z 500, a positive lane
		// means the car is moving forward in z.
		Assert.All(cars.Where(c => c.lane != -4), c => Assert.Equal(c.anchorPoint, c.transform.position.x, 1));
		Assert.All(cars.Where(c => c.transform.position.z < 500), c => Assert.Equal(c.lane > 0, c.rigidbody.velocity.z > 0));
	}

	[Fact]
	public void SurvivalPaysOneForEvery130Travelled()
	{
		Race(mode: "SurvivalMode");
		// In survival, 13000 units travelled at one unit of pay per 130 gives a CashPrize of 100.
		Place(Player, 47, 13000);
		Do("wait", "4.1");
		Assert.Equal(100, PlayerPrefs.GetInt("CashPrize"));
	}

	[Fact]
	public void CarDrivesSteersBoostsBrakesAndRightsItself()
	{
		Race();
		Do("axis", "Vertical 1");
		Do("wait", "3");
		var car = Player.transform;
		Assert.True(car.position.z > 200);
		// The HUD text lists speed, the clock against the deadline, the sections count and armor,
		// on separate lines.
		Assert.Matches(@"^\d+Mps\n0:3 / 2:0\n\d+ / \d+ sections\n100% armor$", Player.techincalOutput.text);
		Do("axis", "Horizontal 0.5");
		Do("wait", "0.5");
		Do("axis", "Horizontal -0.5");
		Do("wait", "0.5");
		Do("axis", "Horizontal 0");
		// Equal amounts of right and then left steering still leave the car past x 55, to the
		// right of its starting x of 47.
		Assert.True(car.position.x > 55);
		Do("hold", "Boost");
		Do("wait", "1");
		Assert.True(Shows("Boost lamp"));
		Assert.True(Player.boost < 60);
		Do("release", "Boost");
		// Holding Jump brings the speed below 10 within half a second.
		Do("hold", "Jump");
		Do("wait", "0.5");
		Assert.True(car.rigidbody.velocity.magnitude < 10);
		Do("axis", "Vertical 0");
		// The t key puts the car back at x 47 and sets its velocity to zero.
		Do("key", "t");
		Assert.Equal(47, car.position.x);
		Assert.Equal(Vector3.zero, car.rigidbody.velocity);
	}

	[Fact]
	public void RunningOutOfTimeTurnsTheClockRedThenEndsTheRace()
	{
		// A 12-second deadline has the clock red and the alarm playing by 3 seconds in. By 13
		// seconds the race has ended and time is frozen.
		Race(deadline: 12);
		Do("wait", "1");
		Assert.DoesNotContain("<color=red>", Player.techincalOutput.text);
		Do("wait", "2");
		Assert.Contains("<color=red>", Player.techincalOutput.text);
		Assert.True(Player.alarm.isPlaying);
		Do("wait", "10");
		Assert.True(Shows("End text: Ran Out Of Time!"));
		Assert.Equal(0, Time.timeScale);
	}

	[Theory]
	[InlineData(0, 0, 17, 9, 200, 10)]
	[InlineData(10, 2, 517, 13, 202, 40)]
	[InlineData(10, 4, 517, 13, 202, 500)]
	public void UpgradesScaleTheCarAndArmorDoublesToughnessUpTo500(int level, int armor, float top, float accel, float turning, float toughness)
	{
		// Level 10 raises top speed from 17 to 517 and acceleration from 9 to 13. Steering level 5
		// raises turning from 200 to 202. The armor values 0, 2 and 4 give toughness 10, 40 and
		// 500.
		PlayerPrefs.SetInt("PlayerSpeed", level);
		PlayerPrefs.SetInt("PlayerAccel", level);
		PlayerPrefs.SetInt("PlayerSteering", level / 2);
		PlayerPrefs.SetInt("PlayerArmor", armor);
		Race();
		Assert.Equal(new[] { top, accel, turning, toughness }, new[] { Player.topSpeed, Player.speed, Player.turningAngle, Player.GetComponent<Health>().toughness });
	}

	[Fact]
	public void BoostRunsOutRechargesAndStaysFullWithTheUpgrade()
	{
		Race();
		// Two seconds of holding Boost empty it, and one second of rest refills it to about 13.
		// Ten more seconds fill it to 100. FullEnergyB keeps it at 100 while boosting.
		Do("hold", "Boost");
		Do("wait", "2");
		Assert.False(Shows("Boost lamp"));
		Assert.Equal(0, Player.boost);
		Do("release", "Boost");
		Do("wait", "1");
		Assert.Equal(13, Player.boost, 0);
		Do("wait", "10");
		Assert.Equal(100, Player.boost);
		PlayerPrefs.SetInt("FullEnergyB", 1);
		Do("hold", "Boost");
		Assert.Equal(100, Player.boost);
	}

	[Fact]
	public void TrafficCruisesInItsLaneAndGoesOnce200Behind()
	{
		Race();
		// The car at z 100 keeps lane 2's x of 21 and moves forward. The car at z -250, more than
		// 200 behind the player, is destroyed.
		var car = Traffic(2, 100, 1);
		var behind = Traffic(2, -250, 1);
		Do("wait", "2");
		Assert.Equal(21, car.transform.position.x, 1);
		Assert.True(car.transform.position.z > 110);
		Assert.False(behind);
	}

	[Theory]
	[InlineData(1, true, false, 2)]
	[InlineData(2, true, true, 2)]
	[InlineData(3, false, true, 2)]
	[InlineData(1, true, false, -2)]
	public void TrafficBrakesForACarAheadSwervesFromDangerTwoAndRoamsAtThree(int danger, bool carAhead, bool changesLane, int lane)
	{
		Race();
		var car = Traffic(lane, 100, danger);
		// The blocker is placed 35 ahead in the lane's driving direction and disabled so that it
		// stays where it is.
		if (carAhead) Traffic(lane, 100 + 35 * System.Math.Sign(lane), danger).enabled = false;
		Do("wait", "3");
		Assert.Equal(changesLane, car.lane != lane);
		// For a car that keeps its lane, the distance it has moved in its driving direction must
		// stay between 0 and 27 over 3 seconds.
		if (!changesLane) Assert.InRange((car.transform.position.z - 100) * System.Math.Sign(lane), 0, 27);
	}

	[Theory]
	[InlineData(conditions.sunny)]
	[InlineData(conditions.cloudy)]
	[InlineData(conditions.rainy)]
	[InlineData(conditions.heavyRain)]
	[InlineData(conditions.night)]
	[InlineData(conditions.snowy)]
	[InlineData(conditions.sunset)]
	public void WeatherSetsSkyFogShowersGroundLightsAndSplash(conditions weather)
	{
		// Traffic level 4 makes sure there are cars whose splash effects the last assertion can
		// check.
		Race(traffic: 4, weather: (int)weather);
		Do("wait", "1");
		var sky = Engine.Live<Weather>().Single();
		bool wet = weather == conditions.rainy || weather == conditions.heavyRain;
		Assert.Equal(sky.fogDensities[(int)weather], RenderSettings.fogDensity);
		Assert.Equal(sky.conditionsMaterials[(int)weather], sky.skyRender.material);
		Assert.Equal(new[] { weather == conditions.rainy, weather == conditions.heavyRain, weather == conditions.snowy, weather == conditions.sunset },
			new[] { sky.rain.activeSelf, sky.heavyRain.activeSelf, sky.snow.activeSelf, sky.sunset.activeSelf });
		Assert.Equal(weather == conditions.snowy ? "Snow" : "Grass", sky.snowMat1.mainTexture.name);
		// Cloudy and night count as dark along with the two rain conditions. Dark weather switches
		// the rain material to the Decal shader and creates LightEffect objects.
		bool dark = wet || weather == conditions.cloudy || weather == conditions.night;
		Assert.Equal(dark ? "Decal" : "Diffuse", sky.rainMaterial.shader.name);
		Assert.Equal(dark, Engine.Live<LightEffect>().Any());
		Assert.Equal(wet, Engine.Live<SplashEffect>().Any(splash => splash.particleSystem.enableEmission));
	}

	[Theory]
	[InlineData(70, 480, 50, "Level Completed!\nReward : $50", 1, 150)]
	[InlineData(20, 480, 50, "Ramp Missed\nGame Over", 0, 100)]
	[InlineData(47, -120, -50, "Too Far Back\nGame Over", 0, 100)]
	public void ReachingTheEndTriggersShowItsTextUntilReturnGoesBack(float x, float z, float speed, string text, int unlocked, int money)
	{
		PlayerPrefs.SetInt("PlayerMoney", 100);
		PlayerPrefs.SetInt("CashPrize", 50);
		GlobalMoney.currentLevel = 0;
		Race(length: 1);
		Place(Player, x, z);
		Player.rigidbody.velocity = new Vector3(0, 0, speed);
		Do("wait", "2");
		Assert.Equal(text, Engine.Live<EndGameTrigger>().Single(e => e.staticText).txt.text);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(unlocked, PlayerPrefs.GetInt("UnlockedToLevel"));
		Assert.Equal(money, PlayerPrefs.GetInt("PlayerMoney"));
		// Pressing Return after an ending goes to level 2 and clears the shared end text.
		Do("key", "return");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal("", EndGameTrigger.texts);
	}

	[Theory]
	[InlineData(0, 0, "StoryMode", 1)]
	[InlineData(0, 1, "StoryMode", 1)]
	[InlineData(0, 0, "CustomMode", 0)]
	public void TheExitUnlocksOnlyTheCurrentStoryMission(int mission, int unlockedTo, string mode, int unlocked)
	{
		PlayerPrefs.SetInt("UnlockedToLevel", unlockedTo);
		GlobalMoney.currentLevel = mission;
		Race(length: 1, mode: mode);
		Do("wait", "0.1");
		// The ramp's trigger is called directly. Story mission 0 sets UnlockedToLevel to 1 whether
		// it was 0 or 1 before, and Custom mode leaves it at 0.
		Engine.Live<EndGameTrigger>().Single(e => e.name == "Exit Ramp").OnTriggerEnter(Player.GetComponent<BoxCollider>());
		Assert.Equal(unlocked, PlayerPrefs.GetInt("UnlockedToLevel"));
	}

	[Fact]
	public void PauseStopsTimeOpensOptionsAndResumes()
	{
		Race();
		// Pressing p freezes time and opens the pause menu. Back closes Settings first and the
		// pause menu second, and time runs again.
		Do("key", "p");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Window("Pause Menu"));
		Do("click", "Options");
		Assert.True(Window("Settings"));
		Do("click", "< Back");
		Assert.False(Window("Settings"));
		Do("click", "< Back");
		Assert.False(Window("Pause Menu"));
		Assert.Equal(1, Time.timeScale);
	}

	[Theory]
	[InlineData("Main Menu", 1)]
	[InlineData("Select Other Level", 2)]
	[InlineData("Restart", 3)]
	public void PauseMenuButtonsLoadTheirLevelsRunning(string button, int level)
	{
		Race();
		Do("wait", "1");
		// Escape opens the same pause menu. Each button loads its level with time running, and the
		// level load is fresh.
		Do("key", "escape");
		Do("click", button);
		Assert.Equal(level, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Time.timeSinceLevelLoad < 0.1f);
	}

	[Fact]
	public void HKeySlidesTheHudAnyKeyDropsTheHintAndRRestartsRunning()
	{
		Race();
		var hud = Engine.Live<HUD>().Single().transform;
		// After 20 seconds a hint is shown and the HUD sits at y -0.18. Pressing h hides the hint
		// and, over time, moves the HUD to 0.
		Do("wait", "20");
		Assert.True(Shows("Hint:"));
		Assert.Equal(-0.18f, hud.position.y, 2);
		Do("key", "h");
		Assert.False(Shows("Hint:"));
		Do("wait", "20");
		Assert.Equal(0, hud.position.y, 2);
		Do("key", "p");
		// Pressing r from the pause menu restarts with time running, and the new race shows the
		// hint again.
		Do("key", "r");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Time.timeSinceLevelLoad < 0.1f);
		Assert.True(Shows("Hint:"));
	}

	[Fact]
	public void SetDressingScrollsSnapsCopiesFlickersAndPlays()
	{
		Race();
		var shadow = Engine.Live<GroundPlane>().Single().transform;
		// The shadow is turned to 45 degrees first, so the later check shows that it copies the
		// player car's rotation.
		shadow.localRotation = Quaternion.Euler(0, 45, 0);
		Do("hold", "Boost");
		Do("wait", "1");
		// The road texture's x offset is expected to equal 5 × Time.time.
		Assert.Equal(5 * Time.time, Engine.Live<Uvscroll>().First().renderer.material.mainTextureOffset.x, 3);
		Assert.Equal(-0.4f, shadow.position.y, 3);
		Assert.Equal(Player.transform.rotation.eulerAngles, shadow.rotation.eulerAngles);
		Assert.True(Engine.Live<MimicEmission>().Single().particleSystem.enableEmission);
		Assert.NotEqual(new Color(1, 1, 1), Engine.Live<LightFlicker>().Single().light.color);
		Assert.True(Engine.Live<RandomMusic>().Single().audio.isPlaying);
	}
}
