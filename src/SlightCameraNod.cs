/*
 * Tilts the camera by how far the mouse is from the screen centre, measured from the local
 * rotation saved on Start.
 */
using System;
using UnityEngine;

[Serializable]
public class SlightCameraNod : MonoBehaviour
{
	public float sensitivity;
	public Quaternion origRot;

	public SlightCameraNod()
	{
		this.sensitivity = 10f;
	}
	public virtual void Start()
	{
		origRot = transform.localRotation;
	}

	public virtual void Update()
	{
		// Going back to the saved rotation first keeps the offsets from adding up frame after
		// frame.
		transform.localRotation = origRot;
		float yaw = (Input.mousePosition.x - Screen.width / 2) * sensitivity;
		// This equals height/2 minus the mouse y. On a 600-pixel-high screen with the mouse at
		// y=200 and sensitivity 10, it gives a pitch of 1000.
		float pitch = (Screen.height - (Screen.height / 2 + Input.mousePosition.y)) * sensitivity;
		transform.Rotate(pitch, yaw, 0f);
	}
}
