/*
 * Grows a circle collider's radius from 0 to 0.86 over 2.25 seconds, starting 0.25 seconds after
 * Awake. Shrink takes it back to 0 over 2.5 seconds and then disables the collider. The component
 * stays enabled only while a resize runs.
 */
using UnityEngine;
using System;

[Serializable]
public class PoisonCloudColliderResizer : MonoBehaviour {
	
	public PoisonCloudState state;
	
	public CircleCollider2D circle;
	
	public SmoothStepHelper ssh;
	
	public virtual void Awake () {
		// The collider stays off with radius zero during the 0.25-second delay, so nothing
		// collides before Grow runs.
		circle.enabled = false;
		(GetComponent(typeof(PoisonCloudColliderResizer)) as PoisonCloudColliderResizer).enabled = false;
		circle.radius = 0;
		Invoke("Grow", 0.25f);
	}

	public virtual void Grow () {
		state = PoisonCloudState.Growing;
		ssh = SmoothStepHelper.CreateWithDuration(2.25f);
		(GetComponent(typeof(PoisonCloudColliderResizer)) as PoisonCloudColliderResizer).enabled = true;
		circle.enabled = true;
	}
	
	public virtual void Shrink () {
		state = PoisonCloudState.Shrinking;
		ssh = SmoothStepHelper.CreateWithDuration(2.5f);
		(GetComponent(typeof(PoisonCloudColliderResizer)) as PoisonCloudColliderResizer).enabled = true;
	}
	
	public virtual void Update () {
		// Progress is clamped to 1 after the end time, so the last frame lands exactly on 0.86 or
		// 0.
		circle.radius = state == PoisonCloudState.Growing ? Mathf.SmoothStep(0, 0.86f, ssh.GetPercentage()) : Mathf.SmoothStep(0.86f, 0, ssh.GetPercentage());
		if(Time.time >= ssh.endTime){
			// Only a finished shrink turns the collider off; after growing, it stays on at full
			// radius.
			if(state == PoisonCloudState.Shrinking) circle.enabled = false;
			(GetComponent(typeof(PoisonCloudColliderResizer)) as PoisonCloudColliderResizer).enabled = false;
		}
	}
}
