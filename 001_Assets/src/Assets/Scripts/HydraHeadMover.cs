/*
 * Bobs a hydra head along one axis, x or y depending on xAxis, easing it with a smooth step from
 * its current position toward its head spot plus a random offset. Whenever the helper's end time
 * passes, Update calls SetNewValues, which flips the direction and starts a new ease, so the head
 * swings to alternating sides of the spot.
 */
using UnityEngine;

[System.Serializable]
public class HydraHeadMover : MonoBehaviour
{
	public bool xAxis;
	public bool increasing;
	public float amount;
	public SmoothStepHelper ssh;
	public HydraHead head;
	public float startValue;
	public float endValue;
	public float xDuration;
	public float yDuration;
	public Vector3 lastPosition;

	public virtual void Awake()
	{
		xDuration = Random.Range(1.25f, 1.75f);
		yDuration = Random.Range(1f, 1.5f);
		increasing = Random.Range(0, 2) == 0;
		SetNewValues();
		Invoke("SetNewValues", Random.Range(0f, 1f));
	}

	public virtual void Update()
	{
		if(xAxis)
		{
			float value = Mathf.SmoothStep(startValue, endValue, ssh.GetPercentage());
			Vector3 position = head.transform.position;
			position.x = value;
			head.transform.position = position;
		}
		else
		{
			float value = Mathf.SmoothStep(startValue, endValue, ssh.GetPercentage());
			Vector3 position = head.transform.position;
			position.y = value;
			head.transform.position = position;
		}
		if(!(Time.time < ssh.endTime))
		{
			SetNewValues();
		}
	}

	public virtual void SetNewValues()
	{
		int next;
		if(increasing)
		{
			next = 0;
		}
		else
		{
			next = 1;
		}
		// Flips the direction on each call. Example: if increasing was true, an amount of 0.4
		// becomes -0.4, so endValue lands 0.4 below or left of the head spot.
		increasing = !(next == 0);
		amount = !xAxis ? Random.Range(0.1f, 0.5f) : Random.Range(0.1f, 1f);
		if(!increasing)
		{
			amount *= -1;
		}
		ssh = SmoothStepHelper.CreateWithDuration(!xAxis ? yDuration : xDuration);
		if(xAxis)
		{
			startValue = head.transform.position.x;
			endValue = head.headSpot.transform.position.x;
		}
		else
		{
			startValue = head.transform.position.y;
			endValue = head.headSpot.transform.position.y;
		}
		endValue += amount;
	}
}
