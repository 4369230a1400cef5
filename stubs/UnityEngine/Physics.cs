// Stand-in for the Unity engine's physics: a plain step, not a physics engine. Written from the game's calls.
// Its rules, once a frame, for every body:
// - gravity pulls it, and AddForce adds force / mass x step to its velocity;
// - each wheel collider under it, while it is on the ground, pushes it along +z with motorTorque / radius,
//   and brakes it with wheelDampingRate x spin / radius, the spin being speed / radius;
// - velocity moves it, and it rests on top of the non-trigger box below it;
// - a wheel's rpm follows the speed; on the ground, its forwardSlip is motorTorque x extremumSlip / 1000,
//   so a full slider on a loose friction curve slips, a low slider does not.
// A trigger box gets OnTriggerEnter, Stay and Exit, with the other box, as a body's box starts, keeps and stops overlapping it.
// Raycast hits the nearest box along the ray within the distance, but none that it starts inside.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static HashSet<(BoxCollider trigger, BoxCollider other)> overlapping = new HashSet<(BoxCollider, BoxCollider)>();

		internal static void Step()
		{
			float step = Time.deltaTime;
			List<BoxCollider> boxes = Engine.All<BoxCollider>();
			List<WheelCollider> wheels = Engine.All<WheelCollider>();
			foreach (Rigidbody body in Engine.All<Rigidbody>())
			{
				Vector3 velocity = body.velocity + (body.useGravity ? gravity * step : new Vector3());
				foreach (WheelCollider wheel in wheels)
				{
					if (wheel.GetComponentInParent<Rigidbody>() != body)
					{
						continue;
					}
					if (body.grounded)
					{
						float brake = wheel.wheelDampingRate * velocity.z / wheel.radius;
						velocity.z += (wheel.motorTorque - brake) / wheel.radius / body.mass * step;
					}
					wheel.rpm = velocity.z / (2 * (float)System.Math.PI * wheel.radius) * 60;
				}
				Vector3 position = body.transform.position + velocity * step;
				BoxCollider own = body.GetComponent<BoxCollider>();
				float bottom = position.y - (own ? own.size.y / 2 : 0);
				body.grounded = false;
				foreach (BoxCollider box in boxes)
				{
					Vector3 min = box.min, max = box.max;
					if (!box.isTrigger && box != own && position.x > min.x && position.x < max.x
						&& position.z > min.z && position.z < max.z && bottom < max.y && position.y > box.transform.position.y)
					{
						position.y += max.y - bottom;
						velocity.y = System.Math.Max(velocity.y, 0);
						body.grounded = true;
					}
				}
				body.velocity = velocity;
				body.transform.position = position;
			}

			HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
			foreach (BoxCollider trigger in boxes)
			{
				foreach (BoxCollider other in boxes)
				{
					if (trigger.isTrigger && !other.isTrigger && other.GetComponent<Rigidbody>() != null && Overlap(trigger, other))
					{
						now.Add((trigger, other));
						trigger.gameObject.SendMessage(overlapping.Contains((trigger, other)) ? "OnTriggerStay" : "OnTriggerEnter", other);
					}
				}
			}
			foreach (var pair in overlapping)
			{
				if (!now.Contains(pair) && pair.trigger.gameObject)
				{
					pair.trigger.gameObject.SendMessage("OnTriggerExit", pair.other);
				}
			}
			overlapping = now;
		}

		static bool Overlap(BoxCollider a, BoxCollider b)
		{
			for (int i = 0; i < 3; i++)
			{
				if (a.min[i] >= b.max[i] || b.min[i] >= a.max[i])
				{
					return false;
				}
			}
			return true;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			foreach (BoxCollider box in Engine.All<BoxCollider>())
			{
				//Where the ray enters and leaves the box's slab on each axis
				float enter = 0, exit = float.MaxValue;
				bool inside = true;
				for (int i = 0; i < 3; i++)
				{
					float origin = ray.origin[i], direction = ray.direction[i], min = box.min[i], max = box.max[i];
					inside &= origin > min && origin < max;
					if (direction == 0)
					{
						exit = origin < min || origin > max ? -1 : exit;
						continue;
					}
					float a = (min - origin) / direction, b = (max - origin) / direction;
					enter = System.Math.Max(enter, System.Math.Min(a, b));
					exit = System.Math.Min(exit, System.Math.Max(a, b));
				}
				if (!inside && enter <= exit && enter <= nearest)
				{
					nearest = enter;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public bool useGravity = true;
		public Vector3 velocity;
		public Vector3 centerOfMass;
		internal bool grounded;

		public void AddForce(float x, float y, float z)
		{
			velocity = velocity + new Vector3(x, y, z) * (Time.deltaTime / mass);
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	//A box of that size, centred on its transform
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);

		internal Vector3 min
		{
			get { return transform.position - size * 0.5f; }
		}

		internal Vector3 max
		{
			get { return transform.position + size * 0.5f; }
		}
	}

	public class WheelCollider : Collider
	{
		public float radius = 0.5f;
		public float motorTorque;
		public float wheelDampingRate = 0.25f;
		public WheelFrictionCurve forwardFriction = new WheelFrictionCurve { extremumSlip = 0.4f };
		public float rpm { get; internal set; }

		public void GetWorldPose(out Vector3 pos, out Quaternion quat)
		{
			pos = transform.position;
			quat = transform.rotation;
		}

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit { forwardSlip = motorTorque * forwardFriction.extremumSlip / 1000 };
			Rigidbody body = GetComponentInParent<Rigidbody>();
			return body && body.grounded;
		}
	}

	public struct WheelFrictionCurve
	{
		public float extremumSlip;
	}

	public struct WheelHit
	{
		public float forwardSlip;
	}
}
