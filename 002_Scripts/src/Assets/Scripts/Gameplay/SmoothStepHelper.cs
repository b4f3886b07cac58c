/*
 * Measures a duration on scaled game time by recording start and end times. It reports progress
 * clamped to 0..1 through Mathf.InverseLerp, and callers feed that value to Mathf.SmoothStep.
 */
using UnityEngine;
using System;

[Serializable]
public class SmoothStepHelper {
	
	public float startTime;
	
	public float endTime;
	
	public float duration;
	
	public virtual float GetPercentage () {
		// Progress is read from endTime, not duration, so callers that shift endTime change the
		// curve.
		return Mathf.InverseLerp(startTime, endTime, Time.time);
	}
	
	public static SmoothStepHelper CreateWithDuration (float newDuration) {
		SmoothStepHelper helperReturnValue = new SmoothStepHelper();
		helperReturnValue.duration = newDuration;
		helperReturnValue.startTime = Time.time;
		helperReturnValue.endTime = helperReturnValue.startTime + helperReturnValue.duration;
		return helperReturnValue;
	}
	
	public virtual bool IsDone () {
		return Time.time >= endTime;
	}
}
