/*
 * Swings a hydra jaw's local Z rotation between the closed and open angles with a smooth step over
 * a given duration. OpenJaw or CloseJaw sets the state, starts a new timer and re-enables the
 * component. Update then eases the angle each frame and disables the component once the timer
 * ends, so the jaw does no per-frame work while idle.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;

[System.Serializable]
public class HydraJaw : MonoBehaviour
{
	[System.NonSerialized]
	public static float closedZ = 364.259f;
	[System.NonSerialized]
	public static float openedZ = 325.6481f;

	public SmoothStepHelper ssh;
	public HydraJawState state;
	public ParticleSystem spitSplash;
	public SpriteRenderer sr;

	public virtual void OpenJaw(float duration)
	{
		ssh = SmoothStepHelper.CreateWithDuration(duration);
		state = HydraJawState.Opening;
		((MonoBehaviour)GetComponent(typeof(HydraJaw))).enabled = true;
	}

	public virtual void CloseJaw(float duration)
	{
		ssh = SmoothStepHelper.CreateWithDuration(duration);
		state = HydraJawState.Closing;
		((MonoBehaviour)GetComponent(typeof(HydraJaw))).enabled = true;
	}

	public virtual void Update()
	{
		HydraJawState hydraJawState = state;
		if(hydraJawState == HydraJawState.Opening)
		{
			transform.localRotation = Quaternion.Euler(transform.localEulerAngles.x, transform.localEulerAngles.y, Mathf.SmoothStep(closedZ, openedZ, ssh.GetPercentage()));
		}
		else
		{
			if(hydraJawState == HydraJawState.Closing)
			{
				transform.localRotation = Quaternion.Euler(transform.localEulerAngles.x, transform.localEulerAngles.y, Mathf.SmoothStep(openedZ, closedZ, ssh.GetPercentage()));
			}
		}
		// Once the component is disabled, Update stops until the next OpenJaw or CloseJaw call.
		if(!(Time.time < ssh.endTime))
		{
			((MonoBehaviour)GetComponent(typeof(HydraJaw))).enabled = false;
		}
	}
}
