/*
 * Shows the title menu: Start restores the hint and volume settings and places a 300 by 250 window
 * near screen center, and OnGUI draws four buttons that load scenes or enable the options object.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	public GUISkin skinned;
	Rect newWindow=new Rect(0,0,200,400);
	public GameObject optionsMenu;
	// Use this for initialization
	void Start () {
		// A stored 0, which includes a missing key, turns hints on.
		if(PlayerPrefs.GetInt("showHints")==0) Settings.showHints=true;
		else Settings.showHints=false;
		AudioListener.volume=PlayerPrefs.GetFloat("AudioVol");
		Time.timeScale=1;
		newWindow=new Rect(Screen.width/2-150,Screen.height/2-100,300,250);
	}
	
	void OnGUI () {
		GUI.skin=skinned;
		GUI.Window(0,newWindow,id=>PauseWindow(),"");		
	}
	public void PauseWindow(){
		GUILayout.BeginArea (new Rect(20,60,250,260));
			if(GUILayout.Button("Play")){
				Application.LoadLevel(2);
			}
			if(GUILayout.Button("Options")){
				optionsMenu.SetActive(true);
			}
			if(GUILayout.Button("Help")){
				Application.LoadLevel(5);
			}
			if(GUILayout.Button("Story")){
				Application.LoadLevel(6);
			}
		GUILayout.EndArea ();
	}
}
