/*
 * Each frame, rotates the object in degrees per second and moves it in local units per second on
 * each axis. Both are scaled by deltaTime, so a RotationSpeedY of 90 turns a quarter circle each
 * second.
 */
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
		transform.Rotate(RotationSpeedX * Time.deltaTime, RotationSpeedY * Time.deltaTime, RotationSpeedZ * Time.deltaTime);
		transform.Translate(MoveSpeedX * Time.deltaTime, MoveSpeedY * Time.deltaTime, MoveSpeedZ * Time.deltaTime);
	}
}
