/*
 * Pressing R reloads the current scene and sets the time scale to 1, since the time scale is
 * global and survives the reload.
 */
using System;
using UnityEngine;

[Serializable]
public class Restart : MonoBehaviour
{
	public virtual void Update()
	{
		if (Input.GetKeyDown("r"))
		{
			Application.LoadLevel(Application.loadedLevel);
			Time.timeScale = 1f;
		}
	}
}
