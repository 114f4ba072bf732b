/*
 * On Start, sets the global time scale back to 1, so a scene loaded while paused starts running.
 */
using System;

[Serializable]
public class ResetTimescale : UnityEngine.MonoBehaviour
{
	public virtual void Start()
	{
		UnityEngine.Time.timeScale = 1f;
	}

}
