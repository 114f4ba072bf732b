// The example host's levels: each builder lays out what the level's scene file held, in its
// plainest working form (shared/SCENES.md). Art is a blank placeholder.
using System;
using UnityEngine;

public static partial class Levels
{
	/// <summary>
	/// Engine.Load runs the builder stored under a level's number, so Register must run before the
	/// first Load, and a number with no builder makes that lookup throw. Numbers 0 to 6 follow the
	/// order of Program's LevelNames, which Show indexes by the loaded level.
	/// </summary>
	public static void Register()
	{
		Engine.Levels[0] = Intro;
		Engine.Levels[1] = MainMenuLevel;
		Engine.Levels[2] = LevelSelect;
		Engine.Levels[3] = Race;
		Engine.Levels[4] = Garage;
		Engine.Levels[5] = Help;
		Engine.Levels[6] = Story;
	}

	/// <summary>
	/// The parent is set before the position, so x, y and z are taken relative to the parent; with
	/// no parent they are world coordinates.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var made = new GameObject(name);
		made.transform.parent = parent;
		made.transform.localPosition = new Vector3(x, y, z);
		return made;
	}

	static T Add<T>(string name, Transform parent = null) where T : Component => Make(name, parent).AddComponent<T>();

	static GUIText Text(string name, Transform parent = null, string text = "")
	{
		var shown = Add<GUIText>(name, parent);
		shown.text = text;
		return shown;
	}

	static Texture2D Image(string name) => new Texture2D { name = name };
	static Material Paint(string name) => new Material { name = name };

	/// <summary>
	/// The menu levels each build this same pair; the cash text is a separate top-level object, not
	/// a child of GlobalMoney.
	/// </summary>
	static void Money()
	{
		Add<GlobalMoney>("GlobalMoney").CashText = Text("Cash");
		Add<GlobalMessage>("GlobalMessage");
	}

	static Camera MainCamera(float z = 0)
	{
		return Make("Main Camera", null, 0, 0, z).AddComponent<Camera>();
	}

	static void Intro()
	{
		Add<IntroSwitch>("IntroSwitch").disclaimer = Text("Disclaimer", null, "(disclaimer) Click to go on.").gameObject;
		MainCamera();
	}

	/// <summary>
	/// The menu is switched off before the level wakes, so its Settings gets no Awake or messages
	/// until something activates it; each call builds a fresh one.
	/// </summary>
	static GameObject Options()
	{
		var options = Make("Options");
		options.AddComponent<Settings>();
		options.SetActive(false);
		return options;
	}

	static void MainMenuLevel()
	{
		Add<MainMenu>("MainMenu").optionsMenu = Options();
		Money();
		var spawner = Add<Spawner>("Spawner");
		spawner.me = spawner.transform;
		spawner.spawnPoint = Make("SpawnPoint", spawner.transform, 0, 0, 60).transform;
		var cruiser = Add<Simplzturn>("Cruiser");
		cruiser.MoveSpeedZ = 30;
		// The cruiser is made a prefab, kept out of the scene, so only copies made from it take
		// part in the level.
		spawner.spawned = new[] { Engine.Prefab(cruiser.transform) };
		MainCamera().gameObject.AddComponent<SlightCameraNod>();
	}

	/// <summary>
	/// weather is stored as the enum's integer, so reordering conditions changes the number each
	/// mission keeps.
	/// </summary>
	static mission Mission(string name, string objective, conditions weather, int aggression, int density, int length, float minutes, int cash, int weapon) =>
		new mission { missionName = name, objective = objective, weather = (int)weather, aggression = aggression, density = density, raceLength = length, timeLimitMinutes = minutes, cashPrize = cash, weapon = weapon };

	static void LevelSelect()
	{
		var menu = Add<MainMenu2>("MainMenu2");
		menu.missions = new[]
		{
			Mission("First Delivery", "Deliver 2.0lbs electronics", conditions.sunny, 1, 1, 5, 2f, 50, 0),
			Mission("Night Shift", "Deliver medical supplies before dawn", conditions.night, 1, 2, 8, 2.5f, 100, 0),
			Mission("Wet Asphalt", "Deliver a crate of umbrellas", conditions.rainy, 2, 2, 10, 3f, 150, 2),
			Mission("Trigger Happy", "Deliver ammunition through hostile traffic", conditions.cloudy, 3, 3, 10, 3f, 200, 1),
			Mission("Whiteout", "Deliver snow chains", conditions.snowy, 2, 2, 12, 3f, 250, 0),
			Mission("Storm Front", "Deliver sandbags before the flood", conditions.heavyRain, 2, 3, 12, 3.5f, 300, 2),
			Mission("Last Light", "Deliver a prototype engine", conditions.sunset, 3, 3, 15, 4f, 400, 3),
			Mission("Rush Hour", "Deliver lunch across the city", conditions.sunny, 3, 4, 15, 4f, 500, 1),
			Mission("Final Run", "Deliver the company's last package", conditions.night, 3, 4, 20, 5f, 1000, 3),
		};
		// The missions use aggression 1 to 3 and density 1 to 4, inside these arrays' index ranges
		// of 0 to 3 and 0 to 4.
		menu.aggressionNames = new[] { "None", "Calm", "Reckless", "Hostile" };
		menu.trafficDensityNames = new[] { "Empty", "Light", "Moderate", "Heavy", "Jammed" };
		menu.locked = Image("locked");
		menu.unlocked = Image("unlocked");
		Money();
		MainCamera();
	}

	static void Garage()
	{
		var shop = Add<UpgradeShop>("UpgradeShop");
		// Each cost array holds one entry more than its sell array: eleven and ten for speed and
		// acceleration, six and five for steering; armor has costs only.
		shop.speedCosts = new[] { 0, 100, 200, 400, 700, 1000, 1500, 2000, 3000, 4000, 5000 };
		shop.speedSell = new[] { 50, 100, 200, 350, 500, 750, 1000, 1500, 2000, 2500 };
		shop.accelCosts = new[] { 0, 100, 200, 400, 700, 1000, 1500, 2000, 3000, 4000, 5000 };
		shop.accelSell = new[] { 50, 100, 200, 350, 500, 750, 1000, 1500, 2000, 2500 };
		shop.steeringCosts = new[] { 0, 150, 400, 800, 1500, 3000 };
		shop.steeringSell = new[] { 75, 200, 400, 750, 1500 };
		shop.armorCosts = new[] { 0, 500, 1500, 4000, 8000 };
		shop.speedGraphic = Image("speed level");
		shop.accelGraphic = Image("accel level");
		shop.steeringGraphic = Image("steering level");
		shop.armorGraphic = Image("armor level");
		shop.hullMat = Paint("Hull");
		shop.starMat = Paint("Star");
		Money();
		var turntable = Add<Simplzturn>("Turntable");
		turntable.RotationSpeedY = 20;
		// The model's renderer holds the same Material object as hullMat, so a colour set on
		// hullMat shows on the model; as children, the model and decorations turn with the
		// turntable.
		Make("Car model", turntable.transform).AddComponent<Renderer>().material = shop.hullMat;
		Decorations(turntable.transform);
		MainCamera(-10);
	}

	static void Decorations(Transform car)
	{
		// The race builds these same three parts on the player's car, each with its own name as
		// the DestroyIfFalse parameter.
		foreach (var part in new[] { "Spoiler", "Fins", "AIDome" })
		{
			var shown = Make(part, car);
			shown.AddComponent<Renderer>();
			shown.AddComponent<DestroyIfFalse>().param = part;
		}
	}

	static void Help()
	{
		Add<GoBackToMain>("GoBackToMain");
		Text("Help", null, "Drive with the arrows, boost with Boost, brake with Jump, fire with the weapon's key. Click to go back.");
		MainCamera();
	}

	static void Story()
	{
		MainCamera().gameObject.AddComponent<LaneOffsetMover>();
		// Pages stand 20 units apart down negative z: page 1 at 0, page 6 at -100, with the camera
		// at the origin.
		for (int page = 0; page < 6; page++)
			Make("Page " + (page + 1), null, 0, 0, -20 * page).AddComponent<Renderer>();
	}
}
