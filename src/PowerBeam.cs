/*
 * Serializable settings for a line-drawn beam: full- and no-power colours, start anchor, sparks,
 * and defaults of range 4, drain 10 and damage 100 per second.
 */
using System;
using UnityEngine;

[Serializable]
public class PowerBeam
{
	public LineRenderer lineRenderer;
	public Color colorFullPower;
	public Color colorNoPower;
	public Transform anchorStartPoint;
	public float distance;
	public float drainPerSecond;
	public float damagePerSecond;
	public ParticleSystem sparks;

	public PowerBeam()
	{
		this.distance = 4f;
		this.drainPerSecond = 10f;
		this.damagePerSecond = 100f;
	}
}
