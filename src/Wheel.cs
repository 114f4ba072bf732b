using System;
using UnityEngine;

[Serializable]
public class Wheel : MonoBehaviour {
	//Public variables
	public Transform graphic;
	public WheelCollider collide;
	
	//Assigned through the external setters
	float trq = 0;
	float strAng = 0;
	float brk;
	
	public float stiffnessSetting;
	
	//Intialiser
	public Wheel()
	{
		stiffnessSetting = 1;
	}
	
	public virtual void Update() 
	{
	}
	
	//The heavier physics are adjusted here in FixedUpdate. Primarily transferring variable values to their other classes.
	public virtual void FixedUpdate () 
	{
		//Lock the physics wheel to the graphical wheel with initial Raycast
		RaycastHit hit;
		hit = new RaycastHit();
		// Casts down as far as the wheel can reach; with no ground hit the graphic sits at full
		// suspension extension.
		float dist = collide.radius + collide.suspensionDistance;
		if(Physics.Raycast(transform.position, -transform.up, out hit, dist))
			graphic.localPosition = new Vector3(graphic.localPosition.x, -hit.distance + collide.radius, graphic.localPosition.z);
		else
			graphic.localPosition = new Vector3(graphic.localPosition.x, -dist + collide.radius, graphic.localPosition.z);
		
		//Adjust the wheel steering with data passed in
		graphic.localEulerAngles = new Vector3(graphic.localEulerAngles.x, strAng, graphic.localEulerAngles.z);
		
		//Apply drive force to the wheels
		collide.motorTorque = trq;
		collide.steerAngle = strAng;
		// Brake, torque and steer persist until set again, except brk, which is cleared at the end
		// of each step, so callers must call Brake every physics step.
		collide.brakeTorque = brk;
		
		//For esthetic sake, set a simulated steering toughness calculation
		if(brk > 0)
		{
			// Sideways grip uses stiffnessSetting while braking and drops to 0.4 otherwise.
			float sim = stiffnessSetting;
			WheelFrictionCurve friction = collide.sidewaysFriction;
			friction.stiffness = sim;
			collide.sidewaysFriction = friction;
		}
		else
		{
			float sim = 0.4f;	
			WheelFrictionCurve friction = collide.sidewaysFriction;
			friction.stiffness = sim;
			collide.sidewaysFriction = friction;
		}
		
		//Apply rolling graphic
		graphic.Rotate(collide.rpm / 60,0,0);
		
		//Reset break evaluation
		brk = 0;
		
	}
	
	//External variable setters
	public virtual void AddWheelForce(float torque)
	{
		trq = torque;
	}
	
	public virtual void SetTurning(float turn)
	{
		strAng = turn;
	}
	
	public virtual void Brake(float brake)
	{
		brk = brake;
	}
	
	public virtual void Main()
	{
		//none
	}
}
