/*
 * Serializable record of one mission's name, objective, environment settings, race length, time
 * limit, and cash and weapon reward.
 */
using UnityEngine;

[System.Serializable]
public class mission{
	public string missionName="Mission";
	public string objective="Deliver 2.0lbs electronics";
	//env
	public int weather;
	public int aggression;
	public int density;
	//race
	public int raceLength=10;
	public float timeLimitMinutes=2.0f;
	//reward
	public int cashPrize=20;
	public int weapon;
}
