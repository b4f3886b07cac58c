/*
 * Sends a quill homing toward the carrot object until it touches something on layer 8, which takes
 * 2 ranged damage and a random upward knockback away from the quill. The quill is destroyed on
 * that hit or after 0.4 seconds, whichever comes first.
 */
using System;
using UnityEngine;

[Serializable]
public class Quill : MonoBehaviour
{
	public GameObject carrot;
	public bool hasHitSomething;

	
	public virtual void Start ()
	{
		// Caps the quill's lifetime even if it never reaches a target.
		Invoke ("DestroyQuill", 0.4f);
	}

	
	public virtual void Update ()
	{
		if (!hasHitSomething) {
			// Moves at most 10 units per second toward the carrot's current position, so the quill
			// follows the carrot if it moves.
			transform.position = Vector3.MoveTowards (transform.position, carrot.transform.position, 10 * Time.deltaTime);
		}
	}

	
	public virtual void OnTriggerEnter2D (Collider2D coll)
	{
		if (!hasHitSomething) {
			int objectLayer = coll.gameObject.layer;
			if (objectLayer == 8) {
				hasHitSomething = true;
				Monster theTarget = (Monster)coll.gameObject.GetComponent (typeof(Monster));
				theTarget.DealDamage (2,
					DamageImpactType.Ranged,
					gameObject, false, null);
				float xForce = UnityEngine.Random.Range (45f, 55f);
				// The sideways push points left when the target is left of the quill; for example,
				// 50 becomes -50.
				if (theTarget.transform.localPosition.x < transform.position.x) {
					xForce *= -1;
				}
				float yForce = UnityEngine.Random.Range (70f, 80f);
				((Rigidbody2D)coll.gameObject.GetComponent (typeof(Rigidbody2D))).AddForce (new Vector2 (xForce, yForce));
				DestroyQuill ();
			}
		}
	}

	
	public virtual void DestroyQuill ()
	{
		UnityEngine.Object.Destroy (gameObject);
	}

	
	public virtual void Main ()
	{
	}
}
