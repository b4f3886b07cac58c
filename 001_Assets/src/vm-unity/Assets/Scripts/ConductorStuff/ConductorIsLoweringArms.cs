/*
 * Eases the conductor's two shoulders from their current rotation back to their default pose.
 * LowerArmsInAMoment schedules BeginLowering after a short random delay. BeginLowering records the
 * start and end rotations, creates the timer and then enables the component. Update slerps both
 * shoulders each frame and disables the component once the timer reports done.
 */
using UnityEngine;

[System.Serializable]
public class ConductorIsLoweringArms : MonoBehaviour {
	public Conductor conductor;
	public SmoothStepHelper ssh;
	public Quaternion leftShoulderStartQ;
	public Quaternion leftShoulderEndQ;
	public Quaternion rightShoulderStartQ;
	public Quaternion rightShoulderEndQ;

	public virtual void BeginLowering (){
		// The lowering time scales with the conductor's attack speed. For example, an attackSpeed
		// of 1.5 gives 0.6 seconds.
		this.ssh = SmoothStepHelper.CreateWithDuration((0.4f * this.conductor.attackSpeed));
		this.leftShoulderStartQ = this.conductor.leftShoulder.transform.localRotation;
		this.rightShoulderStartQ = this.conductor.rightShoulder.transform.localRotation;
		// The defaults are stored as Euler angles, so they are applied briefly and read back as
		// quaternions for Slerp.
		this.conductor.leftShoulder.transform.localEulerAngles = this.conductor.leftShoulderDefaultLocalEulers;
		this.conductor.rightShoulder.transform.localEulerAngles = this.conductor.rightShoulderDefaultLocalEulers;
		this.leftShoulderEndQ = this.conductor.leftShoulder.transform.localRotation;
		this.rightShoulderEndQ = this.conductor.rightShoulder.transform.localRotation;
		// Restoring the start rotations in the same call means the temporary default pose is never
		// rendered.
		this.conductor.leftShoulder.transform.localRotation = this.leftShoulderStartQ;
		this.conductor.rightShoulder.transform.localRotation = this.rightShoulderStartQ;
		// Update reads ssh and the four quaternions, so the component is enabled only after they
		// are set.
		GetComponent<ConductorIsLoweringArms>().enabled = true;
	}

	public virtual void  Update (){
		float percentage = this.ssh.GetPercentage();

		// With SmoothStep, a percentage of 0.25 gives an adjust of 0.15625, and 0.5 gives 0.5, so
		// the motion starts and ends slowly.
		float adjust = Mathf.SmoothStep(0f, 1f, percentage);

		this.conductor.leftShoulder.transform.localRotation = Quaternion.Slerp(this.leftShoulderStartQ, this.leftShoulderEndQ, adjust);
		this.conductor.rightShoulder.transform.localRotation = Quaternion.Slerp(this.rightShoulderStartQ, this.rightShoulderEndQ, adjust);


		if(this.ssh.IsDone()){
			// The pose for the final frame has already been applied above before the component
			// turns itself off.
			GetComponent<ConductorIsLoweringArms>().enabled = false;
		}
	}

	public virtual void  LowerArmsInAMoment (){
		// Invoke looks up the method by name, so renaming BeginLowering stops this call from
		// finding it. The delay is between 0.35 and 0.45 seconds.
		Invoke("BeginLowering", Random.Range(0.35f, 0.45f));
	}

}
