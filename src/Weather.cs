/*
 * Applies one stored weather condition to the scene at start: the PlayerPrefs value picks entries
 * from parallel colour, fog, material and light arrays, sets the rain material's shader, switches
 * on rain, heavy rain, snow or sunset objects, and swaps three materials between snow and grass
 * textures. For cloudy, rainy, heavy rain and night, Update then scrolls the rain material's decal
 * texture over time.
 */
using UnityEngine;

[System.Serializable]
public class Weather : MonoBehaviour {
	public conditions condition;
	/// <summary>
	/// Static copy of the condition, shared by all instances and set in Start.
	/// </summary>
	[System.NonSerialized]
	static public conditions type;
	/// <summary>
	/// Each per-condition array is indexed by the condition's ordinal, so it needs seven entries in
	/// enum order.
	/// </summary>
	public Color[] conditionsColors;
	public Color[] conditionsColorsFog;
	public Color[] conditionsColorsAmbient;
	public Color[] sunColors;
	public float[] fogDensities;
	public Material[] conditionsMaterials;
	public Renderer skyRender;
	public Light dirLight;
	public Material rainMaterial;
	public GameObject rain;
	public GameObject heavyRain;
	public Texture2D changeToSnowTexture1;
	public Texture2D changeToSnowTexture2;
	public Texture2D changeToSnowTexture3;
	public Texture2D changeToGrassTexture1;
	public Texture2D changeToGrassTexture2;
	public Texture2D changeToGrassTexture3;
	public Material snowMat1;
	public Material snowMat2;
	public Material snowMat3;
	public GameObject snow;
	public GameObject sunset;
	public virtual void Start()
	{
	// GetInt returns 0 for a missing key, which selects sunny.
	condition = (conditions) PlayerPrefs.GetInt("Weather");
	type = condition;
	camera.backgroundColor = conditionsColors[(int)condition];
	skyRender.material = conditionsMaterials[(int)condition];
	RenderSettings.fogDensity = fogDensities[(int)condition];
	RenderSettings.fogColor = conditionsColorsFog[(int)condition];
	RenderSettings.ambientLight = conditionsColorsAmbient[(int)condition];
	dirLight.color = sunColors[(int)condition];
	// Cloudy, rainy and night conditions use the Decal shader, whose _DecalTex is scrolled in Update.
	if(condition != conditions.cloudy && condition != conditions.rainy && condition != conditions.heavyRain && condition != conditions.night)
		rainMaterial.shader = Shader.Find("Diffuse");
	else
		rainMaterial.shader = Shader.Find("Decal");
	if(condition == conditions.rainy)
		rain.SetActive(true);
	if(condition == conditions.heavyRain)
		heavyRain.SetActive(true);
	if(condition == conditions.snowy)
	{
		snowMat1.mainTexture = changeToSnowTexture1;
		snowMat2.mainTexture = changeToSnowTexture2;
		snowMat3.mainTexture = changeToSnowTexture3;
		snow.SetActive(true);
	}
	else
	{
		snowMat1.mainTexture = changeToGrassTexture1;
		snowMat2.mainTexture = changeToGrassTexture2;
		snowMat3.mainTexture = changeToGrassTexture3;
	}
	if(condition == conditions.sunset)
		sunset.SetActive(true);
	}
	public virtual void Update() {
	float scrollX;
	float scrollY;
	if(condition == conditions.cloudy || condition == conditions.rainy || condition == conditions.heavyRain || condition == conditions.night)
	{
		// At 10 seconds the offset is (1, 0.2), scrolling mostly sideways.
		scrollX = Time.time * 0.1f;
		scrollY = Time.time * 0.02f;
		rainMaterial.SetTextureOffset("_DecalTex", new Vector2(scrollX, scrollY));
	}
	}
}
