/*
 * Aims an AI car's weapon swivel at a target and switches the weapon's AI firing on and off.
 * FindNewTarget picks a random object from FindAllCarsInDistance, which gathers the Player-tagged
 * object and every Military-tagged object within searchDistance. Update turns the swivel toward
 * that target and picks a new one whenever the target is gone. AlternateCharge allows firing only
 * while the root's CarAINonRigid dangerLevel is 3.
 */
using System;
using UnityScript.Lang;

[Serializable]
public class AIweapons : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform swivel;
	public UnityEngine.Transform currentTarget;
	public float searchDistance = 400f;
	public Weapon weapon;
	public int aggression;
	public virtual void Start()
	{
		aggression = UnityEngine.PlayerPrefs.GetInt("AIAgression");
		FindNewTarget();
	}
	public virtual void Update()
	{
		if ((bool)currentTarget)
		{
			swivel.LookAt(currentTarget);
		}
		else
		{
			FindNewTarget();
		}
	}
	public virtual void AlternateCharge()
	{
		// Any dangerLevel other than 3 forces firing off; at 3 each call flips it, starting the
		// sound when firing begins and stopping it when firing ends.
		if (((CarAINonRigid)transform.root.gameObject.GetComponent(typeof(CarAINonRigid))).dangerLevel != 3)
		{
			weapon.AIfiring = false;
		}
		else
		{
			if (!weapon.AIfiring)
			{
				audio.Play();
			}
			else
			{
				audio.Stop();
			}
			weapon.AIfiring = !weapon.AIfiring;
		}
	}
	public virtual void FindNewTarget()
	{
		UnityEngine.GameObject[] cars = FindAllCarsInDistance(searchDistance);
		if (cars == null || cars.Length == 0)
		{
			return;
		}
		// Range with ints excludes the upper bound, so any index from 0 to Length - 1 can be
		// chosen.
		UnityEngine.GameObject target = cars[UnityEngine.Random.Range(0, cars.Length)];
		currentTarget = target.transform;
	}
	public virtual UnityEngine.GameObject[] FindAllCarsInDistance(float distance)
	{
		UnityScript.Lang.Array ary = new UnityScript.Lang.Array();
		int i = 0;
		UnityEngine.GameObject player = UnityEngine.GameObject.FindWithTag("Player");
		UnityEngine.GameObject[] cars = UnityEngine.GameObject.FindGameObjectsWithTag("Military");
		ary.Add(player);
		// Returns null when nothing is tagged Military, so the player alone is never returned as a
		// target.
		if (cars.Length == 0)
		{
			return null;
		}
		i = 0;
		while (i < cars.Length)
		{
			ary.Add(cars[i]);
			i++;
		}
		if (ary.length > 0)
		{
			i = 0;
			// The index advances only when nothing is removed, because RemoveAt shifts the next
			// entry into slot i.
			while (i < ary.length)
			{
				if (UnityEngine.Vector3.Distance(transform.position, ((UnityEngine.GameObject)ary[i]).transform.position) > distance)
				{
					ary.RemoveAt(i);
				}
				else
				{
					i++;
				}
			}
			UnityEngine.GameObject[] targetsArray = new UnityEngine.GameObject[ary.length];
			i = 0;
			while (i < ary.length)
			{
				targetsArray[i] = (UnityEngine.GameObject)ary[i];
				i++;
			}
			return targetsArray;
		}
		return null;
	}
	public virtual void Main()
	{
		InvokeRepeating("FindNewTarget", 1f, UnityEngine.Random.Range(0f, 5f));
		InvokeRepeating("AlternateCharge", 1f, UnityEngine.Random.Range(0f, 5f));
	}
}
