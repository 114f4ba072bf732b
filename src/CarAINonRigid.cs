using System;
using UnityEngine;

/*
CarAI Non Rigidbody (CarAINonRigid.cs)
Primary function: AI for regular cars in the game. Drives AI forward, steers them towards anchorPoint, changes lanes occassionally, turns on their design details, and destroys them conveniently.
*/

[Serializable]
public class CarAINonRigid : MonoBehaviour {
	//Public variables
	public Transform[] wheels;
	public float minSpeed = 14f;
	public float maxSpeed = 20f;
	
	//Internal and tuning variables
	float speed = 4;
	float turningAngle = 2;
	public float CoG = -2.0F;
	public float topSpeed = 500;
	public float AIspeed = 1;
	public float anchorPoint = 0;
	public int lane = 0;
	public float damping = 5.0F;
	
	Transform player;
	public bool otherLane = false;
	
	//Create Variables
	public bool createHighwaySplash = true;
	public Vector3 splashOffset;
	public Vector3 lightOffset;
	public Vector3 lightOffsetBack;
	public Transform parentDetailTo;
	
	//Repeating
	public int dangerLevel = 1;
	
	// Creates the splash and light details.
	public virtual void Create() 
	{
		// If the flag is true, then...
		if(createHighwaySplash)
		{
			// Assign variable a value...
			Transform splashInstance = (Transform) Instantiate(StaticExplosion.splashEffect, Vector3.zero, Quaternion.Euler( 180, 0, 0 ));
			splashInstance.parent = parentDetailTo;
			splashInstance.transform.localPosition = splashOffset;
			
			((SplashEffect)splashInstance.GetComponent("SplashEffect")).parentBody = rigidbody;
			
			Transform lightInstance = (Transform) Instantiate(StaticExplosion.lightEffect, Vector3.zero, Quaternion.identity);
			lightInstance.parent = parentDetailTo;
			lightInstance.localEulerAngles = Vector3.zero;
			lightInstance.transform.localPosition = lightOffset;
			
			Transform lightIBackInstance = (Transform) Instantiate(StaticExplosion.lightEffectBack, Vector3.zero, Quaternion.Euler( 180, 0, 0 ));
			lightIBackInstance.parent = parentDetailTo;
			lightIBackInstance.localEulerAngles = new Vector3(180, 0, 0);
			lightIBackInstance.transform.localPosition = lightOffsetBack;
		}
	}
	
	public virtual void Start()
	{
		// If the variable has no value, then...
		if(!parentDetailTo)
			parentDetailTo = transform;			// Assign variable a value...
		
		if(createHighwaySplash)
		{
			Transform splashInstance = (Transform) Instantiate(StaticExplosion.splashEffect, Vector3.zero, Quaternion.Euler( 180, 0, 0 ));
			splashInstance.parent = parentDetailTo;
			splashInstance.transform.localPosition = splashOffset;
			
			((SplashEffect)splashInstance.GetComponent("SplashEffect")).parentBody = rigidbody;
			
			Transform lightInstance = (Transform) Instantiate(StaticExplosion.lightEffect, Vector3.zero, Quaternion.identity);
			lightInstance.parent = parentDetailTo;
			lightInstance.localEulerAngles = Vector3.zero;
			lightInstance.transform.localPosition = lightOffset;
			
			Transform lightIBackInstance = (Transform) Instantiate(StaticExplosion.lightEffectBack, Vector3.zero, Quaternion.Euler( 180, 0, 0 ));
			lightIBackInstance.parent = parentDetailTo;
			lightIBackInstance.localEulerAngles = new Vector3(180, 0, 0);
			lightIBackInstance.transform.localPosition = lightOffsetBack;
		}
		
		// Start fails with a null reference if no object tagged "Player" exists when the car
		// spawns; FixedUpdate only guards against the player disappearing later.
		player = GameObject.FindWithTag("Player").transform;
		
		// Must run before the first FixedUpdate so anchorPoint matches the starting lane instead
		// of staying at 0.
		CorrelateLaneToPosition();
		
		rigidbody.centerOfMass = new Vector3(0, CoG, 0);
		
		// Each car gets one random cruise factor between minSpeed and maxSpeed, fixed for its
		// lifetime.
		speed = UnityEngine.Random.Range(minSpeed, maxSpeed);
	}
	
	public virtual void FixedUpdate () 
	{
		//If the player is absent, then return...
		if(!player)
			return;
		
		// If a car is less than 550m away from the player, then run carAI...
		if(transform.position.z - player.transform.position.z <= 550)
		{
			// Sums the absolute x and z velocities rather than taking the true magnitude, so
			// diagonal motion reads higher; clamped above zero before use.
			float velocity = Mathf.Abs(rigidbody.velocity.z) + Mathf.Abs(rigidbody.velocity.x);
			velocity = Mathf.Clamp(velocity, .001f, 10000000);
			// With speed 15, velocity 100 and topSpeed 500, boost is 15 - 0.2 = 14.8, so the drive
			// force falls only slightly as the car speeds up.
			float boost = speed - (velocity/topSpeed); 		//boost is variable based on current speed and variable
			
			float turn = 0f;					//amount of veering / moving left or right
			
			
			foreach(Transform w in wheels) 
				w.Rotate(velocity/60, 0, 0);
			
			// Obstacle checks run only while the car sits within half a unit of its lane centre;
			// otherwise it keeps steering toward the centre.
			if( transform.position.x < (anchorPoint + .5f) && transform.position.x > (anchorPoint - .5f) )
			{
				//Raycast forward to see if there is a upcoming danger
				RaycastHit danger = new RaycastHit();
				// Only cars with dangerLevel 2 or higher swerve for obstacles up to 240 units
				// ahead; all cars brake for anything within 40.
				if(dangerLevel >= 2 && Physics.Raycast(transform.position, otherLane ? -Vector3.forward : Vector3.forward, out danger, 240))
				{
					ChangeLanes(40);
				}
				
				//Raycast very close and high-def to see if there is sudden danger
				if(Physics.Raycast(transform.position, otherLane ? -Vector3.forward : Vector3.forward, out danger, 40))
					Braking();
			}
			else
			{
				// Steering force is proportional to the offset: a car at x = 25 in lane 2 (anchor
				// 21) gets a turn of -4.
				turn = -(transform.position.x - anchorPoint);			//start drifting to them to into the anchorlane
					
				Steer(turn);
			}
			
			Drive(boost);
											
			Quaternion desiredRot;
			if(!otherLane)
				desiredRot = Quaternion.LookRotation( (transform.position + Vector3.forward * 100 + new Vector3(turn,0,0)) - transform.position);			//Smoothly turn
			else
				desiredRot = Quaternion.LookRotation( (transform.position - Vector3.forward * 100 + new Vector3(turn,0,0)) - transform.position);			//Smoothly turn
			// A damping of 1 or more makes Slerp snap straight to desiredRot; only values below 1
			// give a gradual turn.
			transform.rotation = Quaternion.Slerp(transform.rotation, desiredRot, damping);
			rigidbody.AddTorque( 0, turn * .001f * rigidbody.angularDrag, 0);
		}
		//If the player doesn't need them anymore, they destroy themselves
		if(transform.position.z - player.position.z < -200)
		{
			Destroy(gameObject);
		}
	}
	
	public virtual void Steer(float input)
	{
		rigidbody.AddForce( (Vector3.right * input) );
	}
	
	public virtual void Drive(float boost)
	{
		rigidbody.AddForce( (transform.forward * speed * boost) );
	}
	
	public virtual void Braking()
	{
		// Each call keeps two thirds of the velocity, so braking on consecutive physics steps
		// compounds quickly.
		rigidbody.velocity = rigidbody.velocity / 1.5F;
	}
	
	public virtual void ChangeLanesRepeat()
	{
		// Only dangerLevel 3 cars change lanes on the repeating timer.
		if(dangerLevel == 3)
			ChangeLanes(40);
	}
	
	public virtual void ChangeLanes(int manualOverride)
	{
		int dir = 0;			//Left or right?
		
		// The value 40 asks for a random direction; 0 and 1 force right or left.
		if(manualOverride == 40)		//40 is for random assignment of left or right
			dir = UnityEngine.Random.Range(0,2);		//Min inclusive - max exclusive
		else
			dir = manualOverride;		//Else, manual overwrite (mainly for opposing lanes)
			
		if(dir == 0)		//Attempt to go right
		{
			//If there is a car there. Cancel and return
			RaycastHit side = new RaycastHit();
			// A side sweep of 15 units blocks the move when anything is alongside; in that case
			// the lane does not change at all.
			if(rigidbody.SweepTest(transform.right, out side, 15))
				return;
				
			//Else, turn right
			if(!otherLane)
				if(lane < 8)
					lane++;
				else
					ChangeLanes(1);					//If not possible, attempt alternative
			else
				if(lane > -8)
					lane--;
				else
					ChangeLanes(1);						//If not possible, attempt alternative
		}
		
		if(dir == 1)		//Attempt to go left
		{
			//If there is a car there. Cancel and return
			RaycastHit side = new RaycastHit();
			if(rigidbody.SweepTest(-transform.right, out side, 15))
				return;
				
			//Else, turn left
			if(!otherLane)
				if(lane > 1)
					lane--;
				else
					ChangeLanes(0);						//If not possible, attempt alternative
			else
				if(lane < -1)
					lane++;
				else
					ChangeLanes(0);						//If not possible, attempt alternative
		}
		
		// A side-blocked attempt returns before this, leaving anchorPoint unchanged.
		CorrelateLaneToPosition();		//Force right behavior
	}
	
	/// <summary>
	/// Maps lane numbers to x positions, mirrored for opposing lanes; lane 0 or any value outside
	/// ±1..8 leaves anchorPoint unchanged.
	/// </summary>
	public virtual void CorrelateLaneToPosition()
	{
		if(lane == 1)
			anchorPoint = 10;
		
		if(lane == 2)
			anchorPoint = 21;
		
		if(lane == 3)
			anchorPoint = 33;
		
		if(lane == 4)
			anchorPoint = 47;
		
		if(lane == 5)
			anchorPoint = 59;
		
		if(lane == 6)
			anchorPoint = 72;
		
		if(lane == 7)
			anchorPoint = 84;
		
		if(lane == 8)
			anchorPoint = 93;
		
		if(lane == -1)
			anchorPoint = -10;
		
		if(lane == -2)
			anchorPoint = -21;
		
		if(lane == -3)
			anchorPoint = -33;
		
		if(lane == -4)
			anchorPoint = -47;
		
		if(lane == -5)
			anchorPoint = -59;
		
		if(lane == -6)
			anchorPoint = -72;
		
		if(lane == -7)
			anchorPoint = -84;
		
		if(lane == -8)
			anchorPoint = -93;
	}
	
	public virtual void Main() 
	{
		// The repeat interval is drawn once, so each car changes lanes at its own steady rate of
		// 10 to 40 seconds.
		InvokeRepeating("ChangeLanesRepeat", 1.0f, UnityEngine.Random.Range(10.0f, 40.0f));
	}
}
