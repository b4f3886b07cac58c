/*
 * Sways the object's local z rotation toward a new random angle over 0.9 to 2 seconds, easing with
 * SmoothStep. It picks the next angle whenever a sway ends.
 */
using UnityEngine;

[System.Serializable]
public class HydraBodyBase : MonoBehaviour {
	
	public Quaternion startQ;
	public Quaternion endQ;
	public SmoothStepHelper ssh;
	
	
	public virtual void Awake()	{
		SetNewQuaternions();	
	}
	
	public virtual void Update()	{
		
		transform.localRotation = Quaternion.Lerp(startQ, endQ, Mathf.SmoothStep(0, 1, ssh.GetPercentage()));
		if(Time.time >= ssh.endTime)	{
			SetNewQuaternions();	
		}
	}
	
	public virtual void SetNewQuaternions()	{
		startQ = transform.localRotation;
		
		// The target is built on the transform and read into endQ. The transform is then reset to
		// startQ so nothing jumps before Update starts the lerp.
		transform.localRotation = Quaternion.Euler(transform.localEulerAngles.x, transform.localEulerAngles.y, Random.Range(305f, 207f));
		endQ = transform.localRotation;
		
		transform.localRotation = startQ;
		
		ssh = SmoothStepHelper.CreateWithDuration(Random.Range(0.9f, 2f));
	}
	
}
