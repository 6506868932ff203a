// Stand-in for UnityEngine's Collider, BoxCollider, SphereCollider and MeshCollider: each is a box in its object's space.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		public PhysicMaterial material;

		// The box in the object's own space, before its scale.
		internal virtual Vector3 boxCenter { get { return Vector3.zero; } }
		internal virtual Vector3 boxSize { get { return Vector3.one; } }

		// The nearest Rigidbody on this object or above it.
		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null) return body;
				}
				return null;
			}
		}

		internal WorldBox worldBox()
		{
			WorldBox box = new WorldBox();
			Quaternion rotation = transform.rotation;
			Vector3 scale = transform.lossyScale, size = boxSize;
			box.center = transform.TransformPoint(boxCenter);
			box.axes = new Vector3[] { rotation * Vector3.right, rotation * Vector3.up, rotation * Vector3.forward };
			box.half = new float[] { System.Math.Abs(size.x * scale.x) / 2, System.Math.Abs(size.y * scale.y) / 2, System.Math.Abs(size.z * scale.z) / 2 };
			box.owner = this;
			return box;
		}

		// The point of the world-axis box around this collider nearest to position.
		public Vector3 ClosestPointOnBounds(Vector3 position)
		{
			WorldBox box = worldBox();
			Vector3 extent = box.extent, d = position - box.center;
			return box.center + new Vector3(Mathf.Clamp(d.x, -extent.x, extent.x), Mathf.Clamp(d.y, -extent.y, extent.y), Mathf.Clamp(d.z, -extent.z, extent.z));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 boxCenter { get { return center; } }
		internal override Vector3 boxSize { get { return size; } }
	}

	// Taken as the box around the sphere.
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Vector3 boxCenter { get { return center; } }
		internal override Vector3 boxSize { get { return Vector3.one * radius * 2; } }
	}

	// The meshes are blank, so a mesh collider is the unit box.
	public class MeshCollider : Collider
	{
		public bool convex;
	}

	// An oriented box in world space: centre, unit axes and half lengths along them.
	internal class WorldBox
	{
		internal Vector3 center;
		internal Vector3[] axes;
		internal float[] half;
		internal Collider owner;
		internal Rigidbody body;
		internal Transform root;

		// Half size of the world-axis box that holds this one.
		internal Vector3 extent
		{
			get
			{
				Vector3 e = Vector3.zero;
				for (int i = 0; i < 3; i++)
					e += new Vector3(System.Math.Abs(axes[i].x), System.Math.Abs(axes[i].y), System.Math.Abs(axes[i].z)) * half[i];
				return e;
			}
		}

		// Half length of the box's shadow on a unit direction.
		internal float reach(Vector3 direction)
		{
			return System.Math.Abs(Vector3.Dot(axes[0], direction)) * half[0] + System.Math.Abs(Vector3.Dot(axes[1], direction)) * half[1] + System.Math.Abs(Vector3.Dot(axes[2], direction)) * half[2];
		}

		internal bool holds(Vector3 point)
		{
			Vector3 d = point - center;
			for (int i = 0; i < 3; i++)
				if (System.Math.Abs(Vector3.Dot(d, axes[i])) > half[i]) return false;
			return true;
		}

		// The point of this box nearest to point.
		internal Vector3 closest(Vector3 point)
		{
			Vector3 d = point - center, result = center;
			for (int i = 0; i < 3; i++)
				result += axes[i] * Mathf.Clamp(Vector3.Dot(d, axes[i]), -half[i], half[i]);
			return result;
		}

		// How deep this box reaches into other, with the direction that pushes it out fastest
		// (a face axis of either box, pointing from other to this). Boxes closer than
		// Physics.contactOffset count as touching at a depth <= 0; farther apart the depth is below that.
		internal float overlap(WorldBox other, out Vector3 normal)
		{
			normal = Vector3.up;
			float best = float.MaxValue;
			Vector3 d = center - other.center;
			for (int i = 0; i < 15; i++)
			{
				Vector3 axis = i < 3 ? axes[i] : i < 6 ? other.axes[i - 3] : Vector3.Cross(axes[(i - 6) / 3], other.axes[(i - 6) % 3]);
				if (axis.sqrMagnitude < 1e-6f) continue;
				axis = axis.normalized;
				float distance = Vector3.Dot(d, axis), depth = reach(axis) + other.reach(axis) - System.Math.Abs(distance);
				if (depth <= -Physics.contactOffset) return depth;
				if (i < 6 && depth < best)
				{
					best = depth;
					normal = distance < 0 ? -axis : axis;
				}
			}
			return best;
		}

		// Entry distance of a ray into this box, or -1 if it misses within maxDistance; normal is the face hit.
		internal float cast(Vector3 origin, Vector3 direction, float maxDistance, out Vector3 normal)
		{
			normal = Vector3.zero;
			float near = 0, far = maxDistance;
			Vector3 d = center - origin;
			for (int i = 0; i < 3; i++)
			{
				float e = Vector3.Dot(axes[i], d), f = Vector3.Dot(axes[i], direction);
				if (System.Math.Abs(f) < 1e-9f)
				{
					if (System.Math.Abs(e) > half[i]) return -1;
					continue;
				}
				float t1 = (e - half[i]) / f, t2 = (e + half[i]) / f;
				Vector3 n = -axes[i] * System.Math.Sign(f);
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > near) { near = t1; normal = n; }
				if (t2 < far) far = t2;
				if (near > far) return -1;
			}
			return near;
		}
	}
}
