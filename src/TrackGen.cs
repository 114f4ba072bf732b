using System;
using UnityEngine;

/// <summary>
/// Lays 260-unit road segments ahead of the player, with traffic, until the saved length runs out,
/// then places an end cap.
/// </summary>
[Serializable]
public class TrackGen : MonoBehaviour
{
	public Transform player;
	public Transform[] Track;
	public Transform endCap;
	public Transform[] traffic;
	public bool generateTraffic;
	public int trafficProbability;
	public int trafficIterations;
	public int danger;
	public bool done;
	public bool survivalMode;
	[NonSerialized]
	public static int lengthOfRace = 20;
	[NonSerialized]
	public static float timeLimit;

	public TrackGen()
	{
		this.trafficProbability = 100;
		this.trafficIterations = 1;
	}
	public virtual void UpdateSurvivalCash()
	{
		bool flag = this.survivalMode && this.player != null;
		if (flag)
		{
			// Pays one unit per 130 units of forward travel, truncated: z 13000 gives 100, which
			// is two per segment.
			PlayerPrefs.SetInt("CashPrize", (int)(this.player.position.z / 130f));
		}
	}

	public virtual void Start()
	{
		TrackGen.timeLimit = (float)PlayerPrefs.GetInt("TimeDeadline");
		TrackGen.lengthOfRace = PlayerPrefs.GetInt("TrackLength");
		this.danger = PlayerPrefs.GetInt("AIAgression");
		this.player = GameObject.FindWithTag("Player").transform;
		int trafficLevel = PlayerPrefs.GetInt("TrafficLevel");
		// A spot fills when a roll of 0..trafficProbability-1 is under 10. Level 1 gives 10%, 2
		// gives 25%, 3 gives 50%, 4 fills every spot, and 0 turns traffic off.
		bool flag = trafficLevel == 0;
		if (flag)
		{
			this.generateTraffic = false;
		}
		bool flag2 = trafficLevel == 1;
		if (flag2)
		{
			this.trafficProbability = 100;
		}
		bool flag3 = trafficLevel == 2;
		if (flag3)
		{
			this.trafficProbability = 40;
		}
		bool flag4 = trafficLevel == 3;
		if (flag4)
		{
			this.trafficProbability = 20;
		}
		bool flag5 = trafficLevel == 4;
		if (flag5)
		{
			this.trafficProbability = 10;
		}
		// This segment is not counted, so TrackLength 20 gives 21 segments before the cap.
		this.UpdateTrack();
		// Set after the first segment, so that segment follows TrafficLevel.
		bool flag6 = PlayerPrefs.GetString("Mode") == "SurvivalMode";
		if (flag6)
		{
			this.survivalMode = true;
			this.generateTraffic = true;
		}
	}

	public virtual void Update()
	{
		bool flag = this.player == null;
		if (!flag)
		{
			// Builds at most one segment per frame while the generator is under 1000 units ahead.
			bool flag2 = base.transform.position.z - this.player.transform.position.z < 1000f;
			if (flag2)
			{
				bool flag3 = TrackGen.lengthOfRace != 0;
				if (flag3)
				{
					this.UpdateTrack();
					TrackGen.lengthOfRace--;
				}
				else
				{
					bool flag4 = !this.done;
					if (flag4)
					{
						UnityEngine.Object.Instantiate(this.endCap, base.transform.position, Quaternion.Euler(0f, 180f, 0f));
						this.done = true;
					}
				}
			}
			bool flag5 = this.survivalMode;
			if (flag5)
			{
				// Chance of a spot filling: 2.5% at start, 10% at 60 s, every spot from 78 s.
				this.trafficProbability = (int)(400f - Time.timeSinceLevelLoad * 5f);
				bool flag6 = Time.timeSinceLevelLoad > 40f;
				if (flag6)
				{
					this.danger = 2;
				}
				bool flag7 = Time.timeSinceLevelLoad > 100f;
				if (flag7)
				{
					this.danger = 3;
				}
			}
		}
	}

	public virtual void UpdateTrack()
	{
		// The segment goes at the current point, then the generator moves on, so traffic lands
		// around the next point. An empty Track array fails here.
		Transform transform = (Transform)UnityEngine.Object.Instantiate(this.Track[UnityEngine.Random.Range(0, this.Track.Length)], base.transform.position, Quaternion.identity);
		base.transform.Translate(0f, 0f, 260f);
		int i = 0;
		while (i < this.trafficIterations)
		{
			bool flag = this.generateTraffic;
			if (flag)
			{
				this.SpawnTrafficLoop();
			}
			i++;
		}
	}

	public virtual void SpawnTrafficLoop()
	{
		this.SpawnTraffic(10f, 1, false, this.danger);
		this.SpawnTraffic(21f, 2, false, this.danger);
		this.SpawnTraffic(33f, 3, false, this.danger);
		this.SpawnTraffic(47f, 4, false, this.danger);
		this.SpawnTraffic(59f, 5, false, this.danger);
		this.SpawnTraffic(72f, 6, false, this.danger);
		this.SpawnTraffic(84f, 7, false, this.danger);
		this.SpawnTraffic(93f, 8, false, this.danger);
		// Negative lanes spawn facing backwards and are flagged otherLane.
		this.SpawnTraffic(-10f, -1, true, this.danger);
		this.SpawnTraffic(-21f, -2, true, this.danger);
		this.SpawnTraffic(-33f, -3, true, this.danger);
		this.SpawnTraffic(-45f, -4, true, this.danger);
		this.SpawnTraffic(-59f, -5, true, this.danger);
		this.SpawnTraffic(-72f, -6, true, this.danger);
		this.SpawnTraffic(-84f, -7, true, this.danger);
		this.SpawnTraffic(-93f, -8, true, this.danger);
	}

	public virtual void SpawnTraffic(float xoffset, int lane, bool turn, int dangerLev)
	{
		float zoffset = 0f;
		int chance = 0;
		zoffset = (float)UnityEngine.Random.Range(-130, 130);
		chance = UnityEngine.Random.Range(0, this.trafficProbability);
		// zoffset covers -130..129. A spot is skipped if anything lies between 0.1 and 20 units
		// above the generator's height.
		bool flag = chance < 10 && !Physics.Raycast(base.transform.position + new Vector3(xoffset, 20f, zoffset), -Vector3.up, 19.9f);
		if (flag)
		{
			bool flag2 = !turn;
			Transform transform;
			if (flag2)
			{
				transform = (Transform)UnityEngine.Object.Instantiate(this.traffic[UnityEngine.Random.Range(0, this.traffic.Length)], base.transform.position + new Vector3(xoffset, 1.308319f, zoffset), Quaternion.identity);
			}
			else
			{
				transform = (Transform)UnityEngine.Object.Instantiate(this.traffic[UnityEngine.Random.Range(0, this.traffic.Length)], base.transform.position + new Vector3(xoffset, 1.308319f, zoffset), Quaternion.Euler(0f, 180f, 0f));
				((CarAINonRigid)transform.GetComponent("CarAINonRigid")).otherLane = true;
			}
			((CarAINonRigid)transform.GetComponent("CarAINonRigid")).lane = lane;
			((CarAINonRigid)transform.GetComponent("CarAINonRigid")).dangerLevel = dangerLev;
		}
	}

	public virtual void Main()
	{
		// The survival payout is refreshed every 4 s, starting 4 s in.
		this.InvokeRepeating("UpdateSurvivalCash", 4f, 4f);
	}
}
