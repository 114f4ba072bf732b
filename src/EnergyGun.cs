using System;
using UnityEngine;

/// <summary>
/// Plain data with no behaviour of its own; defaults apply until overwritten.
/// </summary>
[Serializable]
public class EnergyGun
{
	public Transform gunPoint;
	public Transform hitObject;
	public Renderer muzzleFlash;
	public float energyPerShot;

	public EnergyGun()
	{
		this.energyPerShot = 0.1f;
	}
}
