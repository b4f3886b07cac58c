/*
 * BeginShaking stores the rest position and a deadline and enables the component. LateUpdate then
 * jitters the position each frame until the deadline passes, restores the position and disables
 * itself. While time is paused it does nothing.
 */
using UnityEngine;
using System;

// Shakes Jazza's sprites for a quarter of a second when he is hit.
[Serializable]
public class JazzaShaker : MonoBehaviour
{
	public float endTime;
	public Vector3 origLocalPosition;
	public bool isShaking;

	public virtual void BeginShaking()
	{
		// Only the first call of a shake stores the position, so a hit during a shake extends the
		// deadline without saving a jittered spot.
		if (!isShaking)
		{
			origLocalPosition = transform.localPosition;
		}
		isShaking = true;
		endTime = Time.time + 0.25f;
		((JazzaShaker)GetComponent(typeof(JazzaShaker))).enabled = true;
	}

	public virtual void LateUpdate()
	{
		if (Time.timeScale <= 0 || !isShaking)
		{
			return;
		}
		if (Time.time <= endTime)
		{
			float adjustAmount = 0.05f;
			// Each axis is offset by up to ±0.05 from the rest position, so the jitter never
			// drifts.
			transform.localPosition = origLocalPosition + new Vector3(UnityEngine.Random.Range(-adjustAmount, adjustAmount), UnityEngine.Random.Range(-adjustAmount, adjustAmount), 0);
		}
		else
		{
			isShaking = false;
			transform.localPosition = origLocalPosition;
			((JazzaShaker)GetComponent(typeof(JazzaShaker))).enabled = false;
		}
	}
}
