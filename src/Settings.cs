/*
 * Draws a settings window on every OnGUI for volume, mute, pop-up hints, quality level, a
 * two-click full reset, fullscreen and a back button that deactivates this object. Volume and
 * hints are written to PlayerPrefs on every draw, and showHints is static so other code can read
 * it. The hint flag is stored inverted: 0 means shown, so a missing key also shows hints.
 */
using System;
using UnityEngine;

[Serializable]
public class Settings : MonoBehaviour {
	
	//Assign
	public GUISkin skinned;
	
	//Internal variables
	public Rect newWindow;
	public static bool showHints = true;			//Allows pop-ups to appear or not
	
	public bool audioOn;
	public int visual;

	public bool reset;
	
	//Constructers
	public Settings()
	{
		newWindow = new Rect(0,0,200,400);
		
		audioOn = true;		//Default audio true
		visual = 3;		//Default normal visuals
	}
	
//------------------------------------------------------------
	
	public virtual void Start () 
	{
		newWindow = new Rect(((Screen.width/2) - 200), ((Screen.height/2) - 200), 400, 400);
		
		//Enabling - Disabling hints
		if(PlayerPrefs.GetInt("showHints") == 0)
			showHints = true;
		else
			showHints = false;
	}
	
	
	public virtual void Update () {}

	public virtual void OnGUI()
	{
		GUI.skin = skinned;
		
		GUI.Window(1, newWindow, windowID => PauseWindow(), "Settings");
	}
	
	
	public virtual void PauseWindow() 
	{
		GUILayout.BeginArea(new Rect(40,60,320, 390));
		
		GUILayout.Label("Audio Volume");
		
		AudioListener.volume = GUILayout.HorizontalSlider(AudioListener.volume, 0,1);
		PlayerPrefs.SetFloat("AudioVol", AudioListener.volume);
		
		GUILayout.Label(string.Empty);
		
		audioOn = GUILayout.Toggle(audioOn, "-    Mute    -");

		GUILayout.Label(string.Empty);
		
		showHints = GUILayout.Toggle(showHints, "-  Pop-ups  -");
		
		if(showHints)
			PlayerPrefs.SetInt("showHints", 0);
		else
			PlayerPrefs.SetInt("showHints", 1);
		
		// While muted, volume is set to 0 after the slider on every draw, so the slider shows and
		// saves 0, and unmuting leaves it there.
		if(!audioOn)
			AudioListener.volume = 0;
		
		//Get the names of the quality levels
		string[] qualityNames = QualitySettings.names;
		
		GUILayout.Label(string.Empty);
		
		if(GUILayout.Button("Quality : " + qualityNames[visual]))
		{
			// Steps through the quality levels and wraps, so with 6 levels a visual of 5 goes back
			// to 0.
			if(visual < qualityNames.Length -1)
				visual ++;
			else
				visual = 0;
			
			QualitySettings.SetQualityLevel(visual, true);
		}
		
		// Reset takes two clicks: the first swaps in a confirm button and the second deletes all
		// PlayerPrefs, while Back clears a pending confirm.
		if(reset)
		{
			if(GUILayout.Button("Click to Reset"))
			{
				PlayerPrefs.DeleteAll();
				reset = false;
			}
		}
		else
		{
			if(GUILayout.Button("Reset Entire Game"))
				reset = true;
		}
		
		if(GUILayout.Button("Toggle Fullscreen"))
		{
			Screen.fullScreen = !Screen.fullScreen;
		}
		
		
		// If a button was clicked, then...
		if(GUILayout.Button("< Back")) 
		{
			gameObject.SetActive(false);
			reset = false;
		}
		
		GUILayout.EndArea();
	}
	
	public virtual void Main() 
	{
		//none
	}
}
