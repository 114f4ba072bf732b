using System;
using UnityEngine;

[Serializable]
public class GlobalMessage : MonoBehaviour {
	
	public bool show;			//Hide or show?
	public GUISkin skinned;		//Baseline skin

	[NonSerialized]
	public static string txt = string.Empty;		//Static text to be called and displayed in centerpiece
	
	/// <summary>
	/// The alert stays visible for as long as txt is non-empty; clicking OK clears it.
	/// </summary>
	public virtual void Update() {			//Make the window appear once text is set
		if(txt != string.Empty)
			show = true;
		else
			show = false;
	}
	
	public virtual void OnGUI() {			//Whenever a window is being called for actions
		
		GUI.skin = skinned;		//Assign skin
		
		//Display window if it is to
		if(show)
		{	
			Rect newWindow = new Rect(((Screen.width/2) - 200), ((Screen.height/2) - 200), 400, 400);
			GUI.Window(10, newWindow, windowID => Alert(), "Alert!");
		}
	}
	
	public virtual void Alert() {			//Alert window layout
		
		GUI.BeginGroup(new Rect(40,70,320,320));
		
		//Declare text
		GUI.Label(new Rect(0, 0, 300, 140), txt);
		
		//Declare button
		if(GUI.Button(new Rect(0, 155, 300, 50), "OK"))
			txt = string.Empty;
		
		GUI.EndGroup();
    }
	
	public virtual void Main() 
	{
		//none
	}
}
