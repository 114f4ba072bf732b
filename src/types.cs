/*
 * Five weapon types; Weapon.weaponType picks which firing method acts.
 */
using UnityEngine;

[System.Serializable]
public enum types {
	laser,
	machineGun,
	gun,
	cannon,
	mines
}
