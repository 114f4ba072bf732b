/*
 * An instance with control set publishes its prefab references into static fields on Start. Every
 * other instance counts down timer, then spawns the shared explosion at its position. It then
 * removes itself, or if isPlayer, freezes time half a second later and removes itself.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class StaticExplosion : MonoBehaviour
{
	public bool control;
	public Transform explosion;
	[NonSerialized]
	public static Transform explosionPrefab;
	public Transform explosionLarge;
	[NonSerialized]
	public static Transform explosionPrefabLarge;
	public Transform SplashEffectSource;
	[NonSerialized]
	public static Transform splashEffect;
	public Transform LightEffectFront;
	public Transform LightEffectBack;
	[NonSerialized]
	public static Transform lightEffect;
	[NonSerialized]
	public static Transform lightEffectBack;
	public float timer;
	public bool isPlayer;

	public StaticExplosion()
	{
		this.timer = 0.2f;
	}
	public virtual void Start()
	{
		// The shared explosion prefab must be set by a control instance before any other
		// instance's timer runs out.
		if (control)
		{
			StaticExplosion.explosionPrefab = explosion;
			StaticExplosion.splashEffect = SplashEffectSource;
			StaticExplosion.lightEffect = LightEffectFront;
			StaticExplosion.lightEffectBack = LightEffectBack;
		}
	}

	public virtual void Update()
	{
		if (!control)
		{
			if (timer > 0f)
			{
				timer -= Time.deltaTime;
			}
			else
			{
				// Setting the timer to 500 keeps this branch from firing again on later frames
				// while StopTime is waiting.
				timer = 500f;
				Instantiate(explosionPrefab, transform.position, Quaternion.identity);
				if (isPlayer)
				{
					StartCoroutine("StopTime");
				}
				else
				{
					Destroy(gameObject);
				}
			}
		}
	}

	/// <summary>
	/// The half-second wait is in scaled time; afterwards the global time scale stays at 0 until
	/// something sets it back.
	/// </summary>
	public virtual IEnumerator StopTime()
	{
		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 0f;
		Destroy(gameObject);
		yield break;
	}
}
