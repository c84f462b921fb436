// Stand-in for the engine's physics: no simulation. Raycast answers the collider the host sets
// (Physics.SetHit, stand-in only); Rigidbody keeps its state and AddForce changes the velocity;
// the host delivers trigger and collision messages itself (GameObject.SendMessage).
namespace UnityEngine
{
	public static class Physics
	{
		static Collider hitCollider;

		// While set (until SetHit(null)) every Raycast hits this collider.
		public static void SetHit(Collider collider)
		{
			hitCollider = collider;
		}

		// Misses when no hit is set, or it is disabled, inactive or on layer 2 (Ignore Raycast).
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			if (hitCollider == null || !hitCollider.enabled || !hitCollider.gameObject.activeInHierarchy || hitCollider.gameObject.layer == 2)
			{
				return false;
			}
			hitInfo.collider = hitCollider;
			hitInfo.point = hitCollider.transform.position;
			return true;
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }

		public Transform transform
		{
			get { return collider == null ? null : collider.transform; }
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public float mass { get; set; } = 1f;

		// Unity's default force mode: velocity changes by force x fixed step / mass.
		public void AddForce(Vector3 force)
		{
			if (!isKinematic)
			{
				velocity += force * (Time.fixedDeltaTime / mass);
			}
		}

		public void AddRelativeTorque(Vector3 torque)
		{
			if (!isKinematic)
			{
				angularVelocity += transform.rotation * torque * Time.fixedDeltaTime;
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
	}

	public class BoxCollider : Collider
	{
	}

	public class SphereCollider : Collider
	{
	}

	public class Collision
	{
		public Collision(Collider collider, Vector3 relativeVelocity)
		{
			this.collider = collider;
			this.relativeVelocity = relativeVelocity;
		}

		public Collider collider { get; private set; }
		public Vector3 relativeVelocity { get; private set; }

		public GameObject gameObject
		{
			get { return collider.gameObject; }
		}

		public Transform transform
		{
			get { return collider.transform; }
		}
	}
}
