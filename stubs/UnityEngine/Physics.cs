// Stand-in for UnityEngine's Physics (PhysX not rebuilt): raycasts against collider boxes, and a plain step of the bodies with touches between boxes.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public float distance;
		public Vector3 point, normal;
		public Collider collider;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		// Boxes this close touch, as Unity's default contact offset, so a body resting on another stays in touch.
		internal const float contactOffset = 0.01f;

		// Every layer but "Ignore Raycast".
		const int defaultMask = ~(1 << 2);

		public static bool Raycast(Ray ray, float distance) { return Raycast(ray, distance, defaultMask); }

		public static bool Raycast(Ray ray, float distance, int layerMask)
		{
			RaycastHit hit;
			return cast(ray.origin, ray.direction, distance, layerMask, out hit);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return cast(origin, direction.normalized, distance, defaultMask, out hitInfo);
		}

		// The nearest box on a layer in the mask; a box that holds the start is passed through.
		static bool cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, out RaycastHit hit)
		{
			hit = new RaycastHit();
			hit.distance = float.MaxValue;
			foreach (WorldBox box in collect())
			{
				Vector3 normal;
				if ((layerMask & 1 << box.owner.gameObject.layer) == 0 || box.holds(origin)) continue;
				float distance = box.cast(origin, direction, maxDistance, out normal);
				if (distance < 0 || distance >= hit.distance) continue;
				hit.distance = distance;
				hit.normal = normal;
				hit.point = origin + direction * distance;
				hit.collider = box.owner;
			}
			return hit.collider != null;
		}

		// The enabled colliders of active objects, as world boxes.
		static List<WorldBox> collect()
		{
			List<WorldBox> boxes = new List<WorldBox>();
			foreach (GameObject go in GameObject.all)
			{
				if (!go.activeInHierarchy) continue;
				foreach (Collider collider in go.GetComponents<Collider>())
					if (collider.enabled) boxes.Add(collider.worldBox());
			}
			return boxes;
		}

		// Pairs touching after the last step; the contact is as the first collider sees it.
		static Dictionary<(Collider, Collider), ContactPoint> touching = new Dictionary<(Collider, Collider), ContactPoint>();

		// One fixed step, run by the frame loop after FixedUpdate: bodies move, then boxes of different
		// roots that meet (one of them with a body; layer pairs set to ignore never meet) get
		// OnTrigger*/OnCollision* messages, and solid ones are pushed apart.
		internal static void step()
		{
			Dictionary<Rigidbody, Vector3> moved = new Dictionary<Rigidbody, Vector3>();
			foreach (GameObject go in GameObject.all.ToArray())
			{
				Rigidbody body = go.activeInHierarchy ? go.GetComponent<Rigidbody>() : null;
				if (body == null) continue;
				Vector3 start = body.transform.position;
				body.integrate(Time.fixedDeltaTime);
				moved[body] = body.transform.position - start;
			}
			List<WorldBox> boxes = collect();
			foreach (WorldBox box in boxes)
			{
				box.body = box.owner.attachedRigidbody;
				box.root = box.owner.transform.root;
			}
			Dictionary<(Collider, Collider), ContactPoint> now = new Dictionary<(Collider, Collider), ContactPoint>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					WorldBox a = boxes[i], b = boxes[j];
					if (a.root == b.root || a.body == null && b.body == null || LayerMask.ignores(a.owner.gameObject.layer, b.owner.gameObject.layer)) continue;
					ContactPoint contact;
					if (meet(a, b, moved, boxes, out contact)) now[(a.owner, b.owner)] = contact;
				}
			Dictionary<(Collider, Collider), ContactPoint> before = touching;
			touching = now;
			foreach (KeyValuePair<(Collider, Collider), ContactPoint> pair in now)
			{
				bool stay = before.ContainsKey(pair.Key) || before.ContainsKey((pair.Key.Item2, pair.Key.Item1));
				tell(stay ? "Stay" : "Enter", pair.Value);
			}
			foreach (KeyValuePair<(Collider, Collider), ContactPoint> pair in before)
			{
				Collider a = pair.Key.Item1, b = pair.Key.Item2;
				if (now.ContainsKey(pair.Key) || now.ContainsKey((b, a)) || !live(a) || !live(b)) continue;
				tell("Exit", pair.Value);
			}
		}

		static bool live(Collider collider)
		{
			return collider != null && collider.enabled && collider.gameObject.activeInHierarchy;
		}

		// Whether a meets b this step, along the way either body went; solid ones are then pushed
		// apart and stop moving into each other.
		static bool meet(WorldBox a, WorldBox b, Dictionary<Rigidbody, Vector3> moved, List<WorldBox> boxes, out ContactPoint contact)
		{
			contact = new ContactPoint();
			Vector3 sweep = travel(a.body, moved) - travel(b.body, moved), gap = a.center - b.center, reach = a.extent + b.extent;
			float length = sweep.magnitude;
			if (System.Math.Abs(gap.x) > reach.x + length || System.Math.Abs(gap.y) > reach.y + length || System.Math.Abs(gap.z) > reach.z + length) return false;
			float inverseA = inverseMass(a.body), inverseB = inverseMass(b.body), share = inverseA + inverseB;
			bool solid = !a.owner.isTrigger && !b.owner.isTrigger;
			Vector3 normal;
			float depth = a.overlap(b, out normal);
			if (depth <= -contactOffset)
			{
				// A fast move is tried again at points along the way, earliest first.
				float thinnest = System.Math.Min(System.Math.Min(a.half[0], a.half[1]), System.Math.Min(System.Math.Min(a.half[2], b.half[0]), System.Math.Min(b.half[1], b.half[2])));
				int steps = (int)System.Math.Ceiling(length / System.Math.Max(thinnest, 0.01f));
				Vector3 end = a.center;
				for (int k = 1; k < steps && depth <= -contactOffset; k++)
				{
					a.center = end - sweep * (1 - (float)k / steps);
					depth = a.overlap(b, out normal);
				}
				Vector3 back = a.center - end;
				a.center = end;
				if (depth <= -contactOffset) return false;
				if (solid)
				{
					shift(a.body, back * inverseA / share, boxes);
					shift(b.body, -back * inverseB / share, boxes);
				}
			}
			contact.thisCollider = a.owner;
			contact.otherCollider = b.owner;
			contact.normal = normal;
			contact.point = b.closest(a.center);
			if (!solid) return true;
			depth = System.Math.Max(depth, 0);
			shift(a.body, normal * depth * inverseA / share, boxes);
			shift(b.body, -normal * depth * inverseB / share, boxes);
			float closing = Vector3.Dot(velocity(a.body) - velocity(b.body), normal);
			if (closing < 0)
			{
				if (inverseA > 0) a.body.velocity -= normal * closing * inverseA / share;
				if (inverseB > 0) b.body.velocity += normal * closing * inverseB / share;
			}
			return true;
		}

		static Vector3 travel(Rigidbody body, Dictionary<Rigidbody, Vector3> moved)
		{
			Vector3 distance;
			return body != null && moved.TryGetValue(body, out distance) ? distance : Vector3.zero;
		}

		static float inverseMass(Rigidbody body) { return body == null ? 0 : 1 / body.mass; }

		static Vector3 velocity(Rigidbody body) { return body == null ? Vector3.zero : body.velocity; }

		// Moves a body and the boxes that go with it.
		static void shift(Rigidbody body, Vector3 by, List<WorldBox> boxes)
		{
			if (body == null || by.sqrMagnitude == 0) return;
			body.transform.position += by;
			foreach (WorldBox box in boxes)
				if (box.body == body) box.center += by;
		}

		// Sends the message to both colliders' objects and to their bodies' objects.
		static void tell(string what, ContactPoint contact)
		{
			Collider a = contact.thisCollider, b = contact.otherCollider;
			ContactPoint mirrored = contact;
			mirrored.thisCollider = b;
			mirrored.otherCollider = a;
			mirrored.normal = -contact.normal;
			tellSide(what, contact);
			tellSide(what, mirrored);
		}

		static void tellSide(string what, ContactPoint contact)
		{
			Collider self = contact.thisCollider, other = contact.otherCollider;
			bool trigger = self.isTrigger || other.isTrigger;
			object argument = trigger ? (object)other : new Collision { collider = other, contacts = new ContactPoint[] { contact } };
			string message = (trigger ? "OnTrigger" : "OnCollision") + what;
			self.gameObject.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
			Rigidbody body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject) body.gameObject.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
		}
	}
}
