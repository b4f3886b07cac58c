/*
 * Turns dripping particles on for 3 seconds per StartDripping call. Cancelling first means a
 * repeat call restarts the full 3 seconds.
 */
using UnityEngine;

[System.Serializable]
public class HeroDrippingHydraVomit : MonoBehaviour {
	
	public virtual void StartDripping()	{
		CancelInvoke();
		(GetComponent(typeof(ParticleSystem)) as ParticleSystem).enableEmission = true;	
		Invoke("StopDripping", 3);
	}
	
	public virtual void StopDripping()	{
		(GetComponent(typeof(ParticleSystem)) as ParticleSystem).enableEmission = false;	
	}
}
