/*
 * Scrolls a texture by setting its offset to elapsed time times scrollX and scrollY, so at 2
 * seconds with the defaults the offset is (10, 10). It uses the shared mat when specificMat is set
 * and otherwise this renderer's own material.
 */
using System;
using UnityEngine;

[Serializable]
public class Uvscroll : MonoBehaviour
{
	public float scrollX;
	public float scrollY;
	public float scrollSpeed;
	public bool specificMat;
	public Material mat;

	public Uvscroll()
	{
		this.scrollX = 5f;
		this.scrollY = 5f;
		this.scrollSpeed = 0.5f;
	}
	public virtual void Update()
	{
		if (specificMat)
		{
			mat.mainTextureOffset = new Vector2(Time.time * scrollX, Time.time * scrollY);
		}
		else
		{
			renderer.material.mainTextureOffset = new Vector2(Time.time * scrollX, Time.time * scrollY);
		}
	}
}
