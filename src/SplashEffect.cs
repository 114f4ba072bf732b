/*
 * Controls a splash particle effect. It is removed at quality level 2 or below. Otherwise it emits
 * only while the parent body moves faster than 10 units per second in rainy or heavy-rain weather.
 */
using System;
using UnityEngine;

[Serializable]
public class SplashEffect : MonoBehaviour
{
	public Rigidbody parentBody;

	public virtual void Start()
	{
	}
	public virtual void Update()
	{
		if (QualitySettings.GetQualityLevel() <= 2)
		{
			Destroy(gameObject);
		}
		if (parentBody.velocity.magnitude > 10f)
		{
			particleSystem.enableEmission = true;
		}
		else
		{
			particleSystem.enableEmission = false;
		}
		// This check runs last, so it turns emission off even when the speed check above turned it
		// on.
		if (Weather.type != conditions.rainy && Weather.type != conditions.heavyRain)
		{
			particleSystem.enableEmission = false;
		}
	}
}
