/*
 * Tests weapons, damage and wrecks inside a race. Armed saves a weapon index and returns the one
 * live Weapon, Parked places a disabled traffic car to act as a target, and Count counts live
 * objects by name. Each test fires with the f key and then checks targets, energy and the spawned
 * effects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests : Play
{
	/// <summary>
	/// The 0.2-second wait lets the race create the car's weapon before the single Weapon is looked
	/// up.
	/// </summary>
	static Weapon Armed(int weapon)
	{
		PlayerPrefs.SetInt("Weapon", weapon);
		Race();
		Do("wait", "0.2");
		return Engine.Live<Weapon>().Single();
	}

	/// <summary>
	/// Disabling the AI keeps the target parked where it was placed, so it can be hit.
	/// </summary>
	static Health Parked(int lane, float z)
	{
		var car = Traffic(lane, z, 1);
		car.enabled = false;
		return car.GetComponent<Health>();
	}

	static int Count(string name) => Engine.Live<Transform>().Count(t => t.name == name);

	[Fact]
	public void MissileFliesAheadAndDestroysTheCarItHits()
	{
		var launcher = Armed(1);
		var target = Parked(4, 50);
		Do("hold", "f");
		Do("wait", "0.5");
		// One missile destroys the car 50 ahead, leaves one explosion and uses 10 of the
		// launcher's 100 energy.
		Assert.False(target);
		Assert.Equal(1, Count("Explosion(Clone)"));
		Assert.Equal(90, launcher.weaponPower, 3);
		Assert.True(Shows("Missile Launcher energy: Launcher"));
	}

	[Fact]
	public void LaserDrainsAndRedsWhileItBurnsThenRechargesUnlessFullEnergyKeepsItFull()
	{
		var laser = Armed(2);
		var target = Parked(4, 60);
		Do("hold", "f");
		Do("wait", "2");
		// Two seconds of laser fire drain the energy from 100 to 80. The target loses four times
		// that drain: 100 - 4 × 20 = 20 health left.
		Assert.Equal(100 - 4 * (100 - laser.weaponPower), target.totalHealth, 2);
		Assert.Equal(56, laser.laserParams.lineRenderer.positions[1].z, 3);
		Assert.Equal(80, laser.weaponPower, 0);
		// The beam's end colour moves toward colorNoPower as energy falls. The bar height at 80
		// energy is 0.8 × 82 = 65.6.
		Assert.Equal(Color.Lerp(laser.laserParams.colorFullPower, laser.laserParams.colorNoPower, 1 - laser.weaponPower / 100), laser.laserParams.lineRenderer.endColor);
		Assert.Equal(laser.weaponPower / 100 * 82, laser.outputTexture.pixelInset.height, 0);
		Do("release", "f");
		Do("wait", "1");
		// One second off the trigger recharges the laser from 80 to 90. FullEnergy then keeps it
		// at 100 while firing.
		Assert.Equal(90, laser.weaponPower, 0);
		PlayerPrefs.SetInt("FullEnergy", 1);
		Do("hold", "f");
		Do("wait", "1");
		Assert.Equal(100, laser.weaponPower, 0);
	}

	[Fact]
	public void BombBlastWrecksEveryCarButThePlayer()
	{
		Armed(3);
		var hit = Parked(4, 50);
		// The bomb destroys the car that is hit and drops the near and far cars to 0 health, while
		// the player keeps full health.
		var near = Parked(7, 300);
		var far = Parked(-3, 3000);
		Do("key", "f");
		Do("wait", "0.5");
		Assert.False(hit);
		Assert.Equal(new[] { 0f, 0 }, new[] { near.totalHealth, far.totalHealth });
		Assert.Equal(100, Player.GetComponent<Health>().totalHealth);
	}

	[Fact]
	public void CannonNeedsAFullShotsEnergy()
	{
		var launcher = Armed(1);
		// The energy is set below the 10 that a missile uses and recharge is stopped, so holding
		// fire launches nothing.
		launcher.weaponPower = 9;
		launcher.rechargePerSecond = 0;
		Do("hold", "f");
		Do("wait", "0.5");
		Assert.Empty(Engine.Live<MissileExplosion>());
	}

	[Fact]
	public void GunShootsOncePerPressForItsDamage()
	{
		var gun = Armed(1);
		gun.weaponType = types.gun;
		gun.gunParams.gunPoint = gun.cannonParams.gunPoint;
		gun.gunParams.hitObject = Engine.Live<Health>().First().spark;
		gun.gunParams.hitDamagePerShot = 50;
		var target = Parked(4, 60);
		// A single key press fires one shot. It leaves one spark, and the target's health reads
		// 95.
		Do("key", "f");
		Do("wait", "2");
		Assert.Equal(95, target.totalHealth);
		Assert.Equal(1, Count("Spark(Clone)"));
	}

	[Fact]
	public void MachineGunHitsOncePerShotInterval()
	{
		var gun = Armed(1);
		gun.weaponType = types.machineGun;
		var bullets = gun.machineGunParams;
		bullets.gunPoint = gun.cannonParams.gunPoint;
		bullets.hitObject = Engine.Live<Health>().First().spark;
		bullets.shotInterval = 0.1f;
		bullets.hitDamagePerShot = 10;
		var target = Parked(4, 60);
		Do("hold", "f");
		// 0.96 seconds at a 0.1-second interval give 10 shots and 10 sparks. The target loses 10
		// health and the gun loses 1 energy.
		Do("wait", "0.96");
		Assert.Equal(10, Count("Spark(Clone)"));
		Assert.Equal(90, target.totalHealth, 3);
		Assert.Equal(99, gun.weaponPower, 3);
	}

	[Theory]
	[InlineData(3, true)]
	[InlineData(2, false)]
	public void MilitaryTrafficShootsOnlyAtDangerThree(int danger, bool fires)
	{
		// The fixed seed keeps the military car's firing the same between runs. Its aggression
		// copies the danger level, and only danger 3 makes bullet holes and damages the player.
		Random.seed = 3;
		Race(aggression: danger);
		var military = Traffic(4, -30, danger, 1);
		military.enabled = false;
		Do("wait", "3");
		Assert.Equal(danger, ((AIweapons)military.GetComponentsInChildren(typeof(AIweapons))[0]).aggression);
		Assert.Equal(fires, Count("Bullet Hole(Clone)") > 0);
		Assert.Equal(fires, Player.GetComponent<Health>().totalHealth < 100);
	}

	[Fact]
	public void TargetSearchKeepsThePlayerAndMilitaryCarsWithinItsDistance()
	{
		Race();
		var gunner = (AIweapons)Traffic(4, -30, 3, 1).GetComponentsInChildren(typeof(AIweapons))[0];
		var far = Traffic(4, 900, 3, 1);
		// At range 400 the search returns the player, named "Car", and one military car. The car
		// at z 900 is found only at range 1000.
		Assert.Equal(new[] { "Car", "Military Car(Clone)" }, gunner.FindAllCarsInDistance(400).Select(car => car.name));
		Assert.Contains(far.gameObject, gunner.FindAllCarsInDistance(1000));
	}

	[Theory]
	[InlineData(50, 5)]
	[InlineData(15, 0)]
	public void CrashesAbove20CostArmorByToughness(float speed, float loss)
	{
		Race();
		// A crash at speed 50 takes 5 health from both cars, while 15 is below the threshold of 20
		// and costs nothing.
		var other = Parked(4, 20);
		Player.rigidbody.velocity = new Vector3(0, 0, speed);
		Player.rigidbody.drag = 0;
		Do("wait", "1");
		Assert.Equal(100 - loss, Player.GetComponent<Health>().totalHealth, 3);
		Assert.Equal(100 - loss, other.totalHealth, 3);
	}

	[Fact]
	public void DestroyedCarBreaksIntoPiecesThatExplode()
	{
		Race();
		var car = Parked(4, 100);
		// Wreck pieces lose their parent and move to layer 8, then are destroyed within 0.5
		// seconds, leaving two explosions.
		var pieces = car.explosionBodies;
		car.SendMessage("Damage", 1000f);
		Do("wait", "0.1");
		Assert.All(pieces, piece => Assert.Equal((null, 8), (piece.parent, piece.gameObject.layer)));
		Assert.True(car.explosionParticles[0].gameObject.activeSelf);
		Do("wait", "0.5");
		Assert.All(pieces, piece => Assert.False(piece));
		Assert.Equal(2, Count("Explosion(Clone)"));
	}

	[Fact]
	public void PlayersWreckFreezesTimeOutOfHealthUntilAKeyLeaves()
	{
		Race();
		// The out-of-health text is not shown at 3.7 seconds but is shown by 4.7. Time then
		// freezes, and Return goes back to level 2.
		Player.SendMessage("Damage", 1000f);
		Do("wait", "3.7");
		Assert.False(Shows("Out of health!"));
		Do("wait", "1");
		Assert.True(Shows("End text: Out of health! | Game Over"));
		Do("wait", "1");
		Assert.Equal(0, Time.timeScale);
		Do("key", "return");
		Assert.Equal(2, Application.loadedLevel);
	}
}
