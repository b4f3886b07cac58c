/*
 * Eases both shoulders from the default pose to the raised pose over 0.5 × attackSpeed seconds.
 * When the ease ends it asks the mage to cast and disables itself.
 */
using UnityEngine;
using System;

[System.Serializable]
public class FireMageIsRaisingArms :  MonoBehaviour
{
	public FireMage fireMage;
	public SmoothStepHelper ssh;
	public Quaternion startQLeft,endQLeft,startQRight,endQRight;
	
	/// <summary>
	/// Snaps to the default pose first, so every raise starts from the same rotation whatever the
	/// arms were doing. The raised angles are applied and read back as quaternions, then the start
	/// pose is restored.
	/// </summary>
	public virtual void  RaiseArms (){
		ssh = SmoothStepHelper.CreateWithDuration(0.5f * fireMage.attackSpeed);
		fireMage.leftShoulder.transform.localEulerAngles = fireMage.leftShoulderDefaultLocalEulers;
		fireMage.rightShoulder.transform.localEulerAngles = fireMage.rightShoulderDefaultLocalEulers;
		startQLeft = fireMage.leftShoulder.transform.localRotation;
		startQRight = fireMage.rightShoulder.transform.localRotation;
		fireMage.leftShoulder.transform.localEulerAngles = fireMage.leftShoulderRaisedLocalEulers;
		fireMage.rightShoulder.transform.localEulerAngles = fireMage.rightShoulderRaisedLocalEulers;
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

		// CastInAMoment fires CastFlameBall 0.2 × attackSpeed seconds later.
		if (ssh.IsDone()){
			fireMage.CastInAMoment();
			((FireMageIsRaisingArms)this.GetComponent(typeof(FireMageIsRaisingArms))).enabled = false;
		}
	}

}
