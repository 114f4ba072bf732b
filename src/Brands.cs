/*
 * Defines the brands enum with four values: PSI, FI, DDD and CC.
 */
using UnityEngine;

[System.Serializable]
public enum brands {
	PSI,
	FI,
	DDD,
	CC
}
