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
		// Quality level 2 or lower removes the effect, but the rest of this frame still runs.
		bool flag = QualitySettings.GetQualityLevel() <= 2;
		if (flag)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		bool flag2 = this.parentBody.velocity.magnitude > 10f;
		if (flag2)
		{
			base.particleSystem.enableEmission = true;
		}
		else
		{
			base.particleSystem.enableEmission = false;
		}
		// Emission needs both speed over 10 and rain or heavy rain; this check overrides the speed
		// result.
		bool flag3 = Weather.type != conditions.rainy && Weather.type != conditions.heavyRain;
		if (flag3)
		{
			base.particleSystem.enableEmission = false;
		}
	}
}
