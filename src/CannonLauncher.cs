/*
 * Serializable settings for a projectile launcher, with defaults of one second between shots, 0.1
 * energy per shot and parent force on.
 */
using System;
using UnityEngine;

[Serializable]
public class CannonLauncher
{
	public Transform gunPoint;
	public Transform fired;
	public Renderer muzzleFlash;
	public float shotInterval;
	public float energyPerShot;
	public bool addParentForce;

	public CannonLauncher()
	{
		this.shotInterval = 1f;
		this.energyPerShot = 0.1f;
		this.addParentForce = true;
	}
}
