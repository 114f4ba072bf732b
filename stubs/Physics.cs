// Stand-in for the Unity engine's physics, kept plain: box colliders are world axis-aligned boxes
// (rotation ignored), bodies integrate force, drag and torque with no gravity and no collision
// response, and overlaps that begin send OnTriggerEnter or OnCollisionEnter.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (var t = transform; t != null; t = t.parent)
					if (t.rigidbody) return t.rigidbody;
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal Vector3 Min => transform.position + center - size / 2;
		internal Vector3 Max => transform.position + center + size / 2;
	}

	public struct WheelFrictionCurve
	{
		public float stiffness;
	}

	public class WheelCollider : Collider
	{
		public float radius = 0.5f;
		public float suspensionDistance = 0.3f;
		public float motorTorque, brakeTorque, steerAngle;
		public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { stiffness = 1 };
		public float rpm { get; internal set; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Collider thisCollider;
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public class Rigidbody : Component
	{
		public float mass = 1f, drag, angularDrag = 0.05f;
		public Vector3 velocity, angularVelocity, centerOfMass;
		public bool freezeRotation;
		Vector3 force, torque;

		public void AddForce(Vector3 f) => force += f;
		public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
		public void AddTorque(float x, float y, float z) => torque += new Vector3(x, y, z);

		/// <summary>Would this body's boxes, moved along direction, meet another root's collider within distance?</summary>
		public bool SweepTest(Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = default;
			bool found = false;
			foreach (var own in Physics.Boxes().Where(b => b.attachedRigidbody == this))
			{
				Vector3 half = own.size / 2, origin = own.Min + half;
				foreach (var other in Physics.Boxes().Where(b => b.transform.root != transform.root))
					if (Physics.Enter(origin, direction.normalized, other.Min - half, other.Max + half, out float t) && t <= distance && (!found || t < hitInfo.distance))
					{
						hitInfo = new RaycastHit { point = origin + direction.normalized * t, distance = t, collider = other };
						found = true;
					}
			}
			return found;
		}

		internal void Integrate(float dt, IEnumerable<WheelCollider> wheels)
		{
			foreach (var wheel in wheels)
			{
				Quaternion turned = wheel.transform.rotation * Quaternion.Euler(0, wheel.steerAngle, 0);
				Vector3 heading = turned * Vector3.forward, side = turned * Vector3.right;
				// Motor torque is added straight to the body as a force along the wheel's heading,
				// with no division by the radius and no suspension or ground contact, so a wheel
				// pushes even in the air, unlike Unity's WheelCollider, which drives only a
				// grounded wheel, through its tyre friction.
				force += heading * wheel.motorTorque;
				// A steered wheel turns the body about its up axis, faster the further it sits from the centre.
				float reach = Math.Abs(wheel.transform.localPosition.z), turn = wheel.steerAngle * MathF.PI / 180;
				if (reach > 0 && turn != 0)
					transform.rotation = Quaternion.AngleAxis(Vector3.Dot(velocity, transform.forward) * MathF.Sin(turn) / (2 * reach) * dt * 180 / MathF.PI, transform.up) * transform.rotation;
				velocity -= side * Vector3.Dot(velocity, side) * Mathf.Clamp(wheel.sidewaysFriction.stiffness * 10 * dt, 0, 1);
				float speed = velocity.magnitude, slowing = wheel.brakeTorque / mass * dt;
				velocity = speed <= slowing ? Vector3.zero : velocity * (1 - slowing / speed);
				wheel.rpm = Vector3.Dot(velocity, heading) / (2 * MathF.PI * wheel.radius) * 60;
			}
			velocity = (velocity + force / mass * dt) * Math.Max(0, 1 - drag * dt);
			// Torque is divided by mass rather than by an inertia tensor, and centerOfMass is
			// never read, unlike Unity, where both shape how torque turns the body.
			angularVelocity = (angularVelocity + torque / mass * dt) * Math.Max(0, 1 - angularDrag * dt);
			transform.position += velocity * dt;
			if (!freezeRotation && angularVelocity.magnitude > 0)
				transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * 180 / MathF.PI, angularVelocity) * transform.rotation;
			force = torque = Vector3.zero;
		}
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

		internal static IReadOnlyList<BoxCollider> Boxes() => Engine.Live<BoxCollider>();

		// Where a ray from origin first enters the box; a ray that starts inside it does not hit it.
		internal static bool Enter(Vector3 origin, Vector3 direction, Vector3 min, Vector3 max, out float t)
		{
			float near = 0, far = float.MaxValue;
			t = 0;
			for (int axis = 0; axis < 3; axis++)
			{
				float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
				float d = axis == 0 ? direction.x : axis == 1 ? direction.y : direction.z;
				float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z, hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
				if (Math.Abs(d) < 1e-9f) { if (o < lo || o > hi) return false; continue; }
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			t = near;
			return near <= far && near > 0;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = default;
			float best = maxDistance;
			foreach (var box in Boxes().Where(b => (layerMask & (1 << b.gameObject.layer)) != 0))
				if (Enter(origin, direction.normalized, box.Min, box.Max, out float t) && t <= best)
				{
					best = t;
					hitInfo = new RaycastHit { point = origin + direction.normalized * t, distance = t, collider = box };
				}
			return hitInfo.collider != null;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Raycast(origin, direction, out _, maxDistance);

		public static Collider[] OverlapSphere(Vector3 position, float radius) =>
			Boxes().Where(b => (Vector3.Max(b.Min, Vector3.Min(position, b.Max)) - position).magnitude <= radius).ToArray<Collider>();

		internal static void Step(float dt)
		{
			var wheels = Engine.Live<WheelCollider>().ToLookup(w => w.attachedRigidbody);
			foreach (var body in Engine.Live<Rigidbody>()) body.Integrate(dt, wheels[body]);
			var boxes = Boxes().Select(b => (box: b, root: b.transform.root, moves: (bool)b.attachedRigidbody, min: b.Min, max: b.Max)).ToArray();
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Length; i++)
				for (int j = i + 1; j < boxes.Length; j++)
				{
					var (a, b) = (boxes[i], boxes[j]);
					if (a.root == b.root || !(a.moves || b.moves) || a.min.x > b.max.x || b.min.x > a.max.x
						|| a.min.y > b.max.y || b.min.y > a.max.y || a.min.z > b.max.z || b.min.z > a.max.z) continue;
					now.Add((a.box, b.box));
					// Only the first step of an overlap sends a message: there is no
					// OnTriggerStay, OnTriggerExit, OnCollisionStay or OnCollisionExit, all of
					// which Unity sends.
					if (!touching.Contains((a.box, b.box))) Touch(a.box, b.box);
				}
			touching = now;
		}

		static void Touch(BoxCollider a, BoxCollider b)
		{
			if (a.isTrigger || b.isTrigger)
			{
				Tell(a, "OnTriggerEnter", b);
				Tell(b, "OnTriggerEnter", a);
				return;
			}
			Vector3 point = (Vector3.Max(a.Min, b.Min) + Vector3.Min(a.Max, b.Max)) / 2;
			Vector3 relative = (a.attachedRigidbody?.velocity ?? Vector3.zero) - (b.attachedRigidbody?.velocity ?? Vector3.zero);
			Tell(a, "OnCollisionEnter", new Collision { relativeVelocity = relative, collider = b, contacts = new[] { new ContactPoint { point = point, thisCollider = a } } });
			Tell(b, "OnCollisionEnter", new Collision { relativeVelocity = -relative, collider = a, contacts = new[] { new ContactPoint { point = point, thisCollider = b } } });
		}

		// The collider's object hears it, and the body's object too where that is another.
		static void Tell(Collider collider, string message, object argument)
		{
			if (!collider) return;
			collider.gameObject.SendMessage(message, argument);
			var body = collider.attachedRigidbody;
			if (body && body.gameObject != collider.gameObject) body.gameObject.SendMessage(message, argument);
		}
	}
}
