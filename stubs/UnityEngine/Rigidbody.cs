// Stand-in for UnityEngine's Rigidbody: moved once a frame by Physics.step, no inertia tensor (a torque turns it as a force moves it).
namespace UnityEngine
{
	public enum RigidbodyInterpolation { None, Interpolate }

	public enum CollisionDetectionMode { Discrete, ContinuousDynamic }

	public class Rigidbody : Component
	{
		public float mass = 1;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public Vector3 centerOfMass;
		public RigidbodyInterpolation interpolation;
		public CollisionDetectionMode collisionDetectionMode;

		// Forces and torques added since the last step.
		internal Vector3 force, torque;

		public void AddForce(Vector3 force) { this.force += force; }

		// Pushes as AddForce does; the lever arm gives no spin here.
		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force); }

		public void AddTorque(Vector3 torque) { this.torque += torque; }

		// A push away from position, full at the centre and none at radius.
		public void AddExplosionForce(float explosionForce, Vector3 position, float radius)
		{
			Vector3 away = worldCenterOfMass - position;
			float distance = away.magnitude;
			if (distance > radius) return;
			AddForce(away.normalized * explosionForce * (1 - distance / radius));
		}

		public Vector3 GetPointVelocity(Vector3 worldPoint)
		{
			return velocity + Vector3.Cross(angularVelocity, worldPoint - worldCenterOfMass);
		}

		internal Vector3 worldCenterOfMass { get { return transform.position + transform.rotation * centerOfMass; } }

		// One step of dt: gravity, the forces added, drag, then the move and the turn about the centre of mass.
		internal void integrate(float dt)
		{
			velocity += (force / mass + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
			velocity *= Mathf.Clamp01(1 - drag * dt);
			angularVelocity += torque / mass * dt;
			angularVelocity *= Mathf.Clamp01(1 - angularDrag * dt);
			float angle = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
			if (angle > 0)
			{
				Vector3 pivot = worldCenterOfMass;
				Quaternion turn = Quaternion.AngleAxis(angle, angularVelocity);
				transform.position = pivot + turn * (transform.position - pivot);
				transform.rotation = turn * transform.rotation;
			}
			transform.position += velocity * dt;
			force = Vector3.zero;
			torque = Vector3.zero;
		}
	}
}
