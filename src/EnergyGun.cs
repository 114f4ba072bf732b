/*
 * Serializable settings for a gun that hits a target, with defaults of one second between shots,
 * 0.1 energy and 1 damage per shot.
 */
using System;
using UnityEngine;

[Serializable]
public class EnergyGun
{
	public Transform gunPoint;
	public Transform hitObject;
	public Renderer muzzleFlash;
	public float shotInterval;
	public float energyPerShot;
	public float hitDamagePerShot;

	public EnergyGun()
	{
		this.shotInterval = 1f;
		this.energyPerShot = 0.1f;
		this.hitDamagePerShot = 1f;
	}
}
