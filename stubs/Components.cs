// Stand-in for the game engine's physics, camera, sound and particle components. No physics runs:
// values are kept, forces added up, and the host moves the bodies. No sound plays.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public float mass;
		public Vector3 centerOfMass;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;

		// [readable] the forces and torque added up
		public Vector3 force;
		public Vector3 torque;

		public void WakeUp()
		{
		}

		public void AddForce(Vector3 f)
		{
			force = force + f;
		}

		public void AddRelativeForce(Vector3 f)
		{
			force = force + f;
		}

		public void AddRelativeTorque(Vector3 t)
		{
			torque = torque + t;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class WheelCollider : Collider
	{
		public float motorTorque;

		// [set by the host]
		public bool isGrounded;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Camera : Behaviour
	{
		public float pixelHeight
		{
			get { return Screen.height; }
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class ParticleEmitter : Component
	{
		// [readable] how many times it emitted
		public int emitted;

		public void Emit()
		{
			emitted++;
		}
	}
}
