/*
 * Randomizes its own yaw and the spawn point's yaw each frame; after Main runs, Spawn instantiates
 * a random prefab there every three seconds.
 */
using UnityEngine;

[System.Serializable]
public class Spawner : MonoBehaviour {
	public Transform me;
	public Transform spawnPoint;
	public Transform[] spawned;
	public virtual void Spawn() {
	Instantiate(spawned[Random.Range(0, spawned.Length)], spawnPoint.position, spawnPoint.rotation);
	}
	public virtual void Update() {
	int random = Random.Range(0, 360);
	Vector3 rotationVal;
	int tweak;
	rotationVal = transform.localEulerAngles;
	rotationVal.y = random;
	transform.localEulerAngles = rotationVal;
	// Integer Random.Range excludes its maximum, so tweak lies in 150..209.
	tweak = Random.Range(150,210);
	rotationVal = spawnPoint.transform.localEulerAngles;
	rotationVal.y = tweak;
	spawnPoint.transform.localEulerAngles = rotationVal;
	}
	public virtual void Main() {
	InvokeRepeating("Spawn", 3, 3);
	}
}
