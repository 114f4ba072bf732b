/*
 * Keeps the player's money in the static cash field, backed by the "PlayerMoney" preference, and
 * shows it in a GUIText each frame. Start seeds default colours, money, volume and the played flag
 * on the first run, then loads hints, volume and cash. ReloadCash reads the stored money back into
 * cash.
 */
using System;
using UnityEngine;

[Serializable]
public class GlobalMoney : MonoBehaviour
{
	public GUIText CashText;
	[NonSerialized]
	public static int cash = 10;
	[NonSerialized]
	public static int currentLevel;

	public virtual void Start()
	{
		// GetInt returns 0 for a key that was never set, so this block runs only until the flag
		// has been written once.
		if (PlayerPrefs.GetInt("HasPlayedBefore") == 0)
		{
			PlayerPrefs.SetFloat("HullR", 0.1f);
			PlayerPrefs.SetFloat("HullG", 0.1f);
			PlayerPrefs.SetFloat("HullB", 0.1f);
			PlayerPrefs.SetFloat("StarR", 0.7f);
			PlayerPrefs.SetFloat("StarG", 0.7f);
			PlayerPrefs.SetFloat("StarB", 0.7f);
			PlayerPrefs.SetInt("HasPlayedBefore", 1);
			PlayerPrefs.SetInt("PlayerMoney", 100);
			ReloadCash();
			PlayerPrefs.SetFloat("AudioVol", 1f);
		}
		// A stored 0, which includes an unset key, means hints are shown; any other value hides
		// them.
		if (PlayerPrefs.GetInt("showHints") == 0)
		{
			Settings.showHints = true;
		}
		else
		{
			Settings.showHints = false;
		}
		AudioListener.volume = PlayerPrefs.GetFloat("AudioVol");
		cash = PlayerPrefs.GetInt("PlayerMoney");
	}

	public virtual void Update()
	{
		// Holding M while pressing Y adds 5000 to the stored money, and ReloadCash then applies
		// the upper limit.
		if (Input.GetKey("m") && Input.GetKeyDown("y"))
		{
			PlayerPrefs.SetInt("PlayerMoney", cash + 5000);
			ReloadCash();
		}
		CashText.text = string.Empty + cash;
	}

	public static void ReloadCash()
	{
		cash = PlayerPrefs.GetInt("PlayerMoney");
		// The value is kept between 0 and 10,000,000 and written back, so the stored money stays
		// in that range too.
		cash = Mathf.Clamp(cash, 0, 10000000);
		PlayerPrefs.SetInt("PlayerMoney", cash);
	}
}
