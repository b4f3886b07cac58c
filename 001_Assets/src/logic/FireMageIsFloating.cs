/*
 * Bobs the sprite container's local y between yDown and yUp. Each leg eases in and out over
 * floatDuration seconds, and the direction flips whenever the timer ends.
 */
using UnityEngine;
using System;

[System.Serializable]
public class FireMageIsFloating :  MonoBehaviour
{
	public bool floatingUp;
	public SmoothStepHelper ssh;
	public GameObject spriteContainer;
	public float yDown = 0.12F;
	public float yUp = 0.27F;
	public float floatDuration;
	public bool isForQuestGiverApparition;
	
	/// <summary>
	/// Unless this is the quest-giver apparition, which keeps its set duration, each mage gets a
	/// random duration of 0.8–1.2 s. The integer Random.Range(0, 2) returns 0 or 1, so the starting
	/// direction is a coin flip.
	/// </summary>
	public virtual void  Awake (){
		if (!isForQuestGiverApparition)
			floatDuration = (float) UnityEngine.Random.Range(0.8F, 1.2F);
		if (UnityEngine.Random.Range(0, 2) == 0)
			FloatUp();
		else
			FloatDown();
	}

	public virtual void  FloatUp (){
		floatingUp = true;
		ssh = SmoothStepHelper.CreateWithDuration(floatDuration);
	}

	public virtual void  FloatDown (){
		floatingUp = false;
		ssh = SmoothStepHelper.CreateWithDuration(floatDuration);
	}

	public virtual void  Update (){
		if (floatingUp){
			float myY = Mathf.SmoothStep(this.yDown, this.yUp, ssh.GetPercentage());
			var upPosition = spriteContainer.transform.localPosition;
			float  upY;
			upPosition.y =  upY = myY;
			 spriteContainer.transform.localPosition =  upPosition;
		}
		else  {
			float myY = Mathf.SmoothStep(this.yUp, this.yDown, ssh.GetPercentage());
			var downPosition = spriteContainer.transform.localPosition;
			float  downY;
			downPosition.y =  downY = myY;
			 spriteContainer.transform.localPosition =  downPosition;
		}
		// Flips direction once the current leg's endTime has passed, starting a new timer.
		if (Time.time >= ssh.endTime){
			if (floatingUp)
				FloatDown();
			else
				FloatUp();
		}
	}
	
}
