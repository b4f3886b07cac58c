/*
 * Swings the rhino-cat's tail by rotating the tail's parent back and forth between two fixed
 * poses, easing each swing over a set duration. Start records both poses and begins the first
 * swing. Update interpolates and reverses at each end. The script switches off when its sprite is
 * not visible.
 */
using System;
using UnityEngine;

[Serializable]
public class RhinoCatTail : MonoBehaviour
{
	public SmoothStepHelper ssh;
	
	public float duration;
	
	public bool movingUp;
	
	public Quaternion qUp;
	
	public Quaternion qDown;
	
	public virtual void Start()
	{
		// Each pose is captured by setting the parent's z angle and reading back its local
		// rotation. This leaves the parent at the up pose of -17.7 degrees.
		float z = 24.38f;
		float z2 = (transform.parent.localEulerAngles = 
			new Vector3(transform.parent.localEulerAngles.x, transform.parent.localEulerAngles.y, z))
			.z;
		qDown = transform.parent.localRotation;
		z = -17.7f;
		float z3 = (transform.parent.localEulerAngles = 
			new Vector3(transform.parent.localEulerAngles.x, transform.parent.localEulerAngles.y, z))
			.z;
		qUp = transform.parent.localRotation;
		// ChangeDirection flips movingUp, so the first swing runs opposite to the serialized
		// starting value.
		ChangeDirection();
		var sprite = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		if (!sprite.isVisible)
		{
			((RhinoCatTail)GetComponent(typeof(RhinoCatTail))).enabled = false;
		}
	}

	public virtual void ChangeDirection()
	{
		ssh = SmoothStepHelper.CreateWithDuration(duration);
		RhinoCatTail rhinoCatTail = this;
		int num;
		if (movingUp)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		rhinoCatTail.movingUp = ((num != 0) ? true : false);
	}
	
	public virtual void Update()
	{
		if (movingUp)
		{
			transform.parent.localRotation = Quaternion.Lerp(qDown, qUp, Mathf.SmoothStep(0f, 1f, ssh.GetPercentage()));
		}
		else
		{
			transform.parent.localRotation = Quaternion.Lerp(qUp, qDown, Mathf.SmoothStep(0f, 1f, ssh.GetPercentage()));
		}
		if (ssh.IsDone())
		{
			ChangeDirection();
		}
	}

	public virtual void OnBecameInvisible()
	{
		((RhinoCatTail)GetComponent(typeof(RhinoCatTail))).enabled = false;
	}

	public virtual void OnBecameVisible()
	{
		var boss = (RhinoCatBoss)transform.parent.parent.GetComponent(typeof(RhinoCatBoss));
		// After the boss dies, the tail is not re-enabled and stays still. If no boss is found, it
		// swings again.
		if (!boss || boss.isAlive)
		{
			((RhinoCatTail)GetComponent(typeof(RhinoCatTail))).enabled = true;
		}
	}
}
