/*
 * Bobs a transform up and down by 0.0165 local units while rocking it between z angles of 1.5 and
 * -1.5 degrees. The direction reverses each time a SmoothStepHelper timer of duration seconds runs
 * out. Start captures both rotations and the rest height, then starts the first timer.
 */
using UnityEngine;
using System;

[Serializable]
public class CreatureShoulders : MonoBehaviour {
	
	public SmoothStepHelper ssh;
	
	public bool movingUp;
	
	public float duration;
	
	public float origY;
	
	public Quaternion qA;
	public Quaternion qB;
	
	public virtual void Start () {
		float f1 = 1.5f;
		Vector3 v1 = transform.localEulerAngles;
		v1.z = f1;
		transform.localEulerAngles = v1;
		qA = transform.localRotation;
		float f2 = -1.5f;
		Vector3 v2 = transform.localEulerAngles;
		v2.z = f2;
		transform.localEulerAngles = v2;
		qB = transform.localRotation;
		// Both z writes only serve to build qA and qB, so the rotation is reset before the motion
		// begins.
		transform.localRotation = Quaternion.identity;
		origY = transform.localPosition.y;
		BeginMoving();
		// Pulling endTime back by a random part of duration shortens the first swing, so instances
		// start out of step.
		ssh.endTime -= UnityEngine.Random.Range(0f, duration);
	}
	
	public virtual void BeginMoving () {
		ssh = SmoothStepHelper.CreateWithDuration(duration);
	}
	
	public virtual void Update () {
		float f1 = ssh.GetPercentage();
		if(movingUp){
			float f2 = origY + Mathf.SmoothStep(0.0f, 0.0165f, f1);
			Vector3 v1 = transform.localPosition;
			v1.y = f2;
			transform.localPosition = v1;
			transform.localRotation = Quaternion.Lerp(qA, qB, Mathf.SmoothStep(0.0f, 1.0f, f1));
		}
		else{
			float f3 = origY + Mathf.SmoothStep(0.0165f, 0.0f, f1);
			Vector3 v3 = transform.localPosition;
			v3.y = f3;
			transform.localPosition = v3;
			transform.localRotation = Quaternion.Lerp(qB, qA, Mathf.SmoothStep(0.0f, 1.0f, f1));
		}
		// When the timer ends, the direction flips and a fresh timer starts from the current time.
		if(Time.time >= ssh.endTime){
			movingUp = !movingUp;
			BeginMoving();
		}
	}
}
