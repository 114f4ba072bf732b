/*
 * Four ramp-related states: exit, missed, entry ramp, too far back.
 */
using UnityEngine;

[System.Serializable]
public enum states {
	exitRamp,
	missedRamp,
	entryRamp,
	tooFarBack
}
