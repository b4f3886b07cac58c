/*
 * Works like SmoothStepHelper, but on Time.realtimeSinceStartup, so it keeps running when
 * Time.timeScale changes.
 */
using UnityEngine;
using System;

[Serializable]
public class SmoothStepHelperRealTime {
	
	public float startTime;
	
	public float endTime;
	
	public float duration;
	
	public virtual float GetPercentage () {
		// This value isn't clamped: 1.5 seconds into a 1-second timer returns 1.5, so callers must
		// stop at IsDone.
		return (Time.realtimeSinceStartup - startTime) / duration;
	}
	
	public static SmoothStepHelperRealTime CreateWithDuration (float newDuration) {
		SmoothStepHelperRealTime helperReturnValue = new SmoothStepHelperRealTime();
		helperReturnValue.duration = newDuration;
		helperReturnValue.startTime = Time.realtimeSinceStartup;
		helperReturnValue.endTime = helperReturnValue.startTime + helperReturnValue.duration;
		return helperReturnValue;
	}
	
	public virtual bool IsDone () {
		return Time.realtimeSinceStartup >= endTime;
	}
}
