/*
 * Moves the object down onto the first surface under it and then lifts it 0.1 units. Main waits
 * 0.1 seconds before doing so.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GroundPlane : MonoBehaviour
{
	public virtual void Place()
	{
		RaycastHit raycastHit = default(RaycastHit);
		// Mask 9 sets bits 0 and 3, so only layers 0 and 3 are hit within 200 units; on a miss the
		// position stays as it was.
		if (Physics.Raycast(transform.position, -Vector3.up, out raycastHit, 200f, 9))
		{
			transform.position = raycastHit.point;
			transform.Translate(0f, 0.1f, 0f);
		}
	}

	public virtual IEnumerator Main()
	{
		yield return new WaitForSeconds(0.1f);
		Place();
		yield break;
	}
}
