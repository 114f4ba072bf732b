/*
 * Seven weather conditions whose ordinals index the per-condition arrays in Weather.
 */
using UnityEngine;

[System.Serializable]
public enum conditions {
	sunny,
	cloudy,
	rainy,
	heavyRain,
	night,
	snowy,
	sunset
}
