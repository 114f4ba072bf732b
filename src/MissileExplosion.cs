using System;
using UnityEngine;

[Serializable]
public class MissileExplosion : MonoBehaviour
{
	public Transform explosion;
	public bool large;

	public virtual void OnCollisionEnter(Collision other)
	{
		// Destroy takes effect at the end of the frame, so the position used below is still valid.
		UnityEngine.Object.Destroy(base.gameObject);
		UnityEngine.Object.Instantiate(this.explosion, base.transform.position, Quaternion.identity);
		bool flag = other.transform.root.gameObject.layer == 9;
		if (flag)
		{
			UnityEngine.Object.Destroy(other.transform.root.gameObject);
		}
		bool flag2 = this.large;
		if (flag2)
		{
			// A large blast sends Damage to every layer-9 root within 4000 units except one named
			// "Car". A root with several colliders gets one message per collider.
			float radius = 4000f;
			Vector3 position = base.transform.position;
			Collider[] array = Physics.OverlapSphere(position, radius);
			int i = 0;
			Collider[] array2 = array;
			int num = array2.Length;
			while (i < num)
			{
				Collider collider = array2[i];
				bool flag3 = collider.transform.root.gameObject.layer == 9 && collider.transform.root.transform.name != "Car";
				if (flag3)
				{
					collider.transform.root.SendMessage("Damage", 1E+14f);
				}
				i++;
			}
		}
	}
}
