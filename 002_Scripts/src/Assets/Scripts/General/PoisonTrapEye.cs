/*
 * Once FadeOut is called, fades the sprite's alpha from 1 to 0 over 2.5 seconds, then disables the
 * component.
 */
using UnityEngine;
using System;

[Serializable]
public class PoisonTrapEye : MonoBehaviour {
	
	public SmoothStepHelper ssh;
	
	public SpriteRenderer spriteRenderer;

	public virtual void FadeOut () {
		ssh = SmoothStepHelper.CreateWithDuration(2.5f);
		(GetComponent(typeof(PoisonTrapEye)) as PoisonTrapEye).enabled = true;
	}
	
	public virtual void Update () {
		float f = Mathf.SmoothStep(1.0f, 0, ssh.GetPercentage());
		Color col = spriteRenderer.color;
		col.a = f;
		spriteRenderer.color = col;
		// Progress is clamped at 1, so alpha stays at 0 once the component stops.
		if(Time.time >= ssh.endTime) (GetComponent(typeof(PoisonTrapEye)) as PoisonTrapEye).enabled = false;
	}
}
