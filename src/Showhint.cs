using System;
using UnityEngine;

[Serializable]
public class Showhint : MonoBehaviour
{
	/// <summary>
	/// Removed on any key, held Fire, or any mouse click, and at once when hints are turned off.
	/// </summary>
	public virtual void Update()
	{
		bool anyKeyDown = Input.anyKeyDown;
		if (anyKeyDown)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		bool button = Input.GetButton("Fire");
		if (button)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		bool mouseButtonDown = Input.GetMouseButtonDown(0);
		if (mouseButtonDown)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		bool mouseButtonDown2 = Input.GetMouseButtonDown(1);
		if (mouseButtonDown2)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		bool mouseButtonDown3 = Input.GetMouseButtonDown(2);
		if (mouseButtonDown3)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		bool flag = !Settings.showHints;
		if (flag)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
