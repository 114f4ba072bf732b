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
		this.origRot = base.transform.localRotation;
	}

	public virtual void Update()
	{
		// Starts from the saved rotation every frame, so the offset never accumulates.
		base.transform.localRotation = this.origRot;
		float num = 0f;
		float num2 = 0f;
		// Screen.width / 2 is integer division: a width of 801 gives 400.
		float num3 = Input.mousePosition.x - (float)(Screen.width / 2);
		float num4 = (float)Screen.height - ((float)(Screen.height / 2) + Input.mousePosition.y);
		num = num3 * this.sensitivity;
		num2 = num4 * this.sensitivity;
		base.transform.Rotate(num2, num, 0f);
	}
}
