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
		bool flag = this.specificMat;
		if (flag)
		{
			// The offset grows with time: at 2 s, a scrollX of 5 gives 10.
			float num = Time.time * this.scrollX;
			float num2 = Time.time * this.scrollY;
			Vector2 mainTextureOffset = new Vector2(num, num2);
			// Changes the shared material, so every renderer using it scrolls together. The other
			// branch gives this renderer its own copy.
			this.mat.mainTextureOffset = mainTextureOffset;
		}
		else
		{
			float num3 = Time.time * this.scrollX;
			float num4 = Time.time * this.scrollY;
			Vector2 mainTextureOffset2 = new Vector2(num3, num4);
			base.renderer.material.mainTextureOffset = mainTextureOffset2;
		}
	}
}
