/*
 * Holds one brands value for the object; its methods do nothing.
 */
using System;

[Serializable]
public class Branding : UnityEngine.MonoBehaviour
{
	public brands brand;
	public virtual void Start()
	{
	}
	public virtual void Main()
	{
	}
}
