/*
 * When not turning or flinching, the monster stops walking if it meets a Block at mid-height in
 * front of it or finds no Block just below its front foot. Turn then runs after 0.4 to 0.8 s. Turn
 * flips the monster and schedules StopTurning after ObjectIsFlipping.monsterDuration, and walking
 * resumes only if patrolling is still enabled. The facing side is read from the sign of
 * localScale.x.
 */
using UnityEngine;
using System;

// Walks the monster to and fro: at a wall or a ledge ahead it stops, turns round after a moment and walks on.
[Serializable]
public class MonsterIsPatrolling : MonoBehaviour
{
	public bool isTurning;

	public virtual void OnEnable()
	{
		isTurning = false;
		SetWalking(true);
	}

	public virtual void OnDisable()
	{
		SetWalking(false);
	}

	public virtual void SetWalking(bool walking)
	{
		MonsterIsWalking monsterIsWalking = (MonsterIsWalking)GetComponent(typeof(MonsterIsWalking));
		if (monsterIsWalking)
		{
			monsterIsWalking.enabled = walking;
		}
	}

	public virtual void Update()
	{
		if (!isTurning && !((Monster)GetComponent(typeof(Monster))).isFlinching && (WallIsAhead() || LedgeIsAhead()))
		{
			isTurning = true;
			SetWalking(false);
			Invoke("Turn", UnityEngine.Random.Range(0.4f, 0.8f));
		}
	}

	public virtual void Turn()
	{
		ObjectIsFlipping flip = (ObjectIsFlipping)GetComponent(typeof(ObjectIsFlipping));
		if (flip)
		{
			// Turns to the opposite side. Without ObjectIsFlipping, it negates the scale at once.
			if (transform.localScale.x < 0)
			{
				flip.FlipToPositive();
			}
			else
			{
				flip.FlipToNegative();
			}
		}
		else
		{
			Vector3 scale = transform.localScale;
			scale.x = -scale.x;
			transform.localScale = scale;
		}
		Invoke("StopTurning", ObjectIsFlipping.monsterDuration);
	}

	public virtual void StopTurning()
	{
		isTurning = false;
		if (enabled)
		{
			SetWalking(true);
		}
	}

	public virtual bool WallIsAhead()
	{
		Bounds bounds = ((Collider2D)GetComponent(typeof(Collider2D))).bounds;
		// Probes 0.1 beyond the collider edge on the facing side. Facing left with bounds.min.x at
		// 2, it checks x = 1.9.
		float x = transform.localScale.x < 0 ? bounds.min.x - 0.1f : bounds.max.x + 0.1f;
		return BlockIsAt(new Vector2(x, bounds.center.y));
	}

	public virtual bool LedgeIsAhead()
	{
		Bounds bounds = ((Collider2D)GetComponent(typeof(Collider2D))).bounds;
		float x = transform.localScale.x < 0 ? bounds.min.x - 0.1f : bounds.max.x + 0.1f;
		return !BlockIsAt(new Vector2(x, bounds.min.y - 0.1f));
	}

	public static bool BlockIsAt(Vector2 point)
	{
		// Only colliders on layer 0 that are tagged "Block" count.
		foreach (Collider2D coll in Physics2D.OverlapCircleAll(point, 0.05f, 1))
		{
			if (coll.gameObject.tag == "Block")
			{
				return true;
			}
		}
		return false;
	}
}
