/*
 * Removes the hint object on any key, the "Fire" button or any of the three mouse buttons. It is
 * also removed on any frame where Settings.showHints is false.
 */
using System;
using UnityEngine;

[Serializable]
public class Showhint : MonoBehaviour
{
	public virtual void Update()
	{
		if (Input.anyKeyDown)
		{
			Destroy(gameObject);
		}
		if (Input.GetButton("Fire"))
		{
			Destroy(gameObject);
		}
		if (Input.GetMouseButtonDown(0))
		{
			Destroy(gameObject);
		}
		if (Input.GetMouseButtonDown(1))
		{
			Destroy(gameObject);
		}
		if (Input.GetMouseButtonDown(2))
		{
			Destroy(gameObject);
		}
		if (!Settings.showHints)
		{
			Destroy(gameObject);
		}
	}
}
