/*
 * Pressing H toggles min, and each frame y eases toward 0 when min is set or toward -0.18
 * otherwise.
 */
using System;
using UnityEngine;

[Serializable]
public class HUD : MonoBehaviour 
{
	public float posHold;
	public float desired = 1.0f;
	public float damping = 5.0f;
	public bool min;
	
	public virtual void Update() 
	{
		if(Input.GetKeyDown("h"))
			min = !min;
		
		if(min)
			desired = 0;
		else
			desired = -0.18f;
		
		// posHold keeps SmoothDamp's velocity between frames; damping is the smooth time.
		float yy = Mathf.SmoothDamp(transform.position.y,desired,ref posHold,damping);
		transform.position = new Vector3(transform.position.x, yy, transform.position.z);
	}
	
	public virtual void Main() 
	{
		//none
	}
}
