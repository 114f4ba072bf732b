using System;
using UnityEngine;

/// <summary>
/// Shows cash on screen. The stored value is PlayerPrefs "PlayerMoney"; cash is reloaded from it in
/// Start, replacing the initial 10.
/// </summary>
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
		// First run only: seeds colours, money 100 and volume, then marks the player as returning.
		bool flag = PlayerPrefs.GetInt("HasPlayedBefore") == 0;
		if (flag)
		{
			PlayerPrefs.SetFloat("HullR", 0.1f);
			PlayerPrefs.SetFloat("HullG", 0.1f);
			PlayerPrefs.SetFloat("HullB", 0.1f);
			PlayerPrefs.SetFloat("StarR", 0.7f);
			PlayerPrefs.SetFloat("StarG", 0.7f);
			PlayerPrefs.SetFloat("StarB", 0.7f);
			PlayerPrefs.SetInt("HasPlayedBefore", 1);
			PlayerPrefs.SetInt("PlayerMoney", 100);
			GlobalMoney.ReloadCash();
			PlayerPrefs.SetFloat("AudioVol", 1f);
		}
		// A stored 0, including a missing key, turns hints on.
		bool flag2 = PlayerPrefs.GetInt("showHints") == 0;
		if (flag2)
		{
			Settings.showHints = true;
		}
		else
		{
			Settings.showHints = false;
		}
		AudioListener.volume = PlayerPrefs.GetFloat("AudioVol");
		GlobalMoney.cash = PlayerPrefs.GetInt("PlayerMoney");
	}

	public virtual void Update()
	{
		// Holding M and pressing Y adds 5000; ReloadCash then applies the clamp.
		bool flag = Input.GetKey("m") && Input.GetKeyDown("y");
		if (flag)
		{
			PlayerPrefs.SetInt("PlayerMoney", GlobalMoney.cash + 5000);
			GlobalMoney.ReloadCash();
		}
		GUIText guitext = this.CashText;
		int num = GlobalMoney.cash;
		guitext.text = string.Empty + num;
	}

	public static void ReloadCash()
	{
		GlobalMoney.cash = PlayerPrefs.GetInt("PlayerMoney");
		// Keeps saved money within 0..10,000,000 and writes the clamped value back.
		GlobalMoney.cash = Mathf.Clamp(GlobalMoney.cash, 0, 10000000);
		PlayerPrefs.SetInt("PlayerMoney", GlobalMoney.cash);
	}
}
