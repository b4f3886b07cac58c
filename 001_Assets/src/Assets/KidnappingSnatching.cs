/*
 * Animates Lady T being grabbed over 0.7 seconds. Init records her current local position,
 * rotation, scale and arm rotations along with fixed end values, then enables the component.
 * Update smooth-steps every value from start to end; when the timer is done, it starts both tear
 * emitters on her QuestGiver and disables itself. All poses are local, so Init runs after
 * Kidnapping has parented her to the leaper.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class KidnappingSnatching : MonoBehaviour
{
	public Kidnapping cutsceneController;

	public NPC ladyT;

	public SmoothStepHelper ssh;

	public Vector3 ladyTOrigLocalPosition;

	public Vector3 ladyTEndLocalPosition;

	public Quaternion ladyTOrigLocalQ;

	public Quaternion ladyTEndLocalQ;

	public Vector3 ladyTOrigLocalScale;

	public Vector3 ladyTEndLocalScale;

	public Transform ladyTLeftArm;

	public Transform ladyTRightArm;

	public Quaternion ladyTLeftArmOrigLocalQ;

	public Quaternion ladyTRightArmOrigLocalQ;

	public Quaternion ladyTLeftArmEndLocalQ;

	public Quaternion ladyTRightArmEndLocalQ;

	public KidnappingSnatching()
	{
	}

	public virtual void Init()
	{
		this.ladyT = this.cutsceneController.ladyT;
		this.ladyTOrigLocalPosition = this.ladyT.transform.localPosition;
		this.ladyTEndLocalPosition = new Vector3(-0.2589474f, 0.4400871f, 0f);
		this.ladyTOrigLocalQ = this.ladyT.transform.localRotation;
		// Each end rotation is found by setting Euler angles and reading back localRotation. The
		// transform holds that pose until the first Update lerp, at t near 0, puts it back to the
		// start.
		this.ladyT.transform.localEulerAngles = new Vector3(0f, 0f, 96.28f);
		this.ladyTEndLocalQ = this.ladyT.transform.localRotation;
		this.ladyTOrigLocalScale = this.ladyT.transform.localScale;
		// Scale lerps toward an x of -1. Starting from x = 1, x passes through 0 at t = 0.5, so
		// she mirrors midway through the grab.
		this.ladyTEndLocalScale = new Vector3(-1f, 1f, 1f);
		this.ladyTLeftArm = ((Transform)this.ladyT.transform.Find("Shoulders/LeftArm")).transform;
		this.ladyTRightArm = ((Transform)this.ladyT.transform.Find("Shoulders/RightArm")).transform;
		this.ladyTLeftArmOrigLocalQ = this.ladyTLeftArm.localRotation;
		this.ladyTRightArmOrigLocalQ = this.ladyTRightArm.localRotation;
		this.ladyTLeftArm.localEulerAngles = new Vector3(0f, 0f, 144.1152f);
		this.ladyTLeftArmEndLocalQ = this.ladyTLeftArm.localRotation;
		this.ladyTRightArm.localEulerAngles = new Vector3(0f, 0f, 100.0087f);
		this.ladyTRightArmEndLocalQ = this.ladyTRightArm.localRotation;
		((BoxCollider2D)this.ladyT.GetComponent(typeof(BoxCollider2D))).enabled = false;
		// The component is enabled only after every start and end value is set, so Update never
		// reads an unset pose.
		this.ssh = SmoothStepHelper.CreateWithDuration(0.7f);
		this.GetComponent<KidnappingSnatching>().enabled = true;
	}

	public virtual void Update()
	{
		float percentage = this.ssh.GetPercentage();
		// Smooth step eases both ends of the motion: a percentage of 0.25 gives t = 0.15625, and
		// 0.5 gives 0.5.
		float t = Mathf.SmoothStep((float)0, (float)1, percentage);
		this.ladyT.transform.localPosition = Vector3.Lerp(this.ladyTOrigLocalPosition, this.ladyTEndLocalPosition, t);
		this.ladyT.transform.localRotation = Quaternion.Lerp(this.ladyTOrigLocalQ, this.ladyTEndLocalQ, t);
		this.ladyT.transform.localScale = Vector3.Lerp(this.ladyTOrigLocalScale, this.ladyTEndLocalScale, t);
		this.ladyTLeftArm.localRotation = Quaternion.Lerp(this.ladyTLeftArmOrigLocalQ, this.ladyTLeftArmEndLocalQ, t);
		this.ladyTRightArm.localRotation = Quaternion.Lerp(this.ladyTRightArmOrigLocalQ, this.ladyTRightArmEndLocalQ, t);
		if (this.ssh.IsDone())
		{
			QuestGiver questGiver = (QuestGiver)this.ladyT.GetComponent(typeof(QuestGiver));
			questGiver.kidnappingTearsLeftEye.enableEmission = true;
			questGiver.kidnappingTearsRightEye.enableEmission = true;
			this.GetComponent<KidnappingSnatching>().enabled = false;
		}
	}
}
