/*
 * Eases both shoulders from their current rotation back to the default pose over 0.5 × attackSpeed
 * seconds. When the ease ends it schedules the mage's next raise and disables itself.
 */
using UnityEngine;
using System;

[System.Serializable]
public class FireMageIsLoweringArms :  MonoBehaviour
{
	public FireMage fireMage;
	public Quaternion startQLeft,endQLeft,startQRight,endQRight;
	public SmoothStepHelper ssh;
	
	/// <summary>
	/// Works out the target rotations by briefly applying the default Euler angles, reading them
	/// back as quaternions, and restoring the start. This way Slerp blends quaternions instead of
	/// raw angles.
	/// </summary>
	public virtual void  LowerArms (){
		ssh = SmoothStepHelper.CreateWithDuration(0.5f * fireMage.attackSpeed);
		startQLeft = fireMage.leftShoulder.transform.localRotation;
		startQRight = fireMage.rightShoulder.transform.localRotation;
		fireMage.leftShoulder.transform.localEulerAngles = fireMage.leftShoulderDefaultLocalEulers;
		fireMage.rightShoulder.transform.localEulerAngles = fireMage.rightShoulderDefaultLocalEulers;
		endQLeft = fireMage.leftShoulder.transform.localRotation;
		endQRight = fireMage.rightShoulder.transform.localRotation;
		fireMage.leftShoulder.transform.localRotation = startQLeft;
		fireMage.rightShoulder.transform.localRotation = startQRight;
	}

	public virtual void  Update (){
		float percentage = ssh.GetPercentage();
		float tween = Mathf.SmoothStep(0, 1, percentage);
		fireMage.rightShoulder.transform.localRotation = Quaternion.Slerp(startQRight, endQRight, tween);
		fireMage.leftShoulder.transform.localRotation = Quaternion.Slerp(startQLeft, endQLeft, tween);
		
		// Handing back to RaiseArmsInAMoment closes the attack loop.
		if (ssh.IsDone()){
			fireMage.RaiseArmsInAMoment();
			((FireMageIsLoweringArms)this.GetComponent(typeof(FireMageIsLoweringArms))).enabled = false;
		}
	}

}
