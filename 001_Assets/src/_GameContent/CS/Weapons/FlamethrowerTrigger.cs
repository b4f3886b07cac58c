/*
 * Animates the flamethrower's damage collider. Enlarge and Shrink each start a 0.58-second
 * SmoothStep timer, and Update eases the collider's y scale from 0 to 1 or from scaleStart down to
 * 0. When shrinking finishes, Update disables both the collider and this component. Update does
 * nothing until hero is set. While the hero's fakeVelocity is non-zero it also shortens the
 * collider and moves it closer.
 */
using UnityEngine;

public class FlamethrowerTrigger : MonoBehaviour {

	public BoxCollider2D triggerCollider;
	public SmoothStepHelper ssh;
	public bool isEnlarging;
	public float scaleStart;
	public Hero hero;
	
	public virtual void Enlarge() {
		// The collider restarts at zero height and is re-enabled along with this component.
		ssh = SmoothStepHelper.CreateWithDuration(0.58f);
		scaleStart = 0;
		isEnlarging = true;
		
		((FlamethrowerTrigger)this.GetComponent(typeof(FlamethrowerTrigger))).enabled = true;
		Vector3 temp = this.triggerCollider.transform.localScale;
		temp.y = 0;
		this.triggerCollider.transform.localScale = temp;
		this.triggerCollider.enabled = true;
	}
	public virtual void Shrink() {
		ssh = SmoothStepHelper.CreateWithDuration(0.58f);
		// The shrink starts from this object's own y scale.
		scaleStart = this.transform.localScale.y;
		isEnlarging = false;
		
		((FlamethrowerTrigger)this.GetComponent(typeof(FlamethrowerTrigger))).enabled = true;
	}
	public virtual void Update () {
		float percentChange = 0;
		
		if(hero) {
		
		// The eased value is written only while the timer is running.
		if(Time.time < ssh.endTime) {
			if(isEnlarging) {
				percentChange = Mathf.SmoothStep(0, 1, ssh.GetPercentage());
			}else {
				percentChange = Mathf.SmoothStep(scaleStart, 0, ssh.GetPercentage());
			}
			Vector3 temp = triggerCollider.transform.localScale;
			temp.y = percentChange;
			triggerCollider.transform.localScale = temp;
		}
		// When the timer ends, the scale is snapped to exactly 1 or 0.
		if(ssh.IsDone()) {
			if(isEnlarging == true) {
				Vector3 temp = triggerCollider.transform.localScale;
				temp.y = 1;
				triggerCollider.transform.localScale = temp;
			}
			else {
				Vector3 temp = triggerCollider.transform.localScale;
				temp.y = 0;
				triggerCollider.transform.localScale = temp;
				triggerCollider.enabled = false;
				((FlamethrowerTrigger)this.GetComponent(typeof(FlamethrowerTrigger))).enabled = false;
			}
		}
		
		// While moving, the y scale written above is multiplied by 0.4 each frame (a full 1
		// becomes 0.4), and the collider sits at x 3.195 instead of 5.172916.
		float movementValue = (Mathf.Abs(hero.fakeVelocity.x) + Mathf.Abs(hero.fakeVelocity.y));
		
		if(movementValue > 0) {
			float newYScale = triggerCollider.transform.localScale.y * 0.4f;
			triggerCollider.transform.localScale = new Vector3(triggerCollider.transform.localScale.x, newYScale, triggerCollider.transform.localScale.z);
			
			float newXPos = 3.195f;
			triggerCollider.transform.localPosition = new Vector3(newXPos, triggerCollider.transform.localPosition.y, triggerCollider.transform.localPosition.z);
		}else {
			float newXPos = 5.172916f;
			triggerCollider.transform.localPosition = new Vector3(newXPos, triggerCollider.transform.localPosition.y, triggerCollider.transform.localPosition.z);
		}
		
		}
	}
}
