/*
 * Swings the ogre's right arm back and forth between 65 and 80 degrees of local z rotation while
 * it holds a bottle, each half swing lasting 1.5 seconds times attackSpeed, e.g. 0.75 seconds at
 * attackSpeed 0.5.
 */
using System;
using UnityEngine;

public class OgreIsHoldingBottle : MonoBehaviour {
	public Ogre ogre;
	public SmoothStepHelper ssh;
	public bool isRaising;

	[NonSerialized]
	public static float high = 80F;
	[NonSerialized]
	public static float low = 65F;

	public void Awake() {
		Raise();
	}

	public void Raise () {
		isRaising = true;
		ssh = SmoothStepHelper.CreateWithDuration(1.5F * ogre.attackSpeed);
	}
	
	public void Lower () {
		isRaising = false;
		ssh = SmoothStepHelper.CreateWithDuration(1.5F * ogre.attackSpeed);
	}
	
	public void Update () {
		if (isRaising) {
			float newZ = Mathf.SmoothStep(OgreIsHoldingBottle.low, OgreIsHoldingBottle.high, ssh.GetPercentage());
			Vector3 currentPosition = ogre.rightArm.transform.localEulerAngles;
			currentPosition.z = newZ;
			ogre.rightArm.transform.localEulerAngles = currentPosition;
		} else {
			float newZ = Mathf.SmoothStep(OgreIsHoldingBottle.high, OgreIsHoldingBottle.low, ssh.GetPercentage());
			Vector3 currentPosition = ogre.rightArm.transform.localEulerAngles;
			currentPosition.z = newZ;
			ogre.rightArm.transform.localEulerAngles = currentPosition;
		}
		
		// When a half swing ends the direction flips and a new timer starts, so the motion loops
		// until the component is disabled.
		if (Time.time >= ssh.endTime) {
			if (isRaising) {
				Lower();
			} else {
				Raise();
			}
		}
	}
}
