/*
 * Shows a disclaimer with the game paused and unpauses it on the first click. After a delay of
 * timer seconds, or on a click once started is set, it loads scene 6 if "HasPlayedBefore" is unset
 * and scene 1 otherwise.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class IntroSwitch : MonoBehaviour
{
	public float timer;
	public bool started;
	public GameObject disclaimer;

	public IntroSwitch()
	{
		this.timer = 5f;
	}
	public virtual void Start()
	{
		// WaitForSeconds in Main counts scaled time, so the timer countdown only begins once the
		// click sets the time scale back to 1.
		Time.timeScale = 0f;
	}

	public virtual void Update()
	{
		if (!started)
		{
			if (Input.GetMouseButtonDown(0))
			{
				Destroy(disclaimer);
				Time.timeScale = 1f;
			}
		}
		else
		{
			if (Input.GetMouseButtonDown(0))
			{
				SwitchLevel();
			}
		}
	}

	public virtual void SwitchLevel()
	{
		if (PlayerPrefs.GetInt("HasPlayedBefore") == 0)
		{
			Application.LoadLevel(6);
		}
		else
		{
			Application.LoadLevel(1);
		}
	}

	public virtual IEnumerator Main()
	{
		yield return new WaitForSeconds(timer);
		SwitchLevel();
		yield break;
	}
}
