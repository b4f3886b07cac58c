/*
 * While enabled, this makes a character's neck bob as if talking. It switches off any CreatureNeck
 * on the neck, then alternates the neck's local z angle between a random 3 to 6 degree tilt and
 * zero, every 0.08 to 0.12 seconds, through Invoke. Disabling stops the loop, levels the neck and
 * hands it back to CreatureNeck.
 */
using UnityEngine;

public class TalkingPoint : MonoBehaviour
{

	public AudioSource vocalSource;
	public GameObject neck;
	public GameObject character;
	public GameObject lookAtTarget;

	public virtual void OnEnable()
	{
		// Clearing pending calls first ensures that only one LookUp/LookDown chain is running.
		CancelInvoke();
		if (neck) {
			if (neck.GetComponent<CreatureNeck>()) ((CreatureNeck)neck.GetComponent<CreatureNeck>()).enabled = false;
			LookUp();
		}
	}

	public virtual void OnDisable()
	{
		CancelInvoke();
		if (neck) {
			// The neck is levelled before CreatureNeck resumes, so no tilt is left behind.
			var currentRotationProxy0 = neck.transform.localEulerAngles;
			currentRotationProxy0.z = 0f;
			neck.transform.localEulerAngles = currentRotationProxy0;
			if (neck.GetComponent<CreatureNeck>()) neck.GetComponent<CreatureNeck>().enabled = true;
		}
	}

	public virtual void LookUp()
	{
		if (neck) {
			var hh = Random.Range(6f, 3f);
			var currentRotationProxy1 = neck.transform.localEulerAngles;
			currentRotationProxy1.z = hh;
			neck.transform.localEulerAngles = currentRotationProxy1;
			Invoke("LookDown", Random.Range(0.08f, 0.12f));
		}
	}

	public virtual void LookDown()
	{
		if (neck) {
			var currentRotationProxy2 = neck.transform.localEulerAngles;
			currentRotationProxy2.z = 0f;
			neck.transform.localEulerAngles = currentRotationProxy2;
			Invoke("LookUp", Random.Range(0.08f, 0.12f));
		}
	}
}
