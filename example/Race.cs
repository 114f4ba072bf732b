// Level 3, the race, as its scene file held it in its plainest working form (shared/SCENES.md).
using UnityEngine;

public static partial class Levels
{
	/// <summary>
	/// Box size runs width on x, height on y and length on z, centred on the object unless a caller
	/// moves the centre, as Road and Car do.
	/// </summary>
	static GameObject Solid(string name, Transform parent, float x, float y, float z, float width, float height, float length, bool trigger = false)
	{
		var made = Make(name, parent, x, y, z);
		var box = made.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, length);
		box.isTrigger = trigger;
		return made;
	}

	static Transform Effect(string name) => Engine.Prefab(Add<ParticleSystem>(name).transform);

	/// <summary>
	/// The inset starts at 0,0 and only its width and height are set; Program's Show prints those
	/// two for each enabled bar.
	/// </summary>
	static GUITexture Bar(string name, Transform parent, float width, float height)
	{
		var bar = Add<GUITexture>(name, parent);
		bar.pixelInset = new Rect(0, 0, width, height);
		return bar;
	}

	static Transform Lamp(string name)
	{
		var lamp = Make(name);
		lamp.AddComponent<Renderer>();
		lamp.AddComponent<LightEffect>();
		return Engine.Prefab(lamp.transform);
	}

	static void Race()
	{
		// Explosion and spark prefabs come first because the player, projectile and traffic
		// builders below are handed them.
		var explosion = Effect("Explosion");
		var spark = Effect("Spark");
		var statics = Add<StaticExplosion>("StaticExplosion");
		statics.control = true;
		statics.explosion = explosion;
		var splash = Add<ParticleSystem>("HighwaySplash");
		splash.gameObject.AddComponent<SplashEffect>();
		statics.SplashEffectSource = Engine.Prefab(splash.transform);
		statics.LightEffectFront = Lamp("LightsFront");
		statics.LightEffectBack = Lamp("Lights");

		var hud = Add<HUD>("HUD").transform;
		var player = Player(hud, explosion, spark);
		var camera = MainCamera();
		// The camera is parented before its local position is set, so it rides 6 up and 20 behind
		// the player car.
		camera.transform.parent = player;
		camera.transform.localPosition = new Vector3(0, 6, -20);
		Sky(camera);

		var track = Add<TrackGen>("TrackGen");
		track.generateTraffic = true;
		var road = Solid("Road", null, 0, 0, 0, 200, 1, 260);
		// With the centre moved down 1 and height 1, the road's collider spans y -1.5 to -0.5;
		// being 260 long, it spans z -130 to 130.
		road.GetComponent<BoxCollider>().center = new Vector3(0, -1, 0);
		road.AddComponent<Renderer>();
		road.AddComponent<Uvscroll>();
		track.Track = new[] { Engine.Prefab(road.transform) };
		var cap = Make("EndCap");
		// The two ramp triggers split the road's width: the exit spans x -100 to -55 (centre
		// -77.5, width 45) and the missed ramp -55 to 100 (centre 22.5, width 155), meeting with
		// no gap.
		Solid("Exit Ramp", cap.transform, -77.5f, 1, 0, 45, 10, 20, true).AddComponent<EndGameTrigger>().state = states.exitRamp;
		Solid("Missed Ramp", cap.transform, 22.5f, 1, 0, 155, 10, 20, true).AddComponent<EndGameTrigger>().state = states.missedRamp;
		track.endCap = Engine.Prefab(cap.transform);
		var bullet = Effect("Bullet Hole");
		track.traffic = new[] { Traffic("Traffic Car", spark, null), Traffic("Military Car", spark, bullet) };

		// This trigger spans z -160 to -140, just behind the road template's back edge at -130.
		Solid("Too Far Back", null, 0, 1, -150, 200, 10, 20, true).AddComponent<EndGameTrigger>().state = states.tooFarBack;
		var end = Add<EndGameTrigger>("EndGame");
		end.staticText = true;
		end.txt = Text("End text");
		var pause = Add<Pause>("Pause");
		pause.optionsMenu = Options();
		Text("Hint", hud, "Vertical drives, Horizontal steers, Boost boosts, Jump brakes, f fires, p pauses, h hides the HUD, t rights the car, r restarts.")
			.gameObject.AddComponent<Showhint>();
		var music = Add<RandomMusic>("Music");
		music.gameObject.AddComponent<AudioSource>();
		music.clips = new[] { new AudioClip { name = "Track 1" }, new AudioClip { name = "Track 2" } };
		Add<ResetTimescale>("ResetTimescale");
		Add<Restart>("Restart");
	}

	static void Sky(Camera camera)
	{
		var weather = camera.gameObject.AddComponent<Weather>();
		var sky = new[] { new Color(0.5f, 0.7f, 1), new Color(0.6f, 0.6f, 0.65f), new Color(0.4f, 0.4f, 0.45f), new Color(0.3f, 0.3f, 0.35f), new Color(0.02f, 0.02f, 0.08f), new Color(0.85f, 0.85f, 0.9f), new Color(0.9f, 0.5f, 0.3f) };
		// All three fields point at one array, so changing an entry through one changes it for the
		// others.
		weather.conditionsColors = weather.conditionsColorsFog = weather.conditionsColorsAmbient = sky;
		weather.sunColors = new[] { new Color(1, 1, 0.9f), new Color(0.7f, 0.7f, 0.7f), new Color(0.5f, 0.5f, 0.55f), new Color(0.4f, 0.4f, 0.45f), new Color(0.1f, 0.1f, 0.2f), new Color(0.8f, 0.8f, 0.9f), new Color(1, 0.6f, 0.3f) };
		weather.fogDensities = new[] { 0.001f, 0.003f, 0.005f, 0.01f, 0.004f, 0.008f, 0.002f };
		// The colour and fog arrays are fixed at seven entries, while the materials get one per
		// name in the conditions enum.
		weather.conditionsMaterials = System.Array.ConvertAll(System.Enum.GetNames(typeof(conditions)), n => Paint(n + " sky"));
		weather.skyRender = Add<Renderer>("Sky", camera.transform);
		weather.dirLight = Add<Light>("Sun");
		weather.rainMaterial = Paint("Rain");
		weather.snowMat1 = Paint("Ground 1");
		weather.snowMat2 = Paint("Ground 2");
		weather.snowMat3 = Paint("Ground 3");
		weather.changeToSnowTexture1 = weather.changeToSnowTexture2 = weather.changeToSnowTexture3 = Image("Snow");
		weather.changeToGrassTexture1 = weather.changeToGrassTexture2 = weather.changeToGrassTexture3 = Image("Grass");
		// Each shower is a child of the camera, so it follows the view, and starts switched off.
		GameObject Shower(string name)
		{
			var shower = Make(name, camera.transform);
			shower.AddComponent<ParticleSystem>();
			shower.SetActive(false);
			return shower;
		}
		weather.rain = Shower("Rain");
		weather.heavyRain = Shower("Heavy rain");
		weather.snow = Shower("Snow");
		weather.sunset = Shower("Sunset");
	}

	/// <summary>
	/// Callers place wheels at x plus or minus 2 and z plus or minus 3; the returned transform is
	/// looked up again for its Wheel script.
	/// </summary>
	static Transform WheelAt(GameObject car, float x, float y, float z)
	{
		var wheel = Make("Wheel", car.transform, x, y, z);
		var turning = wheel.AddComponent<Wheel>();
		turning.collide = wheel.AddComponent<WheelCollider>();
		turning.graphic = Make("Tyre", wheel.transform).transform;
		return wheel.transform;
	}

	static void Wreckage(GameObject car, Transform spark)
	{
		var health = car.AddComponent<Health>();
		health.spark = spark;
		health.explosionBodies = new[] { Make("Bonnet", car.transform, 0, 0, 3).transform, Make("Boot", car.transform, 0, 0, -3).transform };
		var fire = Add<ParticleSystem>("Fire", car.transform);
		fire.gameObject.SetActive(false);
		health.explosionParticles = new[] { fire };
	}

	static Transform Player(Transform hud, Transform explosion, Transform spark)
	{
		var car = Solid("Car", null, 47, 2.86f, 0, 4, 2, 8);
		car.GetComponent<BoxCollider>().center = new Vector3(0, -1, 0);
		car.tag = "Player";
		car.layer = 9;
		car.AddComponent<Rigidbody>().drag = 1;
		car.AddComponent<AudioSource>();
		Wreckage(car, spark);
		// Wreckage adds the Health component, so isPlayer can only be set after it.
		car.GetComponent<Health>().isPlayer = true;
		var driver = car.AddComponent<Car>();
		driver.burnPerFixed = 1;
		driver.rechargePerSecond = 0.25f;
		driver.techincalOutput = Text("Readout", hud);
		driver.outputBoost = Bar("Boost", hud, 118, 20);
		driver.boostLamp = Bar("Boost lamp", hud, 16, 16).gameObject;
		// This particle system is also the target of the trail's MimicEmission further down.
		driver.boostSystem = Add<ParticleSystem>("Boost flame", car.transform);
		driver.boostSystem.gameObject.AddComponent<AudioSource>();
		driver.alarm = Add<AudioSource>("Alarm", car.transform);
		driver.frontWheels = new[] { WheelAt(car, -2, -1.5f, 3).GetComponent<Wheel>(), WheelAt(car, 2, -1.5f, 3).GetComponent<Wheel>() };
		driver.backWheels = new[] { WheelAt(car, -2, -1.5f, -3).GetComponent<Wheel>(), WheelAt(car, 2, -1.5f, -3).GetComponent<Wheel>() };

		// Each weapon mount is built switched off; driver.weapons lists them as missile, laser and
		// bomb at indexes 0, 1 and 2.
		var missile = Armament("Missile Launcher", car, types.cannon);
		// Missile and bomb projectiles differ only in large and in energy per shot, 10 against 25.
		missile.cannonParams.fired = Projectile("Missile", explosion, false);
		missile.cannonParams.energyPerShot = 10;
		var laser = Armament("Laser", car, types.laser);
		var beam = laser.laserParams;
		beam.lineRenderer = Add<LineRenderer>("Beam", laser.transform);
		beam.anchorStartPoint = Make("Beam start", laser.transform, 0, -1, 4).transform;
		beam.sparks = Add<ParticleSystem>("Laser sparks", laser.transform);
		beam.colorFullPower = new Color(0, 1, 1);
		beam.colorNoPower = new Color(1, 0, 0);
		beam.distance = 150;
		beam.damagePerSecond = 400;
		var bomb = Armament("Bomb Launcher", car, types.cannon);
		bomb.cannonParams.fired = Projectile("Bomb", explosion, true);
		bomb.cannonParams.energyPerShot = 25;
		driver.weapons = new[] { missile.gameObject, laser.gameObject, bomb.gameObject };

		Decorations(car.transform);
		// The car reuses UpgradeShop with justSetColor and Hull and Star materials of its own, not
		// the garage's.
		var paint = car.AddComponent<UpgradeShop>();
		paint.justSetColor = true;
		paint.hullMat = Paint("Hull");
		paint.starMat = Paint("Star");
		var shadow = Make("Shadow", car.transform, 0, -1.5f, 0);
		shadow.AddComponent<GroundPlane>();
		shadow.AddComponent<MimicRotation>().target = car.transform;
		var trail = Add<MimicEmission>("Trail", car.transform);
		trail.gameObject.AddComponent<ParticleSystem>();
		trail.target = driver.boostSystem;
		Add<Light>("Lamp light", car.transform).gameObject.AddComponent<LightFlicker>();
		return car.transform;
	}

	/// <summary>
	/// Every weapon answers key f and gets both machine-gun and cannon parameters filled whatever
	/// its type; its text and bar are children named after the mount.
	/// </summary>
	static Weapon Armament(string name, GameObject car, types type)
	{
		var mount = Make(name, car.transform);
		var weapon = mount.AddComponent<Weapon>();
		weapon.weaponType = type;
		weapon.key = "f";
		weapon.outputText = Text(name + " energy", mount.transform);
		weapon.outputTexture = Bar(name + " energy", mount.transform, 20, 82);
		weapon.machineGunParams.muzzleFlash = Add<Renderer>("Muzzle flash", mount.transform);
		weapon.cannonParams.gunPoint = Make("Gun point", mount.transform, 0, -1, 6).transform;
		mount.SetActive(false);
		return weapon;
	}

	/// <summary>
	/// A 2-unit cube with a rigidbody, MissileExplosion and a Simplzturn moving it at 150 on z,
	/// five times the menu cruiser's 30; as a prefab, each shot is a copy of it.
	/// </summary>
	static Transform Projectile(string name, Transform explosion, bool large)
	{
		var shot = Solid(name, null, 0, 0, 0, 2, 2, 2);
		shot.AddComponent<Rigidbody>();
		var blast = shot.AddComponent<MissileExplosion>();
		blast.explosion = explosion;
		blast.large = large;
		shot.AddComponent<Simplzturn>().MoveSpeedZ = 150;
		return Engine.Prefab(shot.transform);
	}

	/// <summary>
	/// bullet decides the kind of car: with a bullet hole prefab it becomes a Military-tagged DDD
	/// car with a machine-gun turret, without one a plain PSI car.
	/// </summary>
	static Transform Traffic(string name, Transform spark, Transform bullet)
	{
		var car = Solid(name, null, 0, 0, 0, 4, 2, 8);
		car.layer = 9;
		var body = car.AddComponent<Rigidbody>();
		body.mass = 10;
		body.drag = 1;
		var ai = car.AddComponent<CarAINonRigid>();
		// Traffic wheels are plain transforms at x plus or minus 2 and z plus or minus 3, with no
		// WheelCollider or Wheel script.
		ai.wheels = new[] { Make("Wheel", car.transform, -2, -1, 3).transform, Make("Wheel", car.transform, 2, -1, 3).transform,
			Make("Wheel", car.transform, -2, -1, -3).transform, Make("Wheel", car.transform, 2, -1, -3).transform };
		ai.splashOffset = new Vector3(0, -1, -4);
		ai.lightOffset = new Vector3(0, 0, 4);
		ai.lightOffsetBack = new Vector3(0, 0, -4);
		Wreckage(car, spark);
		// bullet is tested as a Unity Object, so null counts as false.
		car.AddComponent<Branding>().brand = bullet ? brands.DDD : brands.PSI;
		if (bullet)
		{
			car.tag = "Military";
			var swivel = Make("Swivel", car.transform, 0, 1.5f, 0);
			var gunner = swivel.AddComponent<AIweapons>();
			gunner.swivel = swivel.transform;
			swivel.AddComponent<AudioSource>();
			var gun = gunner.weapon = swivel.AddComponent<Weapon>();
			gun.AI = true;
			gun.weaponType = types.machineGun;
			gun.machineGunParams.gunPoint = Make("Gun point", swivel.transform, 0, 0, 1).transform;
			gun.machineGunParams.hitObject = bullet;
			gun.machineGunParams.muzzleFlash = Add<Renderer>("Muzzle flash", swivel.transform);
			gun.machineGunParams.shotInterval = 0.1f;
			gun.machineGunParams.energyPerShot = 2;
			gun.machineGunParams.hitDamagePerShot = 4;
		}
		return Engine.Prefab(car.transform);
	}
}
