/*
 * Each frame tints the light by adding an independent random offset in ±flickerIntensity to each
 * channel of the color saved in Start, so offsets never build up.
 */
using UnityEngine;

public class LightFlicker : MonoBehaviour {
	Color origColor;
	public float flickerIntensity=0.5f, lightIntensityLow=0.5f,lightIntensityHigh=0.8f;
	// Use this for initialization
	void Start () {
		origColor=light.color;
	}
	
	// Update is called once per frame
	void Update () {
		float rNew=Random.Range(-flickerIntensity,flickerIntensity);
		float gNew=Random.Range(-flickerIntensity,flickerIntensity);
		float bNew=Random.Range(-flickerIntensity,flickerIntensity);
		light.color=new Color(origColor.r+rNew,origColor.g+gNew,origColor.b+bNew);
	}
}
