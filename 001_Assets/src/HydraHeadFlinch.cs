/*
 * Plays a hydra head's hit reaction in two timed phases. Flinch stores the starting pose, picks a
 * pushed-back position and a random tilt, disables the head and its movers, and marks the boss as
 * flinching. Update then eases toward that pose and, when it finishes, restarts the movers and
 * schedules BeginRecovering. Recovery eases back toward the hero, then Unflinch returns control to
 * the head.
 */
using UnityEngine;
using System;

[Serializable]
public class HydraHeadFlinch : MonoBehaviour
{
	//------------------------------
	
	public SmoothStepHelper ssh;
	public float origZAngle;
	public Vector3 origPosition;
	public Vector3 targetPosition;
	
	public Quaternion origQ;
	public Quaternion targetQ;
	
	public HydraFlinchState state;
	
	public Quaternion origJawLocalQ;
	public Quaternion targetJawLocalQ;

	public HydraHead head;
	
	//----------------------
	
	public virtual void Flinch()
	{
		// Cancels a pending BeginRecovering, so a repeat hit restarts the flinch from the current
		// pose.
		CancelInvoke();
		
		state = HydraFlinchState.Flinching;
		
		origZAngle = transform.localEulerAngles.z;
		origQ = transform.rotation;
		origPosition = transform.position;
		
		Vector3 end = transform.position + new Vector3(UnityEngine.Random.Range( 1.5F, 2.0F ), UnityEngine.Random.Range( 0.4F, 0.5F ), 0);
		
		// The linecast uses layer mask 1 (the Default layer), so the head stops at the first
		// collider on that layer instead of passing through it.
		RaycastHit2D thing = Physics2D.Linecast( transform.position, end, 1 );
		
		if( thing )
		{
			targetPosition = thing.point;
		}
		else
		{
			targetPosition = end;
		}

		foreach( HydraHeadMover hm in head.headMovers )
		{
		    hm.enabled = false;
		}

		// The target tilt is found by applying a random z angle, reading the world rotation and
		// then restoring origQ, so the head shows no visible snap.
		transform.localRotation = Quaternion.Euler( transform.localEulerAngles.x,transform.localEulerAngles.y, UnityEngine.Random.Range( -30F, 30F ) );
		targetQ = transform.rotation;
		transform.rotation = origQ;
		
		origJawLocalQ = head.jaw.transform.localRotation;
		// The jaw uses the same trick, with -13 degrees on z as its target.
		head.jaw.transform.localRotation = Quaternion.Euler( head.jaw.transform.localEulerAngles.x,head.jaw.transform.localEulerAngles.y, -13 );
		
		targetJawLocalQ = head.jaw.transform.localRotation;
		head.jaw.transform.localRotation = origJawLocalQ;
		
		ssh = SmoothStepHelper.CreateWithDuration( UnityEngine.Random.Range( 0.2F, 0.3F ) );
		
		head.enabled = false;
		head.CancelInvoke();
		
		((HydraBody) GetComponent(typeof(HydraBody))).boss.isFlinching = true;
		
		((HydraHeadFlinch) GetComponent(typeof(HydraHeadFlinch))).enabled = true;
	}
	
	//----------------------
	
	public virtual void Update()
	{
		// The helper's percentage is smoothed again, so each phase eases in and out.
		float p = Mathf.SmoothStep( 0, 1, ssh.GetPercentage() );
		
		switch( state )
		{
			case HydraFlinchState.Flinching:
				transform.rotation = Quaternion.Lerp( origQ, targetQ, p );
				transform.position = Vector3.Lerp( origPosition, targetPosition, p );
				head.jaw.transform.localRotation = Quaternion.Lerp( origJawLocalQ, targetJawLocalQ, p );

				if( Time.time >= ssh.endTime )
				{
				    foreach( HydraHeadMover hm in head.headMovers )
				    {
				        hm.SetNewValues();
				        hm.enabled = true;
				    }

					Invoke( "BeginRecovering", UnityEngine.Random.Range( 0.1F, 0.3F ) );

					((HydraHeadFlinch) GetComponent(typeof(HydraHeadFlinch))).enabled = false;
				}
				break;
			
			case HydraFlinchState.Recovering:
			
				((HydraHead) GetComponent(typeof(HydraHead))).LookAtHero();
			
				// targetQ is refreshed each frame from the rotation LookAtHero just set, so the
				// blend follows a moving hero. origQ was captured in BeginRecovering.
				targetQ = transform.rotation;
				transform.rotation = Quaternion.Lerp( origQ, targetQ, p );
				head.jaw.transform.localRotation = Quaternion.Lerp( targetJawLocalQ, Quaternion.identity, p );

				
				if( Time.time >= ssh.endTime )
				{
					Unflinch();
				}
					
				break;
		}
	}
	
	//---------------------------
	
	public virtual void BeginRecovering()
	{
		state = HydraFlinchState.Recovering;
		ssh = SmoothStepHelper.CreateWithDuration( UnityEngine.Random.Range( 0.75F, 1.0F ) );

		origQ = transform.rotation;

		((HydraHeadFlinch) GetComponent(typeof(HydraHeadFlinch))).enabled = true;
	}
	
	//------------------------
	
	public virtual void Unflinch()
	{
		((HydraBody) GetComponent(typeof(HydraBody))).boss.isFlinching = false;
		head.enabled = true;
		head.CancelInvoke( "VomitPhase1" );
		head.Invoke( "VomitPhase1", UnityEngine.Random.Range( 0.25F, 1.0F ) );

		((HydraHeadFlinch) GetComponent(typeof(HydraHeadFlinch))).enabled = false;
	}
}
