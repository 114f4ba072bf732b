/*
 * Runs an upgrade shop where the player spends and recovers cash on four tiered stats and on
 * one-time extras, and picks hull and star colors. Levels, extras, colors and the balance all live
 * in PlayerPrefs. Start loads them, and PauseWindow and OtherWindow write them back as buttons and
 * sliders change. Each money change stores the new total under PlayerMoney before calling
 * GlobalMoney.ReloadCash. OnGUI draws the main window on every GUI event and the extras window
 * only while openedOptional is set, and Update pushes the slider colors onto the shared materials
 * every frame.
 */
using UnityEngine;

public class UpgradeShop : MonoBehaviour {
	public GUISkin skinned;
	Rect newWindow=new Rect(0,0,200,400);
	public GameObject optionsMenu;
	
	
	/// <summary>
	/// Per-level price tables: speedCosts[k] is paid to reach level k, and speedSell[k] is refunded
	/// when dropping from level k+1 to k.
	/// </summary>
	public int[] speedCosts, speedSell;
	public int mySpeed;
	public Texture2D speedGraphic;
	
	public int[] accelCosts, accelSell;
	public int myAccel;
	public Texture2D accelGraphic;
	
	public int[] steeringCosts, steeringSell;
	public int mySteering;
	public Texture2D steeringGraphic;
	
	public int[] armorCosts;
	public int myArmor;
	public Texture2D armorGraphic;
	
	/// <summary>
	/// Hull (RGB1) and star (RGB2) colors, with x, y and z as red, green and blue in 0 to 1,
	/// matching the slider ranges.
	/// </summary>
	public Vector3 RGB1, RGB2;
	public Material hullMat, starMat;
	
	/// <summary>
	/// When true, Start only applies the saved colors, and OnGUI and Update return at once, leaving
	/// the materials tinted with no shop drawn.
	/// </summary>
	public bool justSetColor=false;
	// Use this for initialization
	void Start () {
		upgradesWindow=new Rect(Screen.width/2-150,Screen.height/2-200,400,380);
		RGB1.x=PlayerPrefs.GetFloat("HullR");
		RGB1.y=PlayerPrefs.GetFloat("HullG");
		RGB1.z=PlayerPrefs.GetFloat("HullB");
		RGB2.x=PlayerPrefs.GetFloat("StarR");
		RGB2.y=PlayerPrefs.GetFloat("StarG");
		RGB2.z=PlayerPrefs.GetFloat("StarB");
		hullMat.color=new Color(RGB1.x,RGB1.y,RGB1.z);
		starMat.color=new Color(RGB2.x,RGB2.y,RGB2.z);
		if(justSetColor)return;
		// Missing keys read as 0, so a fresh save starts every stat at level 0.
		mySpeed=PlayerPrefs.GetInt("PlayerSpeed");
		myAccel=PlayerPrefs.GetInt("PlayerAccel");
		mySteering=PlayerPrefs.GetInt("PlayerSteering");
		myArmor=PlayerPrefs.GetInt("PlayerArmor");
		Time.timeScale=1;
		newWindow=new Rect(Screen.width-300,-200,1000,Screen.height+1000);
	}
	
	void OnGUI () {
		if(justSetColor)return;
		GUI.skin=skinned;
		// The extras window is drawn before the bottom box, the Back button and the main window,
		// and id 40 keeps it separate from window 0.
		if(openedOptional)GUI.Window(40,upgradesWindow,id=>OtherWindow(),"Upgrades");
		GUI.Box(new Rect(-800,Screen.height-100,1000,1000),"");
		if(GUI.Button(new Rect(20,Screen.height-70,100,40),"< Back")){
			Application.LoadLevel(2);
		}
		GUI.Window(0,newWindow,id=>PauseWindow(),"");		
	}
	void Update(){
		if(justSetColor)return;
		// Reapplied every frame because the sliders in PauseWindow write RGB1 and RGB2 directly.
		hullMat.color=new Color(RGB1.x,RGB1.y,RGB1.z);
		starMat.color=new Color(RGB2.x,RGB2.y,RGB2.z);
	}
	public void PauseWindow(){
		GUILayout.BeginArea(new Rect(20,210,250,600));
				if(mySpeed+1<speedCosts.Length){
					// GUILayout.Button is called before the cash test, so the button is always
					// drawn, and a click with too little cash does nothing. Example: mySpeed 1
					// with speedCosts {0,100,250,500} shows "+ Speed ($250)"; with at least 250
					// cash, it saves cash-250 and moves to level 2.
					if(GUILayout.Button("+ Speed ($"+speedCosts[mySpeed+1]+")")&&speedCosts[mySpeed+1]<=GlobalMoney.cash){
							PlayerPrefs.SetInt("PlayerMoney",GlobalMoney.cash-speedCosts[mySpeed+1]);
							GlobalMoney.ReloadCash();
							mySpeed++;
					}
					// This is saved on every GUI pass through this branch, not only after a click.
					PlayerPrefs.SetInt("PlayerSpeed",mySpeed);
				}else{
					// A button with no action serves as the top-level label.
					GUILayout.Button("Maximum speed");
				}
				// Selling needs level 1 or more and has no cash check. It refunds
				// speedSell[mySpeed-1], so level 2 refunds speedSell[1].
				if(mySpeed-1>=0){
					if(GUILayout.Button("<color=lime>- Speed ($"+speedSell[mySpeed-1]+")</color>")){
							PlayerPrefs.SetInt("PlayerMoney",GlobalMoney.cash+speedSell[mySpeed-1]);
							GlobalMoney.ReloadCash();
						mySpeed--;
					}
					PlayerPrefs.SetInt("PlayerSpeed",mySpeed);
				}else{
					GUILayout.Button("<color=lime>Minimum speed</color>");
				}
				// Accel and steering repeat the speed pattern, each with its own tables and
				// PlayerPrefs key.
				if(myAccel+1<accelCosts.Length){
					if(GUILayout.Button("+ Accel ($"+accelCosts[myAccel+1]+")")&&accelCosts[myAccel+1]<=GlobalMoney.cash){
							PlayerPrefs.SetInt("PlayerMoney",GlobalMoney.cash-accelCosts[myAccel+1]);
							GlobalMoney.ReloadCash();
						myAccel++;
					}
					PlayerPrefs.SetInt("PlayerAccel",myAccel);
				}else{
					GUILayout.Button("Maximum Accel");
				}
				if(myAccel-1>=0){
					if(GUILayout.Button("<color=lime>- Accel ($"+accelSell[myAccel-1]+")</color>")){
							PlayerPrefs.SetInt("PlayerMoney",GlobalMoney.cash+accelSell[myAccel-1]);
							GlobalMoney.ReloadCash();
						myAccel--;
					}
					PlayerPrefs.SetInt("PlayerAccel",myAccel);
				}else{
					GUILayout.Button("<color=lime>Minimum Accel</color>");
				}
				if(mySteering+1<steeringCosts.Length){
					if(GUILayout.Button("+ Steering ($"+steeringCosts[mySteering+1]+")")&&steeringCosts[mySteering+1]<=GlobalMoney.cash){
							PlayerPrefs.SetInt("PlayerMoney",GlobalMoney.cash-steeringCosts[mySteering+1]);
							GlobalMoney.ReloadCash();
						mySteering++;
					}
					PlayerPrefs.SetInt("PlayerSteering",mySteering);
				}else{
					GUILayout.Button("Maximum Steering");
				}
				if(mySteering-1>=0){
					if(GUILayout.Button("<color=lime>- Steering ($"+steeringSell[mySteering-1]+")</color>")){
							PlayerPrefs.SetInt("PlayerMoney",GlobalMoney.cash+steeringSell[mySteering-1]);
							GlobalMoney.ReloadCash();
						mySteering--;
					}
					PlayerPrefs.SetInt("PlayerSteering",mySteering);
				}else{
					GUILayout.Button("<color=lime>Minimum Steering</color>");
				}
				// Armor has a buy button only, and once myArmor+1 reaches armorCosts.Length
				// nothing is drawn for it.
				if(myArmor+1<armorCosts.Length){
					if(GUILayout.Button("+ Armor ($"+armorCosts[myArmor+1]+")")&&armorCosts[myArmor+1]<=GlobalMoney.cash){
							PlayerPrefs.SetInt("PlayerMoney",GlobalMoney.cash-armorCosts[myArmor+1]);
							GlobalMoney.ReloadCash();
						myArmor++;
					}
					PlayerPrefs.SetInt("PlayerArmor",myArmor);
				}
				// Toggles the extras window drawn by OnGUI, and the Back button in OtherWindow
				// flips the same flag.
				if(GUILayout.Button("Additional Upgrades"))openedOptional=!openedOptional;
		GUILayout.EndArea();
		GUILayout.BeginArea(new Rect(20,500,250,400));	
		GUILayout.BeginHorizontal();
			GUILayout.Label("Speed:");
			// Draws one icon more than the level, so level 0 shows one icon and level 3 shows
			// four.
			for(int i=0;i<=mySpeed;i++){
				GUILayout.Label(speedGraphic);
			}			
		GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal();
			GUILayout.Label("Accel:");
			for(int i=0;i<=myAccel;i++){
				GUILayout.Label(accelGraphic);
			}			
		GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal();
			GUILayout.Label("Steering:");
			for(int i=0;i<=mySteering;i++){
				GUILayout.Label(steeringGraphic);
			}			
		GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal();
			GUILayout.Label("Armor:");
			for(int i=0;i<=myArmor;i++){
				GUILayout.Label(armorGraphic);
			}			
		GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal();
			GUILayout.Label("Color R");
			RGB1.x=GUILayout.HorizontalSlider(RGB1.x,0,1);
		GUILayout.EndHorizontal();		
		GUILayout.BeginHorizontal();
			GUILayout.Label("Color G");
			RGB1.y=GUILayout.HorizontalSlider(RGB1.y,0,1);
		GUILayout.EndHorizontal();		
		GUILayout.BeginHorizontal();
			GUILayout.Label("Color B");
			RGB1.z=GUILayout.HorizontalSlider(RGB1.z,0,1);
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
			GUILayout.Label("Star R");
			RGB2.x=GUILayout.HorizontalSlider(RGB2.x,0,1);
		GUILayout.EndHorizontal();		
		GUILayout.BeginHorizontal();
			GUILayout.Label("Star G");
			RGB2.y=GUILayout.HorizontalSlider(RGB2.y,0,1);
		GUILayout.EndHorizontal();		
		GUILayout.BeginHorizontal();
			GUILayout.Label("Star B");
			RGB2.z=GUILayout.HorizontalSlider(RGB2.z,0,1);
		GUILayout.EndHorizontal();
		// Colors are saved on every GUI pass, so the next Start reads the latest slider values.
		PlayerPrefs.SetFloat("HullR",RGB1.x);
		PlayerPrefs.SetFloat("HullG",RGB1.y);
		PlayerPrefs.SetFloat("HullB",RGB1.z);
		PlayerPrefs.SetFloat("StarR",RGB2.x);
		PlayerPrefs.SetFloat("StarG",RGB2.y);
		PlayerPrefs.SetFloat("StarB",RGB2.z);
		GUILayout.EndArea();
	}
	/// <summary>
	/// OnGUI reads this flag to decide whether to draw OtherWindow.
	/// </summary>
	public bool openedOptional=false;
	Rect upgradesWindow=new Rect(0,0,200,400);
	/// <summary>
	/// Each extra is a 0/1 PlayerPrefs flag, and a missing key reads as 0, meaning not owned. The
	/// two energy upgrades can only be bought. Weight and the decorative parts can be sold back
	/// below their price, so a $2000 weight returns $1500.
	/// </summary>
	public void OtherWindow(){
		GUILayout.BeginArea(new Rect(20,60,350,360));
			if(PlayerPrefs.GetInt("FullEnergy")==0){
				if(GUILayout.Button("Full Weapon Energy ($4000)")&&4000<=GlobalMoney.cash){
							PlayerPrefs.SetInt("PlayerMoney",GlobalMoney.cash-4000);
							GlobalMoney.ReloadCash();
					PlayerPrefs.SetInt("FullEnergy",1);
				}
			}
			if(PlayerPrefs.GetInt("FullEnergyB")==0){
				if(GUILayout.Button("Full Boost Energy ($5000)")&&5000<=GlobalMoney.cash){
							PlayerPrefs.SetInt("PlayerMoney",GlobalMoney.cash-5000);
							GlobalMoney.ReloadCash();
					PlayerPrefs.SetInt("FullEnergyB",1);
				}
			}
			if(PlayerPrefs.GetInt("FullWeight")==0){
				if(GUILayout.Button("Buy Weight ($2000)")&&2000<=GlobalMoney.cash){
							PlayerPrefs.SetInt("PlayerMoney",GlobalMoney.cash-2000);
							GlobalMoney.ReloadCash();
					PlayerPrefs.SetInt("FullWeight",1);
				}
			}
			if(PlayerPrefs.GetInt("FullWeight")==1){
				if(GUILayout.Button("Sell Weight (for $1500)")){
							PlayerPrefs.SetInt("PlayerMoney",GlobalMoney.cash+1500);
							GlobalMoney.ReloadCash();
					PlayerPrefs.SetInt("FullWeight",0);
				}
			}
			// DestroyIfFalse reads this Spoiler key by default, so buying or selling here shows or
			// hides any renderer that uses it.
			if(PlayerPrefs.GetInt("Spoiler")==0){
				if(GUILayout.Button("Decorative Spoiler ($100)")&&100<=GlobalMoney.cash){
							PlayerPrefs.SetInt("PlayerMoney",GlobalMoney.cash-100);
							GlobalMoney.ReloadCash();
					PlayerPrefs.SetInt("Spoiler",1);
				}
			}
			if(PlayerPrefs.GetInt("Spoiler")==1){
				if(GUILayout.Button("Sell Spoiler (for $50)")){
							PlayerPrefs.SetInt("PlayerMoney",GlobalMoney.cash+50);
							GlobalMoney.ReloadCash();
					PlayerPrefs.SetInt("Spoiler",0);
				}
			}
			if(PlayerPrefs.GetInt("Fins")==0){
				if(GUILayout.Button("Decorative Fins ($100)")&&100<=GlobalMoney.cash){
							PlayerPrefs.SetInt("PlayerMoney",GlobalMoney.cash-100);
							GlobalMoney.ReloadCash();
					PlayerPrefs.SetInt("Fins",1);
				}
			}
			if(PlayerPrefs.GetInt("Fins")==1){
				if(GUILayout.Button("Sell Fins (for $50)")){
							PlayerPrefs.SetInt("PlayerMoney",GlobalMoney.cash+50);
							GlobalMoney.ReloadCash();
					PlayerPrefs.SetInt("Fins",0);
				}
			}
			if(PlayerPrefs.GetInt("AIDome")==0){
				if(GUILayout.Button("Decorative AI Dome ($200)")&&200<=GlobalMoney.cash){
							PlayerPrefs.SetInt("PlayerMoney",GlobalMoney.cash-200);
							GlobalMoney.ReloadCash();
					PlayerPrefs.SetInt("AIDome",1);
				}
			}
			if(PlayerPrefs.GetInt("AIDome")==1){
				if(GUILayout.Button("Sell AI Dome (for $100)")){
							PlayerPrefs.SetInt("PlayerMoney",GlobalMoney.cash+100);
							GlobalMoney.ReloadCash();
					PlayerPrefs.SetInt("AIDome",0);
				}
			}
			// Closes the extras window by flipping openedOptional back.
			if(GUILayout.Button("< Back"))openedOptional=!openedOptional;
			
		GUILayout.EndArea();
	}
}
