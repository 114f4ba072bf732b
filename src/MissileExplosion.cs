/*
 * On any collision, removes the missile and spawns an explosion where it was. A root on layer 9
 * that it hits is destroyed. A large missile also sends Damage 1E+14 to every layer-9 root within
 * 4000 units, except roots named "Car".
 */
using System;
using UnityEngine;

[Serializable]
public class MissileExplosion : MonoBehaviour
{
	public Transform explosion;
	public bool large;

	public virtual void OnCollisionEnter(Collision other)
	{
		// Destroy takes effect at the end of the frame, so the position used below is still the
		// missile's.
		Destroy(gameObject);
		Instantiate(explosion, transform.position, Quaternion.identity);
		if (other.transform.root.gameObject.layer == 9)
		{
			Destroy(other.transform.root.gameObject);
		}
		if (large)
		{
			// A root with several colliders in range gets the Damage message once for each
			// collider.
			foreach (Collider collider in Physics.OverlapSphere(transform.position, 4000f))
			{
				if (collider.transform.root.gameObject.layer == 9 && collider.transform.root.name != "Car")
				{
					collider.transform.root.SendMessage("Damage", 1E+14f);
				}
			}
		}
	}
}
