using System;
using UnityEngine;

[Serializable]
public class Simplzturn : MonoBehaviour
{
	public float RotationSpeedX;
	public float RotationSpeedY;
	public float RotationSpeedZ;
	public float MoveSpeedX;
	public float MoveSpeedY;
	public float MoveSpeedZ;

	public virtual void Update()
	{
		// Speeds are in degrees and units per second, applied in local space, so movement follows
		// the current rotation.
		base.transform.Rotate(this.RotationSpeedX * Time.deltaTime, this.RotationSpeedY * Time.deltaTime, this.RotationSpeedZ * Time.deltaTime);
		base.transform.Translate(this.MoveSpeedX * Time.deltaTime, this.MoveSpeedY * Time.deltaTime, this.MoveSpeedZ * Time.deltaTime);
	}
}
