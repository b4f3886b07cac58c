using UnityEngine;
using System;

// Stands in a passage's mouth ("left" or "right" side of the room) and sends flying loot back into the room.
[Serializable]
public class InvisibleCoinWall : MonoBehaviour
{
	public string sideOfRoom;

	public virtual void OnTriggerEnter2D(Collider2D coll)
	{
		Rigidbody2D body = coll.attachedRigidbody;
		if (body && (coll.GetComponent(typeof(Coin)) || coll.GetComponent(typeof(Heart)) || coll.GetComponent(typeof(HealthGlobe)) || coll.GetComponent(typeof(SmallKey))))
		{
			Vector2 velocity = body.velocity;
			velocity.x = sideOfRoom == "right" ? -Mathf.Abs(velocity.x) : Mathf.Abs(velocity.x);
			body.velocity = velocity;
		}
	}
}
