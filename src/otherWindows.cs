/*
 * Three menu window choices: story mode, custom race and survival.
 */
using UnityEngine;

[System.Serializable]
public enum otherWindows {
	storyMode,
	customRace,
	survival
}
