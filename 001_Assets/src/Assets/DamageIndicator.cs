/*
 * Flashes a red GUI texture: Indicate sets its alpha to aStart, starts a two-second timer and
 * activates the object, and Update then eases the alpha to zero and deactivates the object when
 * the timer is done.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DamageIndicator : MonoBehaviour
{
	public SmoothStepHelper ssh;

	public GUITexture redTexture;

	public float aStart;

	public DamageIndicator()
	{
	}

	public virtual void Indicate()
	{
		// A zero aStart falls back to 164/255, which is about 0.64 alpha.
		if (this.aStart == 0)
		{
			this.aStart = 164.0f / 255.0f;
		}
		this.ssh = SmoothStepHelper.CreateWithDuration((float)2);
		float num = this.aStart;
		Color color = this.redTexture.color;
		color.a = num;
		this.redTexture.color = color;
		this.gameObject.SetActive(true);
	}

	public virtual void Update()
	{
		float a = Mathf.SmoothStep(this.aStart, (float)0, this.ssh.GetPercentage());
		Color color = this.redTexture.color;
		color.a = a;
		this.redTexture.color = color;
		if (this.ssh.IsDone())
		{
			this.gameObject.SetActive(false);
		}
	}
}
