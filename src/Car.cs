/*
 * Drives the player car and fills its on-screen readout. Start scales speed, acceleration,
 * steering and armor from PlayerPrefs. TimeCalc, scheduled by Main, prepares the limit suffixes
 * and enables the chosen weapon. Each FixedUpdate builds the speed, clock, section and armor text
 * and ends the game when TrackGen.timeLimit passes. It then updates the boost meter and applies
 * drive, steering and braking to the Wheel arrays.
 */
using System;
using UnityEngine;

[Serializable]
public class Car : UnityEngine.MonoBehaviour
{
	public float speed = 4f;
	public float turningAngle = 2f;
	public float CoG = -2f;
	public float topSpeed = 500f;
	public UnityEngine.GUIText techincalOutput;
	public float boost = 100f;
	public float rechargePerSecond = 50f;
	public float burnPerFixed = 50f;
	public float boostPower = 5f;
	public UnityEngine.ParticleSystem boostSystem;
	public UnityEngine.GUITexture outputBoost;
	public UnityEngine.GameObject boostLamp;
	public UnityEngine.AudioSource alarm;
	private string limitOutput = string.Empty;
	private string limitOutputLength = string.Empty;
	public UnityEngine.GameObject[] weapons;
	public Wheel[] frontWheels;
	public Wheel[] backWheels;
	public virtual void TimeCalc()
	{
		// Subtracting 30 seconds before rounding: with a limit of 150, (150 - 30) / 60 gives 2
		// minutes and seconds becomes 150 - 120 = 30, shown as " / 2:30".
		int minutes = Mathf.RoundToInt((TrackGen.timeLimit - 30) / 60);
		int seconds = (int)(TrackGen.timeLimit - minutes * 60);
		// Limits above 100000 count as no limit and add no suffix; race length is handled the same
		// way.
		if (TrackGen.timeLimit > 100000)
		{
			limitOutput = string.Empty;
		}
		else
		{
			limitOutput = " / " + minutes + ":" + seconds;
		}
		if (TrackGen.lengthOfRace > 100000)
		{
			limitOutputLength = string.Empty;
		}
		else
		{
			limitOutputLength = " / " + (TrackGen.lengthOfRace + 5);
		}
		// A Weapon value of n enables weapons[n - 1]; 0 leaves all weapons off.
		if (UnityEngine.PlayerPrefs.GetInt("Weapon") != 0)
		{
			weapons[UnityEngine.PlayerPrefs.GetInt("Weapon") - 1].SetActive(true);
		}
	}
	public virtual void Start()
	{
		int PlayerSpeed = UnityEngine.PlayerPrefs.GetInt("PlayerSpeed");
		int PlayerAcc = UnityEngine.PlayerPrefs.GetInt("PlayerAccel");
		int PlayerSteering = UnityEngine.PlayerPrefs.GetInt("PlayerSteering");
		int PlayerArmor = UnityEngine.PlayerPrefs.GetInt("PlayerArmor");
		// Stats are scaled, then offset: PlayerSpeed 10 gives topSpeed 500 * 1 + 17 = 517,
		// PlayerAccel 10 gives speed 4 * 1 + 9 = 13, and PlayerSteering 5 gives turningAngle 2 * 1
		// + 200 = 202. A value of 0 leaves only the offset.
		float realSpeed = PlayerSpeed / 10f;
		float realAcc = PlayerAcc / 10f;
		float realSteering = PlayerSteering / 5f;
		topSpeed *= realSpeed;
		speed *= realAcc;
		turningAngle *= realSteering;
		topSpeed += 17;
		speed += 9;
		turningAngle += 200;
		// Each armor level doubles toughness; at level 4 every pass resets it to 500, so the
		// result is 500.
		for (int i = 0; i < PlayerArmor; i++)
		{
			((Health)GetComponent("Health")).toughness = ((Health)GetComponent("Health")).toughness * 2;
			if (PlayerArmor == 4)
			{
				((Health)GetComponent("Health")).toughness = 500;
			}
		}
		if (UnityEngine.PlayerPrefs.GetInt("FullWeight") != 0)
		{
			gameObject.rigidbody.mass = 100;
		}
		rigidbody.centerOfMass = new UnityEngine.Vector3(0, CoG, 0);
	}
	public virtual void Update()
	{
		if (UnityEngine.Input.GetKey("t"))
		{
			// The t key puts the car back at x 47, y 2.86, keeping its z position, with no
			// velocity and no rotation.
			rigidbody.velocity = UnityEngine.Vector3.zero;
			UnityEngine.Vector3 vec = transform.position;
			vec.x = 47;
			vec.y = 2.86f;
			transform.position = vec;
			transform.rotation = UnityEngine.Quaternion.identity;
		}
	}
	public virtual void FixedUpdate()
	{
		float speedFactor = Mathf.Abs(gameObject.rigidbody.velocity.z) + Mathf.Abs(gameObject.rigidbody.velocity.x);
		// drivePower falls as ground speed rises: with speed 13 and topSpeed 517, a speedFactor of
		// 51.7 gives 13 - 0.1 = 12.9.
		speedFactor = Mathf.Clamp(speedFactor, 0.001f, 10000000);
		float drivePower = speed - (speedFactor / topSpeed);
		int wholeSpeed = (int)gameObject.rigidbody.velocity.magnitude;
		int minutes = Mathf.RoundToInt((UnityEngine.Time.timeSinceLevelLoad - 30) / 60);
		int seconds = (int)(UnityEngine.Time.timeSinceLevelLoad - minutes * 60);
		int health = (int)((Health)GetComponent("Health")).totalHealth;
		// Each section is 260 units of z; the +2 offset makes z = 0 read as section 2.
		int sections = Mathf.RoundToInt(transform.position.z / 260) + 2;
		techincalOutput.text = string.Empty + wholeSpeed + "Mps";
		techincalOutput.text = techincalOutput.text + "\n";
		// In the last 10 seconds before the limit the clock turns red and the alarm starts.
		if (TrackGen.timeLimit - 10 < UnityEngine.Time.timeSinceLevelLoad)
		{
			techincalOutput.text = techincalOutput.text + "<color=red>" + minutes + ":" + seconds + limitOutput + "</color>";
			if (!alarm.isPlaying)
			{
				alarm.Play();
			}
		}
		else
		{
			techincalOutput.text = techincalOutput.text + string.Empty + minutes + ":" + seconds + limitOutput;
		}
		if (TrackGen.timeLimit < UnityEngine.Time.timeSinceLevelLoad)
		{
			EndGameTrigger.texts = "Ran Out Of Time!\nGame Over!";
			// Setting timeScale to 0 freezes the game once the limit is passed.
			UnityEngine.Time.timeScale = 0;
		}
		techincalOutput.text = techincalOutput.text + "\n";
		techincalOutput.text = techincalOutput.text + string.Empty + sections + limitOutputLength + " sections";
		techincalOutput.text = techincalOutput.text + "\n";
		techincalOutput.text = techincalOutput.text + string.Empty + health + "% armor";
		// A drivePower of 12.9 gives pitch 1 - 0.645 = 0.355, inside the 0.2 to 0.45 clamp.
		audio.pitch = 1 - drivePower / 20;
		audio.pitch = Mathf.Clamp(audio.pitch, 0.2f, 0.45f);
		if (UnityEngine.Input.GetButton("Boost"))
		{
			// Boost drains by burnPerFixed each physics step while the button is held. Above 5 it
			// drives with topSpeed multiplied by boostPower, and Drive is then called a second
			// time further down.
			boost -= burnPerFixed;
			if (boost > 5)
			{
				boostSystem.enableEmission = true;
				boostLamp.SetActive(true);
				UnityEngine.Vector3 forw = transform.forward;
				forw.y = 0;
				drivePower = speed - (speedFactor / (topSpeed * boostPower));
				Drive(drivePower);
			}
			else
			{
				boostLamp.SetActive(false);
				boostSystem.enableEmission = false;
				boostSystem.transform.audio.Stop();
			}
			if (boost > 5 && !boostSystem.transform.audio.isPlaying)
			{
				boostSystem.transform.audio.Play();
			}
		}
		else
		{
			// At or above nine times topSpeed the meter gets extra charge. It gains five times the
			// rate when x is below 0, and twenty times the rate for each side where a ray within 5
			// units hits something whose root is on layer 9.
			if (wholeSpeed >= topSpeed * 9)
			{
				if (transform.position.x < 0)
				{
					boost += rechargePerSecond * 5;
				}
				if (wholeSpeed >= topSpeed * 9)
				{
					UnityEngine.RaycastHit hit = new UnityEngine.RaycastHit();
					if (UnityEngine.Physics.Raycast(transform.position, transform.right, out hit, 5) && hit.transform.root.gameObject.layer == 9)
					{
						boost += rechargePerSecond * 20;
					}
					if (UnityEngine.Physics.Raycast(transform.position, -transform.right, out hit, 5) && hit.transform.root.gameObject.layer == 9)
					{
						boost += rechargePerSecond * 20;
					}
				}
			}
			// rechargePerSecond is added once per physics step, not scaled by time.
			boost += rechargePerSecond;
			boostLamp.SetActive(false);
			boostSystem.enableEmission = false;
			boostSystem.transform.audio.Stop();
		}
		if (UnityEngine.PlayerPrefs.GetInt("FullEnergyB") == 1)
		{
			boost = 100;
		}
		// The clamp keeps boost between 0 and 100; the bar is 118 pixels wide when full, so a
		// boost of 50 draws 59 pixels.
		boost = Mathf.Clamp(boost, 0, 100);
		float width = (boost / 100) * 118;
		UnityEngine.Rect rect = outputBoost.pixelInset;
		rect.width = width;
		outputBoost.pixelInset = rect;
		Drive(drivePower);
		Steer();
		if (UnityEngine.Input.GetButton("Jump"))
		{
			Braking();
		}
		// Pulling back brakes only while the first rear wheel turns faster than 2 rpm; below that,
		// only Drive acts on the negative input.
		if (UnityEngine.Input.GetAxisRaw("Vertical") == -1 && backWheels[0] && !((backWheels[0].transform.GetComponent(typeof(UnityEngine.WheelCollider)) as UnityEngine.WheelCollider).rpm <= 2))
		{
			Braking();
		}
	}
	public virtual void Steer()
	{
		foreach (Wheel wheel in frontWheels)
		{
			// Steering shrinks with speed: turningAngle 202 at full input and speedFactor 20 gives
			// 10.1. Holding Jump doubles it to 20.2 and widens the clamp to ±40.
			float speedFactor = Mathf.Abs(gameObject.rigidbody.velocity.z) + Mathf.Abs(gameObject.rigidbody.velocity.x);
			float turn = 0;
			if (speedFactor < 1)
			{
				turn = UnityEngine.Input.GetAxis("Horizontal") * turningAngle;
			}
			else
			{
				turn = UnityEngine.Input.GetAxis("Horizontal") * turningAngle / speedFactor;
			}
			if (!UnityEngine.Input.GetButton("Jump"))
			{
				turn = Mathf.Clamp(turn, -20, 20);
			}
			else
			{
				turn = Mathf.Clamp(turn * 2, -40, 40);
			}
			wheel.SetTurning(turn);
		}
	}
	public virtual void Drive(float power)
	{
		foreach (Wheel wheel in backWheels)
		{
			// Force is the Vertical input times speed times power, so throttle is scaled both by
			// acceleration and by the drivePower passed in.
			wheel.AddWheelForce(UnityEngine.Input.GetAxis("Vertical") * speed * power);
		}
	}
	public virtual void Braking()
	{
		foreach (Wheel wheel in backWheels)
		{
			// Every wheel brakes with twenty times speed, for example 260 at speed 13.
			wheel.Brake(speed * 20);
		}
		foreach (Wheel wheel in frontWheels)
		{
			wheel.Brake(speed * 20);
		}
	}
	public virtual void Main()
	{
		// TimeCalc runs 0.1 seconds after Main is called.
		Invoke("TimeCalc", 0.1f);
	}
}
