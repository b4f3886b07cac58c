/*
 * Animates a horizontal turn by smoothly moving localScale.x from one sign to the other. The turn
 * takes 0.12 seconds for objects tagged Hero and 0.2 seconds otherwise. FlipToPositive and
 * FlipToNegative start a timer, record the direction and enable the component. Update then
 * interpolates between -abs and abs and disables the component when the timer ends, so it only
 * runs during a turn.
 */
using UnityEngine;
using System;

[Serializable]
public class ObjectIsFlipping : MonoBehaviour {
	
	public SmoothStepHelper ssh;
	
	public bool flippingToPositive;
	
	/// <summary>
	/// Unsigned x scale captured in Start; every flip ends on plus or minus this value.
	/// </summary>
	public float abs;
	
	[System.NonSerialized]  public static float heroDuration = 0.12f;
	[System.NonSerialized]  public static float monsterDuration = 0.2f;
	
	public virtual void Start () {	
		abs = Mathf.Abs(transform.localScale.x);
	}
	
	public virtual void FlipToPositive (){
		// Only starts when x is negative, so a call while x is zero or positive changes nothing.
		if(transform.localScale.x < 0){
			ssh = SmoothStepHelper.CreateWithDuration(gameObject.tag == "Hero" ? heroDuration : monsterDuration);
			flippingToPositive = true;
			(GetComponent(typeof(ObjectIsFlipping)) as ObjectIsFlipping).enabled = true;
		}
	}
	
	public virtual void FlipToNegative (){
		if(transform.localScale.x > 0){
			ssh = SmoothStepHelper.CreateWithDuration(gameObject.tag == "Hero" ? heroDuration : monsterDuration);
			flippingToPositive = false;
			(GetComponent(typeof(ObjectIsFlipping)) as ObjectIsFlipping).enabled = true;
		}
	}
	
	public virtual void FlipTowardsX (float x){
		// A position exactly at x counts as lying to the right of x, so it leads to a negative
		// turn.
		if(transform.position.x >= x){
			if(transform.localScale.x > 0) FlipToNegative();
		}
		else if(transform.position.x < x){
			if(transform.localScale.x < 0) FlipToPositive();
		}
	}
	
	public virtual void Update () {
		if(flippingToPositive){
			// With abs 1, halfway through gives SmoothStep(-1, 1, 0.5) = 0, which shows the sprite
			// edge-on.
			float f1 = Mathf.SmoothStep(-abs, abs, ssh.GetPercentage());
			Vector3 v1 = transform.localScale;
			v1.x = f1;
			transform.localScale = v1;
			// Writes the exact end scale, then disables the component so Update stops until the
			// next flip.
			if(Time.time >= ssh.endTime){
				float f2 = abs;
				Vector3 v2 = transform.localScale;
				v2.x = f2;
				transform.localScale = v2;
				(GetComponent(typeof(ObjectIsFlipping)) as ObjectIsFlipping).enabled = false;
			}
		}
		else{
			float f3 = Mathf.SmoothStep(abs, -abs, ssh.GetPercentage());
			Vector3 v3 = transform.localScale;
			v3.x = f3;
			transform.localScale = v3;
			if(Time.time >= ssh.endTime){
				float f4 = -abs;
				Vector3 v4 = transform.localScale;
				v4.x = f4;
				transform.localScale = v4;
				(GetComponent(typeof(ObjectIsFlipping)) as ObjectIsFlipping).enabled = false;
			}
		}
	}
}
