using System;
using UnityEngine;

[Serializable]
public class Pause : MonoBehaviour {
	
	//Assign
	public GUISkin skinned;
	
	//Internal variables
	public bool show = false;
	public Rect newWindow;
	
	public GameObject optionsMenu;
	
	//Constructor
	public Pause()
	{
		newWindow = new Rect(0,0,200,400);
	}
	
//-----------------------------------------------------
	
	public virtual void Start () {
		// Centres a 400 by 340 window; the constructor value is only a placeholder until Start.
		newWindow = new Rect(((Screen.width/2) - 200), ((Screen.height/2) - 170), 400, 340);
	}
	
	public virtual void Update () {		
		if(Input.GetKeyDown("p"))
		{
			show = !show;
			if(show)
			{
				// Pausing freezes scaled time; unpausing also closes the options menu so it cannot
				// stay open unpaused.
				Time.timeScale=0;
			}
			else
			{
				Time.timeScale=1;
				optionsMenu.SetActive(false);
			}
		}
		
		if(Input.GetKeyDown("escape"))
		{
			show = !show;
			if(show)
			{
				Time.timeScale=0;
			}
			else
			{
				Time.timeScale=1;
				optionsMenu.SetActive(false);
			}
		}
	}
	
	public virtual void OnGUI()
	{
		GUI.skin = skinned;
		
		if(show)
			GUI.Window(0, newWindow, windowID => PauseWindow(), "Pause Menu");
		
	}
	
	// Pause Window
	public virtual void PauseWindow() 
	{
		GUILayout.BeginArea(new Rect(20, 60, 360, 260));
		
		// If a button was clicked, then...
		if(GUILayout.Button("Main Menu")) 
			Application.LoadLevel(1);				// Load level at specified index.
		
		// If a button was clicked, then...
		if(GUILayout.Button("Options")) 
			optionsMenu.SetActive(true);				
		
		// If a button was clicked, then...
		if(GUILayout.Button("Select Other Level")) 
			Application.LoadLevel(2);				// Load level at specified index.
		
		// If a button was clicked, then...
		if(GUILayout.Button("Restart")) 
			Application.LoadLevel( Application.loadedLevel);				// Load the current scene.
		
		// If a button was clicked, then...
		if(GUILayout.Button("< Back")) 
		{
			show = !show;
			if(show)
			{
				Time.timeScale=0;
			}
			else
			{
				Time.timeScale=1;
				optionsMenu.SetActive(false);
			}
		}
		
		GUILayout.EndArea();
	}
	
	public virtual void Main() 
	{
		//none
	}
}
