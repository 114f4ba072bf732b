using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class EndGameTrigger : MonoBehaviour {
	
	public states state;			//states enum
	public bool staticText;		//Controls whether the text display is used or not
	/// <summary>
	/// Any script can end the round by setting this static text; a non-empty value shows the end
	/// screen.
	/// </summary>
	public static string texts = string.Empty;			//Allows for faster and more remote calls for text
	
	//Objects to be referenced for external effects
	public GUIText txt;
	
	[NonSerialized]
	public static float timer;
	public bool finished;
	
//------------------------------------------------------------
	
	public virtual void Start()
	{
		//Hide the UI data if we don't yet need it displayed.
		if(staticText)
			txt.gameObject.SetActive(false);
	}
	
	public virtual void Update()
	{
		//Process text if we are wanting to use texts and if someone calls it.
		if(staticText && texts != string.Empty)
		{
			finished = true;
			
			txt.gameObject.SetActive(true);
			txt.text = texts;
			
			// This block runs every frame while texts is non-empty; the cash prize is cleared only
			// when non-zero, so later frames add nothing.
			if(PlayerPrefs.GetString("Mode") == "SurvivalMode")
			{		
				int cash = PlayerPrefs.GetInt("PlayerMoney");
				cash += PlayerPrefs.GetInt("CashPrize");
				
				//Add the cash prize to the player's money
				PlayerPrefs.SetInt("PlayerMoney", cash);
				
				//Show the prize
				if(PlayerPrefs.GetInt("CashPrize") != 0)
				{
					// Appending keeps texts non-empty, so the end screen stays up until a key
					// resets it.
					texts += "\nReward : $" + PlayerPrefs.GetInt("CashPrize");
					
					GlobalMoney.ReloadCash();
					PlayerPrefs.SetInt("CashPrize", 0);
				}
			}
		}
		
		//If the level is finished...
		if(finished)
		{
			if(Input.GetKeyDown("escape"))
			{
				// Every exit path clears texts and restores timeScale, because both are static and
				// would otherwise carry into the next scene.
				Application.LoadLevel(2);
				finished = false;
				texts = string.Empty;
				Time.timeScale = 1;
			}
			
			if(Input.GetKeyDown("p"))
			{
				Application.LoadLevel(2);
				finished = false;
				texts = string.Empty;
				Time.timeScale = 1;
			}
			
			if(Input.GetKeyDown("return"))
			{
				Application.LoadLevel(2);
				finished = false;
				texts = string.Empty;
				Time.timeScale = 1;
			}
			
			if(Input.GetKeyDown("r"))
			{
				Application.LoadLevel( Application.loadedLevel);
				finished = false;
				texts = string.Empty;
				Time.timeScale = 1;
			}
		}
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		// Matches on the root so any child collider of the player car triggers the end.
		if(other.transform.root.CompareTag("Player"))
			StartCoroutine(EndGame());
	}
	
	public virtual IEnumerator EndGame()
	{
		if(state == states.exitRamp)
		{
			texts = "Level Completed!";
			
			int cash = PlayerPrefs.GetInt("PlayerMoney");
			cash += PlayerPrefs.GetInt("CashPrize");
			
			//Add the cash prize to the player's money
			PlayerPrefs.SetInt("PlayerMoney", cash);
			
			//Unlock next level
			if(PlayerPrefs.GetString("Mode") == "StoryMode" && GlobalMoney.currentLevel == PlayerPrefs.GetInt("UnlockedToLevel") )
			{
				int currentUnlock = PlayerPrefs.GetInt("UnlockedToLevel");
				PlayerPrefs.SetInt("UnlockedToLevel", currentUnlock + 1);
			}
			
			//Show the prize
			if(PlayerPrefs.GetInt("CashPrize") != 0)
			{
				texts += "\nReward : $" + PlayerPrefs.GetInt("CashPrize");
				
				GlobalMoney.ReloadCash();
				PlayerPrefs.SetInt("CashPrize", 0);
			}
		}
		
		if(state == states.missedRamp)
			texts = "Ramp Missed\nGame Over";
		
		if(state == states.tooFarBack)
			texts = "Too Far Back\nGame Over";

		timer = 5;
		// The short wait lets the end text show before time freezes; Time.timeScale of 0 stops
		// later scaled waits.
		yield return new WaitForSeconds(.1f);
		Time.timeScale = 0;
	}
	
	public virtual void Main() 
	{
		//none
	}
}
