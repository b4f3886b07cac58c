// A stand-in for the Unity engine (not Unity): Collision2D, ContactPoint2D and RaycastHit2D (what contacts and queries report).
namespace UnityEngine
{
	public struct ContactPoint2D
	{
		public Vector2 point { get; internal set; }
		public Vector2 normal { get; internal set; }      // points from the other collider towards this one
		public Collider2D collider { get; internal set; }
		public Collider2D otherCollider { get; internal set; }
	}

	// What the receiver of OnCollision*2D learns: gameObject, collider, rigidbody and transform are the other side's.
	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public Collider2D otherCollider { get; internal set; }
		public Rigidbody2D rigidbody { get; internal set; }
		public ContactPoint2D[] contacts { get; internal set; }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; set; }
		public Vector2 point { get; set; }
		public Vector2 normal { get; set; }
		public float distance { get; set; }
		// As Unity: the hit body's transform when the collider is on a body, else the collider's.
		public Transform transform { get { return rigidbody != null ? rigidbody.transform : collider != null ? collider.transform : null; } }
		public Rigidbody2D rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}
}
