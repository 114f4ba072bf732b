using System;

[Serializable]
public class LightEffect : UnityEngine.MonoBehaviour
{
	public bool beep;

	public LightEffect()
	{
		this.beep = true;
	}
	/// <summary>
	/// Turns the light on only in cloudy, rainy, heavy-rain or night weather. In any other weather
	/// it deactivates the object. Main runs Config after 0.1 seconds.
	/// </summary>
	public virtual void Config()
	{
		if (Weather.type != conditions.cloudy && Weather.type != conditions.rainy && Weather.type != conditions.heavyRain && Weather.type != conditions.night)
		{
			gameObject.SetActive(false);
			renderer.enabled = false;
		}
		else
		{
			renderer.enabled = true;
		}
	}

	public virtual void Main()
	{
		Invoke("Config", 0.1f);
	}
}
