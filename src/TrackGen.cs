/*
 * Builds an endless-looking road from random track pieces. The object's own transform marks where
 * the next piece goes. Start reads race length, deadline, aggression and traffic level from
 * preferences and places the first piece. Update adds a piece whenever the player gets within 1000
 * units, then places an end cap once lengthOfRace runs out. Each new piece can scatter traffic
 * over 16 lanes. In survival mode, traffic and danger rise with time and the distance reached is
 * saved as the cash prize.
 */
using System;
using UnityEngine;

[Serializable]
public class TrackGen : MonoBehaviour
{
	public Transform player;
	public Transform[] Track;
	public Transform endCap;
	public Transform[] traffic;
	public bool generateTraffic;
	/// <summary>
	/// Upper bound of the traffic roll. A car spawns when a roll in 0 to this value minus 1 is
	/// below 10, so 100 gives 10% and 10 or less gives every time.
	/// </summary>
	public int trafficProbability;
	/// <summary>
	/// How many times each new piece runs the 16-lane spawn pass.
	/// </summary>
	public int trafficIterations;
	public int danger;
	/// <summary>
	/// Set once the end cap has been placed, so it is placed only once.
	/// </summary>
	public bool done;
	public bool survivalMode;
	/// <summary>
	/// Pieces still to be added, counted down by Update; read from "TrackLength" in Start.
	/// </summary>
	[NonSerialized]
	public static int lengthOfRace = 20;
	[NonSerialized]
	public static float timeLimit;

	public TrackGen()
	{
		this.trafficProbability = 100;
		this.trafficIterations = 1;
	}
	/// <summary>
	/// Called every 4 seconds through Main; saves distance along z divided by 130, with the
	/// fraction dropped. At z = 2600 the prize is 20.
	/// </summary>
	public virtual void UpdateSurvivalCash()
	{
		if (survivalMode && player != null)
		{
			PlayerPrefs.SetInt("CashPrize", (int)(player.position.z / 130f));
		}
	}

	public virtual void Start()
	{
		timeLimit = PlayerPrefs.GetInt("TimeDeadline");
		lengthOfRace = PlayerPrefs.GetInt("TrackLength");
		danger = PlayerPrefs.GetInt("AIAgression");
		// FindWithTag returns null when nothing is tagged Player, and the transform access then
		// throws.
		player = GameObject.FindWithTag("Player").transform;
		// Level 0 turns traffic off. Levels 1 to 4 set the roll bound to 100, 40, 20 and 10, which
		// gives 10%, 25%, 50% and 100%. Other values keep the inspector settings.
		int trafficLevel = PlayerPrefs.GetInt("TrafficLevel");
		if (trafficLevel == 0)
		{
			generateTraffic = false;
		}
		if (trafficLevel == 1)
		{
			trafficProbability = 100;
		}
		if (trafficLevel == 2)
		{
			trafficProbability = 40;
		}
		if (trafficLevel == 3)
		{
			trafficProbability = 20;
		}
		if (trafficLevel == 4)
		{
			trafficProbability = 10;
		}
		// The first piece is placed before the survival check, so its traffic follows
		// generateTraffic as it stood then.
		UpdateTrack();
		if (PlayerPrefs.GetString("Mode") == "SurvivalMode")
		{
			survivalMode = true;
			generateTraffic = true;
		}
	}

	public virtual void Update()
	{
		if (player != null)
		{
			// Only one piece is added per frame, so a large gap closes over several frames.
			if (transform.position.z - player.transform.position.z < 1000f)
			{
				if (lengthOfRace != 0)
				{
					UpdateTrack();
					lengthOfRace--;
				}
				else
				{
					if (!done)
					{
						// Rotated 180 degrees about y so the cap faces back toward the player.
						Instantiate(endCap, transform.position, Quaternion.Euler(0f, 180f, 0f));
						done = true;
					}
				}
			}
			if (survivalMode)
			{
				// The bound falls 5 per second: 400 at load (2.5%), 100 at 60 s (10%), and 10 at
				// 78 s, where every roll passes. Danger rises to 2 after 40 s and 3 after 100 s.
				trafficProbability = (int)(400f - Time.timeSinceLevelLoad * 5f);
				if (Time.timeSinceLevelLoad > 40f)
				{
					danger = 2;
				}
				if (Time.timeSinceLevelLoad > 100f)
				{
					danger = 3;
				}
			}
		}
	}

	public virtual void UpdateTrack()
	{
		// The integer Range leaves out its maximum, so any index of Track can be picked.
		Instantiate(Track[UnityEngine.Random.Range(0, Track.Length)], transform.position, Quaternion.identity);
		// Moves the spawn point 260 units along its local z, so traffic spawned below is centred
		// on where the next piece will go.
		transform.Translate(0f, 0f, 260f);
		int i = 0;
		while (i < trafficIterations)
		{
			if (generateTraffic)
			{
				SpawnTrafficLoop();
			}
			i++;
		}
	}

	/// <summary>
	/// Lanes 1 to 8 are at positive x offsets facing forward. Lanes -1 to -8 mirror them at
	/// negative offsets and are spawned turned around.
	/// </summary>
	public virtual void SpawnTrafficLoop()
	{
		SpawnTraffic(10f, 1, false, danger);
		SpawnTraffic(21f, 2, false, danger);
		SpawnTraffic(33f, 3, false, danger);
		SpawnTraffic(47f, 4, false, danger);
		SpawnTraffic(59f, 5, false, danger);
		SpawnTraffic(72f, 6, false, danger);
		SpawnTraffic(84f, 7, false, danger);
		SpawnTraffic(93f, 8, false, danger);
		SpawnTraffic(-10f, -1, true, danger);
		SpawnTraffic(-21f, -2, true, danger);
		SpawnTraffic(-33f, -3, true, danger);
		SpawnTraffic(-45f, -4, true, danger);
		SpawnTraffic(-59f, -5, true, danger);
		SpawnTraffic(-72f, -6, true, danger);
		SpawnTraffic(-84f, -7, true, danger);
		SpawnTraffic(-93f, -8, true, danger);
	}

	public virtual void SpawnTraffic(float xoffset, int lane, bool turn, int dangerLev)
	{
		// An integer roll, so the offset runs from -130 to 129 along z.
		float zoffset = UnityEngine.Random.Range(-130, 130);
		int chance = UnityEngine.Random.Range(0, trafficProbability);
		// The raycast starts 20 units above the slot and checks 19.9 units down. Any collider in
		// that column, such as another car, stops the spawn.
		if (chance < 10 && !Physics.Raycast(transform.position + new Vector3(xoffset, 20f, zoffset), -Vector3.up, 19.9f))
		{
			Transform car;
			if (!turn)
			{
				// 1.308319 is the height above the generator at which each car is placed.
				car = (Transform)Instantiate(traffic[UnityEngine.Random.Range(0, traffic.Length)], transform.position + new Vector3(xoffset, 1.308319f, zoffset), Quaternion.identity);
			}
			else
			{
				// Turned cars face the other way and are marked otherLane. Every spawned car gets
				// its lane and danger level from the next lines.
				car = (Transform)Instantiate(traffic[UnityEngine.Random.Range(0, traffic.Length)], transform.position + new Vector3(xoffset, 1.308319f, zoffset), Quaternion.Euler(0f, 180f, 0f));
				((CarAINonRigid)car.GetComponent("CarAINonRigid")).otherLane = true;
			}
			((CarAINonRigid)car.GetComponent("CarAINonRigid")).lane = lane;
			((CarAINonRigid)car.GetComponent("CarAINonRigid")).dangerLevel = dangerLev;
		}
	}

	/// <summary>
	/// Starts the survival prize update after 4 seconds and repeats it every 4 seconds.
	/// </summary>
	public virtual void Main()
	{
		InvokeRepeating("UpdateSurvivalCash", 4f, 4f);
	}
}
