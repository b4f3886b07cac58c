/*
 * Makes a bandit pace sideways. Each frame it clears its horizontal velocity and reapplies a push
 * of 200 in the current direction. It flips its sprite every 0.1 seconds and reverses when
 * touching blocks, the hero or objects on layer 8, at most once per second.
 */
using System;
using UnityEngine;

[Serializable]
public class RedBandit : MonoBehaviour
{	



	public SpriteRenderer spriteRenderer;
	public RedBanditSpear spear;
	public GameObject lastBlockHit;
	public GameObject lastMonsterHit;
	public float xForce;
	public Transform feet;
	public float timeSwitched;


	
	public virtual void Start ()
	{
		timeSwitched = 0;
		Invoke ("FlipSprite", 0.1f);
		xForce = 200f;
	}


	
	public virtual void Update ()
	{
		// Zeroing x before AddForce stops horizontal speed from building up across frames;
		// vertical velocity is kept, so gravity and upward forces still apply.
		Vector2 tempVelocity = rigidbody2D.velocity;
		tempVelocity.x = 0;
		rigidbody2D.velocity = tempVelocity;
		rigidbody2D.AddForce (new Vector2 (xForce, 0));
	}

	
	public virtual void FlipSprite ()
	{
		Vector3 tempScale = spriteRenderer.transform.localScale;
		if (spriteRenderer.transform.localScale.x < 0) {
			tempScale.x = 1;
		} else {
			tempScale.x = -1;
		}
		spriteRenderer.transform.localScale = tempScale;
		Invoke ("FlipSprite", 0.1f);
	}

	
	public virtual void Jump ()
	{
		rigidbody2D.AddForce (new Vector2 (0, 250));
		Invoke ("Jump", UnityEngine.Random.Range (0.5f, 1f));
	}


	
	public virtual void OnCollisionStay2D (Collision2D coll)
	{
		ProcessCollision (coll);
	}

	
	public virtual void OnCollisionEnter2D (Collision2D coll)
	{
		ProcessCollision (coll);
	}

	
	public virtual void ProcessCollision (Collision2D coll)
	{
		if (coll.gameObject.tag == "Block") {
			SwitchXForce ();
		} else {
			if (coll.gameObject.tag == "Hero" || coll.gameObject.layer == 8) {
				SwitchXForce ();
			}
		}
	}

	
	public virtual void SwitchXForce ()
	{
		// Because timeSwitched starts at 0, the first reversal is possible once Time.time reaches
		// 1; for example, a switch at 5.2 blocks any other until 6.2.
		if (timeSwitched <= Time.time - 1) {
			xForce = xForce == 200f ? -200 : 200f;
			timeSwitched = Time.time;
		}
	}

	
	public virtual void Main ()
	{
	}
}
