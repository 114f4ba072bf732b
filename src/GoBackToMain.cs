/*
 * Loads the scene at build index 1 whenever the left mouse button is pressed.
 */
using System;
using UnityEngine;

[Serializable]
public class GoBackToMain : MonoBehaviour
{
	public virtual void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Application.LoadLevel(1);
		}
	}
}
