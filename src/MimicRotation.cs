/*
 * On every physics step, sets this object's world rotation to the target's rotation.
 */
using System;
using UnityEngine;

[Serializable]
public class MimicRotation : MonoBehaviour
{
	public Transform target;

	public virtual void FixedUpdate()
	{
		transform.rotation = target.rotation;
	}
}
