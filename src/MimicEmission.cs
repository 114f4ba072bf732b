/*
 * Each frame, turns this object's particle emission on or off to match the target particle system.
 */
using System;
using UnityEngine;

[Serializable]
public class MimicEmission : MonoBehaviour
{
	public ParticleSystem target;

	public virtual void Update()
	{
		particleSystem.enableEmission = target.enableEmission;
	}
}
