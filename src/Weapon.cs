/*
 * Drives one weapon: each LateUpdate refreshes the HUD label and energy bar, then fires from the
 * held key or, when AI is set, from AIfiring. Laser, MachineGun and Cannon are called together and
 * each acts only if weaponType matches, while Gun fires on a key press. Firing drains weaponPower,
 * idling recharges it, and every frame clamps it to 0..100 and counts down the shared shot timer.
 * Hits send Damage up the struck object's hierarchy.
 */
using UnityEngine;

[System.Serializable]
public class Weapon : MonoBehaviour {
	public types weaponType;
	public PowerBeam laserParams;
	public MachineGunPod machineGunParams;
	public EnergyGun gunParams;
	public CannonLauncher cannonParams;
	public EmptyBehaviour mineParams;
	/// <summary>
	/// Key name passed to Input.GetKey and GetKeyDown on the human-controlled path.
	/// </summary>
	public string key = "";
	/// <summary>
	/// Energy from 0 to 100; the HUD bar height and the laser colour are both derived from it.
	/// </summary>
	public float weaponPower = 100f;
	public float rechargePerSecond = 10f;
	public bool swivels;
	public float range = 20f;
	public Transform topHalf;
	/// <summary>
	/// Shot cooldown shared by machine gun, cannon and gun; a shot is allowed once it reaches zero
	/// or below.
	/// </summary>
	private float timer;
	private float flashAlpha;
	private float timer3;
	/// <summary>
	/// When set, the key is ignored and AIfiring decides whether RemoteFire runs.
	/// </summary>
	public bool AI;
	public bool AIfiring;
	public GUIText outputText;
	public GUITexture outputTexture;
	public virtual void LateUpdate()
	{
	string txt;
	float heightVal;
	Rect pixInset;
	// The HUD block runs only when a label is assigned, and then also uses outputTexture.
	if(outputText)
	{
		txt = "";
		if(weaponType == types.laser)
			txt += "Laser";
		if(weaponType == types.machineGun)
			txt += "Machine Gun";
		if(weaponType == types.gun)
			txt += "Gun";
		if(weaponType == types.cannon)
			txt += "Launcher";
		if(weaponType == types.mines)
			txt += "Mines";
		outputText.text = txt;
		// A FullEnergy preference of 1 refills the weapon every frame, so it never runs dry.
		if(PlayerPrefs.GetInt("FullEnergy") == 1)
			weaponPower = 100;
		// The bar is 82 pixels tall at full power; for example 50 energy gives 41.
		heightVal = weaponPower / 100 * 82;
		pixInset = outputTexture.pixelInset;
		pixInset.height = heightVal;
		outputTexture.pixelInset = pixInset;
	}
	// Each shot sets the muzzle flash's alpha to 1; it then falls by 10 per second.
	machineGunParams.muzzleFlash.material.SetColor("_TintColor", new Color(1f, 1f, 1f, flashAlpha));
		if(!AI)
		{
		if(swivels)
		{
			// The axis lies in -1..1, so with range 20 the top half yaws between -20 and 20
			// degrees, returning to 0 when released.
			float value = Input.GetAxis("Horizontal") * range;
			Vector3 rotationVal = topHalf.localEulerAngles;
			rotationVal.y = value;
			topHalf.localEulerAngles = rotationVal;
		}

		// While the key is held all three continuous weapons are called; the weaponType check
		// inside each means at most one fires.
		if(Input.GetKey(key))
		{
			Laser();
			MachineGun();
			Cannon();
		}
		else
		{
			// Recharge happens only on frames without the key held, and the laser beam collapses
			// onto its start point so it disappears.
			weaponPower += rechargePerSecond * Time.deltaTime;
			if(weaponType == types.laser)
			{
				laserParams.lineRenderer.SetPosition(0, laserParams.anchorStartPoint.position);
				laserParams.lineRenderer.SetPosition(1, laserParams.anchorStartPoint.position);
				if(laserParams.sparks)
					laserParams.sparks.enableEmission = false;
			}
		}
		// Gun is tied to the press frame, so holding the key fires it once; it still obeys the
		// timer.
		if(Input.GetKeyDown(key))
		{
			Gun();
		}
		}
	// The AI path mirrors the keyboard one, except Gun is never called.
	if(AI)
	{
		if(AIfiring)
		{
			RemoteFire();
		}
		else
		{
			weaponPower += rechargePerSecond * Time.deltaTime;
			if(weaponType == types.laser)
			{
				laserParams.lineRenderer.SetPosition(0, laserParams.anchorStartPoint.position);
				laserParams.lineRenderer.SetPosition(1, laserParams.anchorStartPoint.position);
				if(laserParams.sparks)
					laserParams.sparks.enableEmission = false;
			}
		}
	}
	// Clamping pins power at exactly 0 once drained, which the == 0 checks in Laser, MachineGun
	// and Gun rely on.
	weaponPower = Mathf.Clamp(weaponPower, 0, 100);
	timer -= Time.deltaTime;
	// timer counts down the shot interval; flashAlpha fades the flash ten times faster.
	flashAlpha -= Time.deltaTime * 10;
	}
	public virtual void RemoteFire() {
	Laser();
	MachineGun();
	Cannon();
	}
	public virtual void Laser() {
	RaycastHit hit = new RaycastHit();
	Color displayColor;
	if(weaponType == types.laser)
	{
		// Out of power: collapse the beam and stop sparks instead of firing.
		if(weaponPower == 0)
		{
			laserParams.lineRenderer.SetPosition(0, laserParams.anchorStartPoint.position);
			laserParams.lineRenderer.SetPosition(1, laserParams.anchorStartPoint.position);
			if(laserParams.sparks)
				laserParams.sparks.enableEmission = false;
			return;
		}
		laserParams.lineRenderer.SetPosition(0, laserParams.anchorStartPoint.position);
		// laser 
		if(Physics.Raycast(laserParams.anchorStartPoint.position, laserParams.anchorStartPoint.forward, out hit, laserParams.distance))
		{
			if(laserParams.sparks)
			{
				laserParams.sparks.enableEmission = true;
				laserParams.sparks.transform.position = hit.point;
			}
			laserParams.lineRenderer.SetPosition(1, hit.point);
			// Damage is scaled by deltaTime, so damagePerSecond is delivered per second of contact
			// regardless of frame rate.
			hit.transform.SendMessageUpwards("Damage", laserParams.damagePerSecond * Time.deltaTime, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			if(laserParams.sparks)
				laserParams.sparks.enableEmission = false;
			laserParams.lineRenderer.SetPosition(1, laserParams.anchorStartPoint.position + laserParams.anchorStartPoint.forward * laserParams.distance);
		}
		// Drain is per second too; any dip below zero is clamped at the end of LateUpdate.
		weaponPower -= Time.deltaTime * laserParams.drainPerSecond;
		// The lerp factor rises as energy falls: at 25 energy t is 0.75, three quarters of the way
		// to colorNoPower.
		displayColor = Color.Lerp(laserParams.colorFullPower, laserParams.colorNoPower, 1 - (weaponPower / 100));
		laserParams.lineRenderer.SetColors(displayColor, displayColor);
	}
	}

	public virtual void MachineGun() {
	RaycastHit hit;
	if(weaponType == types.machineGun)
	{
		if(weaponPower == 0)
			return;
		hit = new RaycastHit();
		if(Physics.Raycast(machineGunParams.gunPoint.position, machineGunParams.gunPoint.forward, out hit))
		{
			// A ray must hit something for a shot to be spent; a miss leaves timer and energy
			// untouched.
			if(timer <= 0)
			{
				Instantiate(machineGunParams.hitObject, hit.point, Quaternion.identity);
				flashAlpha = 1;
				timer = machineGunParams.shotInterval;
				weaponPower -= machineGunParams.energyPerShot;
				hit.transform.SendMessageUpwards("Damage", machineGunParams.hitDamagePerShot, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	}

	public virtual void Cannon() {
	Transform fired;
	if(weaponType == types.cannon && timer <= 0)
	{
		// Unlike the other weapons, the cannon refuses to fire unless a full shot's energy
		// remains.
		if(weaponPower < cannonParams.energyPerShot)
			return;
		// The projectile spawns with identity rotation and is then turned to face along the gun
		// point.
		fired = (Transform) Instantiate(cannonParams.fired, cannonParams.gunPoint.position, Quaternion.identity);
		fired.transform.forward = cannonParams.gunPoint.forward;
		// Optionally copies the root object's velocity so the shot keeps pace with the moving
		// vehicle.
		if(cannonParams.addParentForce)
			fired.rigidbody.velocity = transform.root.rigidbody.velocity;
		flashAlpha = 1;
		timer = cannonParams.shotInterval;
		weaponPower -= cannonParams.energyPerShot;
	}
	}

	public virtual void Gun() {
	RaycastHit hit;
	if(weaponType == types.gun)
	{
		if(weaponPower == 0)
			return;
		hit = new RaycastHit();
		if(Physics.Raycast(gunParams.gunPoint.position, gunParams.gunPoint.forward, out hit))
		{
			if(timer <= 0)
			{
				Instantiate(gunParams.hitObject, hit.point, Quaternion.identity);
				flashAlpha = 1;
				timer = gunParams.shotInterval;
				weaponPower -= gunParams.energyPerShot;
				hit.transform.SendMessageUpwards("Damage", gunParams.hitDamagePerShot, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	}

	public virtual void Mines() {
	RaycastHit hit;
	if(weaponType == types.machineGun)
	{
		if(weaponPower == 0)
			return;
		hit = new RaycastHit();
		// laser 
		if(Physics.Raycast(laserParams.anchorStartPoint.position, laserParams.anchorStartPoint.forward, out hit, laserParams.distance))
		{
		}
	}
	}
}
