/*
 * Bobs this object above a talking point, easing up and down by 0.12 in 1.5-second legs and
 * reversing direction at the end of each leg.
 */
using System;
using UnityEngine;

[Serializable]
public class ExclamationMark : MonoBehaviour
{
	public SmoothStepHelper ssh;
	public float yDistance;
	public float yStart;
	public float yEnd;
	public bool isMovingUp = false;
	public TalkingPoint talkingPoint;
	public virtual void OnEnable()
	{
		// Cleared so that ChangeDirection starts each enable with an upward leg from 0 to 0.12.
		isMovingUp = false;
		yDistance = 0.12f;
		ChangeDirection();
	}

	public virtual void Update()
	{
		// The height is 0.2 plus the eased value, so it stays between 0.2 and 0.32 above the
		// point.
		transform.position = talkingPoint.transform.position + new Vector3(0, 0.2f + Mathf.SmoothStep(yStart, yEnd, ssh.GetPercentage()), 0);
		if (Time.time >= ssh.endTime) ChangeDirection();
	}

	public virtual void ChangeDirection()
	{
		ssh = SmoothStepHelper.CreateWithDuration(1.5f);
		if (isMovingUp)
		{
			isMovingUp = false;
			yStart = 0 + yDistance;
			yEnd = 0;
		}
		else
		{
			isMovingUp = true;
			yStart = 0;
			yEnd = 0 + yDistance;
		}
	}
}
