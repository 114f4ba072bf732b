using UnityEngine;

public class DestroyIfFalse : MonoBehaviour {
	public string param="Spoiler";
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// A stored value other than 0 or 1 leaves the renderer's current state unchanged; checked
		// every frame.
		if(PlayerPrefs.GetInt(param) == 0) GetComponent<Renderer>().enabled=false;
		if(PlayerPrefs.GetInt(param) == 1) GetComponent<Renderer>().enabled=true;
	}
}
