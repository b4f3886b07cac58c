/*
 * Fades the attached AudioSource in to 0.55 volume over 0.5 seconds as soon as it wakes. FadeOut
 * brings the volume to 0 over 1.9 seconds, and the component disables itself after each fade.
 */
using UnityEngine;
using System;

[Serializable]
public class PoisonCloudVolumeAdjuster : MonoBehaviour {
	
	public SmoothStepHelper ssh;
	
	public bool fadingIn;
	
	public virtual void Awake () {
		FadeIn();
	}
	
	public virtual void FadeIn () {
		fadingIn = true;
		ssh = SmoothStepHelper.CreateWithDuration(0.5f);
		(GetComponent(typeof(PoisonCloudVolumeAdjuster)) as PoisonCloudVolumeAdjuster).enabled = true;
	}

	public virtual void FadeOut () {
		fadingIn = false;
		ssh = SmoothStepHelper.CreateWithDuration(1.9f);
		(GetComponent(typeof(PoisonCloudVolumeAdjuster)) as PoisonCloudVolumeAdjuster).enabled = true;
	}
	
	public virtual void Update () {
		// Each fade starts from its fixed end point, so FadeOut during a fade-in begins at 0.55.
		if(fadingIn) audio.volume = Mathf.SmoothStep(0, 0.55f, ssh.GetPercentage());
		else audio.volume = Mathf.SmoothStep(0.55f, 0, ssh.GetPercentage());
		if(Time.time >= ssh.endTime) (GetComponent(typeof(PoisonCloudVolumeAdjuster)) as PoisonCloudVolumeAdjuster).enabled = false;
	}
}
