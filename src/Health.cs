using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Health : MonoBehaviour {
	
	//General settings. Can be adjusted in inspector
	public float totalHealth = 100;
	public float toughness = 10;
	public Transform spark;
	public Transform[] explosionBodies;
	public ParticleSystem[] explosionParticles;
	public bool instantaneous = false;
	public float explosionMass = .1f;
	
	public bool isPlayer = false;
	
//---------------------------------------------------------
	
	public virtual void Update()
	{
		//Bound to within the viable range of our world space
		transform.position = new Vector3(transform.position.x, Mathf.Clamp( transform.position.y, 0, 50), transform.position.z);
		// Keeps wrecks and cars within x ±145 and y 0 to 50 every frame, overriding physics.
		transform.position = new Vector3(Mathf.Clamp( transform.position.x, -145, 145), transform.position.y, transform.position.z);
		
		//Clamp min at 0 so that it doesn't go into negative numbers
		totalHealth = Mathf.Clamp(totalHealth, 0, 100);
		
		//If they are "destroyed", set this up
		if(totalHealth <= 0 && instantaneous == false)
		{
			// The flag makes Destroyed run only once even though health stays at 0 on later
			// frames.
			instantaneous = true;
			Destroyed();
			
			if(isPlayer)
				StartCoroutine("EndGameCoroutine");
		}

	}
	
	public virtual IEnumerator EndGameCoroutine()
	{
		// The delay lets the wreck play out before the game-over text appears.
		yield return new WaitForSeconds(3.8f);
		
		// If this is the player, then...
		if(isPlayer)
			EndGameTrigger.texts = "Out of health!\nGame Over";
	}
	
	public virtual void OnCollisionEnter(Collision other) 
	{
		float crash = other.relativeVelocity.magnitude;
			
		//Ignore very small bumps
		if(crash > 20)
		{
			//Create sparks
			foreach(ContactPoint contact in other.contacts)
				if(contact.thisCollider.transform.name != "Wheel")
				{
					Instantiate(spark, contact.point, Quaternion.identity);
					
					// Every non-wheel contact point subtracts damage, so one crash with several
					// contacts does damage several times; toughness 10 turns a 30-speed impact
					// into 3 per contact.
					totalHealth -= crash * (1/toughness);
				}
		}
	}
	
	//Destroy the object and shatter it into pieces
	public virtual void Destroyed()
	{
		// The listed effect names match the clones created by CarAINonRigid, which carry "(Clone)"
		// in their names.
		foreach(Transform t in GetComponentsInChildren(typeof(Transform)))
		{
			// If the object's name has the exact value of the "String", then...
			if(t.name == "Lights(Clone)")
				Destroy(t.gameObject);
			
			// If the object's name has the exact value of the "String", then...
			if(t.name == "LightsFront(Clone)")
				Destroy(t.gameObject);
			
			// If the object's name has the exact value of the "String", then...
			if(t.name == "HighwaySplash(Clone)")
				Destroy(t.gameObject);
		}
		
		if(GetComponent("CarAINonRigid"))
			((CarAINonRigid)GetComponent("CarAINonRigid")).enabled = false;
		
		foreach(ParticleSystem g in explosionParticles)
			g.gameObject.SetActive(true);
		
		foreach(Transform e in explosionBodies)
		{
			// Detaching lets each piece fly free as its own rigidbody; layer 8 is given to every
			// debris piece.
			e.parent = null;
			e.gameObject.layer = 8;
			
			// If the object already has a rigidbody, then...
			if(e.rigidbody)
				e.rigidbody.freezeRotation = false;
			else
				e.gameObject.AddComponent(typeof(Rigidbody));
			
			e.gameObject.AddComponent("StaticExplosion");
			
			// If this is the player, then...
			if(isPlayer)
			{
				((StaticExplosion)e.gameObject.GetComponent("StaticExplosion")).timer = 4;
				((StaticExplosion)e.gameObject.GetComponent("StaticExplosion")).isPlayer = true;
			}
			
			e.rigidbody.drag = 2;
			e.rigidbody.angularDrag = 2;
			e.rigidbody.mass = explosionMass;
			
			// With power 0 every random range is empty, so no force or torque is added to the
			// pieces.
			float power = 0;			//+- only
			float x = UnityEngine.Random.Range(-power, power);
			float y = UnityEngine.Random.Range(-power, power);
			float z = UnityEngine.Random.Range(-power, power);
			
			x = x*rigidbody.mass;
			y = y*rigidbody.mass;
			z = z*rigidbody.mass;			//mass, not acceleration
			
			e.rigidbody.AddForce(x, y, z);
			e.rigidbody.AddTorque(x*2, y*2, z*2);
		}
	}
	
	//External damage function
	public virtual void Damage(float amount)
	{
		totalHealth -= amount * (1/toughness);
	}
	
	public virtual void Main() 
	{
		//none
	}
}
