// Stand-in for the Unity engine's physics, plain: bodies move by their velocity, boxes aligned to the
// axes report when they begin, keep and end overlapping, and a 2D point query finds the box under a
// touch. There are no wheel physics: a WheelCollider only keeps its values.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool isKinematic { get; set; }
		public Vector3 centerOfMass { get; set; }

		/// <summary>Every force is taken as an impulse on a body of mass 1.</summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) { velocity += force; }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		/// <summary>Degrees per second about z.</summary>
		public float angularVelocity { get; set; }
		/// <summary>
		/// No mode argument and a mass of 1: velocity grows by force times the frame's delta time,
		/// so a force of (10, 0) at deltaTime 0.02 adds (0.2, 0).
		/// </summary>
		public void AddForce(Vector2 force) { velocity += force * Time.deltaTime; }
		/// <summary>
		/// Inertia is taken as 1 and radians are turned into degrees, so a torque of 1 at deltaTime
		/// 0.02 adds about 1.15 degrees per second.
		/// </summary>
		public void AddTorque(float torque) { angularVelocity += torque * Time.deltaTime * Mathf.Rad2Deg; }
	}

	public class WheelCollider : Component
	{
		public float brakeTorque { get; set; }
		public float motorTorque { get; set; }
		public float steerAngle { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 center { get; set; }
		public Vector2 size { get; set; } = new Vector2(1, 1);
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics2D
	{
		/// <summary>Only a point query: the enabled 2D box under the point nearest the camera.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			RaycastHit2D hit = new RaycastHit2D();
			foreach (Component box in PhysicsWorld.Boxes(true))
			{
				Vector3 min, max;
				PhysicsWorld.Extent(box, out min, out max);
				bool inside = origin.x >= min.x && origin.x <= max.x && origin.y >= min.y && origin.y <= max.y;
				if (inside && (hit.collider == null || box.transform.position.z < hit.transform.position.z))
					hit.collider = (Collider2D)box;
			}
			return hit;
		}
	}

	static class PhysicsWorld
	{
		static Dictionary<(Component, Component), bool> touching = new Dictionary<(Component, Component), bool>();

		internal static List<Component> Boxes(bool flat)
		{
			List<Component> boxes = new List<Component>();
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (flat ? c is BoxCollider2D && ((BoxCollider2D)c).enabled : c is BoxCollider && ((BoxCollider)c).enabled)
							boxes.Add(c);
			return boxes;
		}

		/// <summary>Position plus center, size times scale; a 2D box reaches through every depth.</summary>
		internal static void Extent(Component box, out Vector3 min, out Vector3 max)
		{
			BoxCollider2D flat = box as BoxCollider2D;
			Vector3 center = flat != null ? (Vector3)flat.center : ((BoxCollider)box).center;
			Vector3 size = Vector3.Scale(flat != null ? new Vector3(flat.size.x, flat.size.y, 0) : ((BoxCollider)box).size, box.transform.lossyScale);
			Vector3 half = new Vector3(Mathf.Abs(size.x), Mathf.Abs(size.y), Mathf.Abs(size.z)) / 2;
			Vector3 c = box.transform.position + center;
			if (flat != null) half.z = float.MaxValue;
			min = c - half;
			max = c + half;
		}

		static bool HasBody(Component c)
		{
			GameObject root = c.transform.root.gameObject;
			return root.GetComponent<Rigidbody>() != null || root.GetComponent<Rigidbody2D>() != null;
		}

		internal static void Step()
		{
			float dt = Time.deltaTime;
			// There is no gravity or drag here, unlike Unity, whose bodies use gravity by default,
			// and a 3D body's angularVelocity never turns it: a non-kinematic body only moves by
			// velocity times delta time.
			foreach (Rigidbody body in Engine.Live<Rigidbody>())
				if (!body.isKinematic) body.transform.position += body.velocity * dt;
			foreach (Rigidbody2D body in Engine.Live<Rigidbody2D>())
			{
				body.transform.position += (Vector3)(body.velocity * dt);
				body.transform.rotation = Quaternion.AngleAxis(body.angularVelocity * dt, Vector3.forward) * body.transform.rotation;
			}
			Dictionary<(Component, Component), bool> now = new Dictionary<(Component, Component), bool>();
			foreach (bool flat in new[] { false, true })
			{
				List<Component> boxes = Boxes(flat);
				for (int i = 0; i < boxes.Count; i++)
					for (int j = i + 1; j < boxes.Count; j++)
					{
						Component a = boxes[i], b = boxes[j];
						if (a.transform.root == b.transform.root || !HasBody(a) && !HasBody(b)) continue;
						Vector3 aMin, aMax, bMin, bMax;
						Extent(a, out aMin, out aMax);
						Extent(b, out bMin, out bMax);
						Vector3 lo = new Vector3(System.Math.Max(aMin.x, bMin.x), System.Math.Max(aMin.y, bMin.y), System.Math.Max(aMin.z, bMin.z));
						Vector3 hi = new Vector3(System.Math.Min(aMax.x, bMax.x), System.Math.Min(aMax.y, bMax.y), System.Math.Min(aMax.z, bMax.z));
						if (hi.x <= lo.x || hi.y <= lo.y || hi.z <= lo.z) continue;
						bool trigger = flat ? ((Collider2D)a).isTrigger || ((Collider2D)b).isTrigger : ((Collider)a).isTrigger || ((Collider)b).isTrigger;
						now[(a, b)] = trigger;
						bool began = !touching.ContainsKey((a, b));
						// A trigger pair that already touched sends nothing, so OnTriggerStay is
						// never sent, unlike Unity, which sends it on each physics step.
						if (!began && trigger) continue;
						string message = (trigger ? "OnTriggerEnter" : began ? "OnCollisionEnter" : "OnCollisionStay") + (flat ? "2D" : "");
						Vector3 overlap = hi - lo, middle = (lo + hi) / 2;
						Send(a, b, message, middle, overlap);
						Send(b, a, message, middle, overlap);
					}
			}
			foreach (var pair in touching)
				if (!now.ContainsKey(pair.Key))
				{
					string message = (pair.Value ? "OnTriggerExit" : "OnCollisionExit") + (pair.Key.Item1 is BoxCollider2D ? "2D" : "");
					Send(pair.Key.Item1, pair.Key.Item2, message, Vector3.zero, Vector3.zero);
					Send(pair.Key.Item2, pair.Key.Item1, message, Vector3.zero, Vector3.zero);
				}
			touching = now;
		}

		/// <summary>The contact's normal points out of the other box along the axis of least overlap.</summary>
		static void Send(Component self, Component other, string message, Vector3 middle, Vector3 overlap)
		{
			object arg = other;
			if (message.StartsWith("OnCollision") && message.EndsWith("2D"))
				arg = new Collision2D { gameObject = other.gameObject };
			else if (message.StartsWith("OnCollision"))
			{
				Vector3 d = self.transform.position - other.transform.position, normal = Vector3.zero;
				if (overlap.x <= overlap.y && overlap.x <= overlap.z) normal.x = d.x >= 0 ? 1 : -1;
				else if (overlap.y <= overlap.z) normal.y = d.y >= 0 ? 1 : -1;
				else normal.z = d.z >= 0 ? 1 : -1;
				arg = new Collision { gameObject = other.gameObject, contacts = new[] { new ContactPoint { point = middle, normal = normal } } };
			}
			Engine.Message(self.gameObject, message, arg, false);
		}
	}
}
