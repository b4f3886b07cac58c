/*
 * Makes the carried Lady T struggle. LateUpdate swings both arms between two poses every 0.3
 * seconds and swaps the ends each time. Wriggle starts 0.7 seconds after Init, matching the grab
 * duration in KidnappingSnatching, and jitters the object's z rotation every 0.1 seconds.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class KidnappingThrashing : MonoBehaviour
{
	public Transform leftArm;

	public Transform rightArm;

	public Quaternion leftArmQA;

	public Quaternion leftArmQB;

	public Quaternion rightArmQA;

	public Quaternion rightArmQB;

	public SmoothStepHelper ssh;

	public KidnappingThrashing()
	{
	}

	public virtual void Init()
	{
		// Each pose is found by setting Euler z and reading back localRotation. The arm is left at
		// its B pose, which SwitchDirections then turns into the starting pose, so the first swing
		// starts where the arm already is.
		this.leftArm.localEulerAngles = new Vector3(0f, 0f, 87.10999f);
		this.leftArmQA = this.leftArm.localRotation;
		Vector3 localEulerAngles = this.leftArm.localEulerAngles;
		localEulerAngles.z = 164.33f;
		this.leftArm.localEulerAngles = localEulerAngles;
		this.leftArmQB = this.leftArm.localRotation;
		this.rightArm.localEulerAngles = new Vector3(0f, 0f, 206.32f);
		this.rightArmQA = this.rightArm.localRotation;
		Vector3 localEulerAngles2 = this.rightArm.localEulerAngles;
		localEulerAngles2.z = 88.19999f;
		this.rightArm.localEulerAngles = localEulerAngles2;
		this.rightArmQB = this.rightArm.localRotation;
		this.SwitchDirections();
		this.GetComponent<KidnappingThrashing>().enabled = true;
		this.Invoke("Wriggle", 0.7f);
	}

	/// <summary>
	/// Sets z to a random angle from 95.28 to 97.28 degrees and schedules itself again, with no
	/// stop condition of its own.
	/// </summary>
	public virtual void Wriggle()
	{
		float num = UnityEngine.Random.Range(95.28f, 97.28f);
		Vector3 localEulerAngles = this.transform.localEulerAngles;
		localEulerAngles.z = num;
		this.transform.localEulerAngles = localEulerAngles;
		this.Invoke("Wriggle", 0.1f);
	}

	/// <summary>
	/// Swaps the A and B poses for both arms and restarts a 0.3-second timer, so each swing begins
	/// where the last one ended.
	/// </summary>
	public virtual void SwitchDirections()
	{
		Quaternion quaternion = default(Quaternion);
		Quaternion quaternion2 = default(Quaternion);
		quaternion = this.leftArmQB;
		quaternion2 = this.leftArmQA;
		this.leftArmQA = quaternion;
		this.leftArmQB = quaternion2;
		quaternion = this.rightArmQB;
		quaternion2 = this.rightArmQA;
		this.rightArmQA = quaternion;
		this.rightArmQB = quaternion2;
		this.ssh = SmoothStepHelper.CreateWithDuration(0.3f);
	}

	public virtual void LateUpdate()
	{
		// Once the timer is done, t reaches 1 and the arm sits at B; the swap that follows makes B
		// the start of the next swing.
		float t = Mathf.SmoothStep((float)0, (float)1, this.ssh.GetPercentage());
		this.leftArm.localRotation = Quaternion.Lerp(this.leftArmQA, this.leftArmQB, t);
		this.rightArm.localRotation = Quaternion.Lerp(this.rightArmQA, this.rightArmQB, t);
		if (this.ssh.IsDone())
		{
			this.SwitchDirections();
		}
	}
}
