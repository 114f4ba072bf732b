/*
 * Eases the object's z toward -20 times num; each click increments num until 5, then loads level
 * 1.
 */
using UnityEngine;

[System.Serializable]
public class LaneOffsetMover : MonoBehaviour {
	public float pos;
	private float holder = 0f;
	public float damping = 5f;
	public int num;
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
	Vector3 temp;
	pos = -num * 20;
	temp = transform.position;
	// holder carries SmoothDamp's velocity between frames.
	temp.z = Mathf.SmoothDamp(transform.position.z, pos, ref holder, damping);
	transform.position = temp;
	if(Input.GetMouseButtonDown(0))
	{
		if(num < 5)
			num += 1;
		else
			Application.LoadLevel(1);
	}
	}
}
