/*
 * Grows the object from zero to 0.2 scale in x and y over half a second, then removes this
 * component. The z scale stays at zero throughout.
 */
using UnityEngine;
using System;

[Serializable]
public class OgreBottleEnlarger : MonoBehaviour {
	
	public SmoothStepHelper ssh;
	
	public virtual void Awake () {
		transform.localScale = Vector3.zero;
		ssh = SmoothStepHelper.CreateWithDuration(0.5f);
	}
	
	public virtual void Update () {
		float f = Mathf.SmoothStep(0, 0.2f, ssh.GetPercentage());
		transform.localScale = new Vector3(f, f, 0);
		if(Time.time >= ssh.endTime){
			transform.localScale = new Vector3(0.2f, 0.2f, 0);
			Destroy(GetComponent(typeof(OgreBottleEnlarger)));
		}
	}
}
