// Stand-ins for the engine's physics parts. Colliders are plain data holders. A Rigidbody keeps
// velocity and forces by the real formulas and moves by its velocity each fixed step; nothing
// else (gravity, drag, collisions, rotation) is simulated.
namespace UnityEngine
{
	public enum ForceMode
	{
		Force = 0,
		Acceleration = 5,
		Impulse = 1,
		VelocityChange = 2,
	}

	public class Rigidbody : Component
	{
		static Rigidbody()
		{
			EngineHost.FixedStep += Step;
		}

		// Every active, non-kinematic body moves by velocity * fixedDeltaTime.
		static void Step()
		{
			float dt = Time.fixedDeltaTime;
			foreach (var body in Object.FindObjectsOfType<Rigidbody>())
			{
				if (body == null || body.isKinematic) continue;
				if (body.velocity != Vector3.zero)
					body.transform.position = body.transform.position + body.velocity * dt;
			}
		}

		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;

		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		public Quaternion rotation
		{
			get { return transform.rotation; }
			set { transform.rotation = value; }
		}

		public void MovePosition(Vector3 position) { transform.position = position; }
		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }

		// Velocity change for a push over one fixed step; per unit mass for Force and Impulse.
		Vector3 Change(Vector3 f, ForceMode mode, float perMass)
		{
			switch (mode)
			{
				case ForceMode.Force: return f * (Time.fixedDeltaTime / perMass);
				case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
				case ForceMode.Impulse: return f / perMass;
				default: return f;
			}
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			velocity = velocity + Change(force, mode, mass);
		}

		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			AddForce(transform.rotation * force, mode);
		}

		/// <summary>Torque in world space; the inertia is taken as 1 on every axis.</summary>
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			angularVelocity = angularVelocity + Change(torque, mode, 1f);
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; }
	}

	public class WheelCollider : Collider
	{
		public float radius { get; set; } = 0.5f;

		/// <summary>Wheel spin in turns per minute; no wheel turns here, so it stays as set.</summary>
		public float rpm { get; set; }
	}
}
