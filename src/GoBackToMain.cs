using System;
using UnityEngine;

[Serializable]
public class GoBackToMain : MonoBehaviour
{
	/// <summary>
	/// Any left click loads scene 1, whatever was clicked.
	/// </summary>
	public virtual void Update()
	{
		bool mouseButtonDown = Input.GetMouseButtonDown(0);
		if (mouseButtonDown)
		{
			Application.LoadLevel(1);
		}
	}
}
