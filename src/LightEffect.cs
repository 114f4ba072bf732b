using System;

[Serializable]
public class LightEffect : UnityEngine.MonoBehaviour
{
	public bool beep;

	public LightEffect()
	{
		this.beep = true;
	}
	public virtual void Config()
	{
		// Shown only when cloudy, rainy, in heavy rain or at night; otherwise the whole object is
		// switched off.
		bool flag = Weather.type != conditions.cloudy && Weather.type != conditions.rainy && Weather.type != conditions.heavyRain && Weather.type != conditions.night;
		if (flag)
		{
			base.gameObject.SetActive(false);
			base.renderer.enabled = false;
		}
		else
		{
			base.renderer.enabled = true;
		}
	}

	public virtual void Main()
	{
		// Config runs 0.1 s after start, not at creation.
		this.Invoke("Config", 0.1f);
	}
}
