/*
 * Plays one clip chosen at random from clips on the attached AudioSource.
 */
using System;

[Serializable]
public class RandomMusic : UnityEngine.MonoBehaviour
{
	public UnityEngine.AudioClip[] clips;
	public virtual void Start()
	{
		audio.clip = clips[UnityEngine.Random.Range(0, clips.Length)];
		audio.Play();
	}
	public virtual void Main()
	{
	}
}
