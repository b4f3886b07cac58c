/*
 * Toggles its particle emission on or off every second, starting after a random delay of up to one
 * second, so instances are staggered.
 */
using UnityEngine;

[System.Serializable]
public class HydraNostril : MonoBehaviour {

	public virtual void Awake()	{
		Invoke("ToggleParticles", Random.Range(0, 1f));
	}
		
	public virtual void ToggleParticles()	{
		ParticleSystem ps = GetComponent(typeof(ParticleSystem)) as ParticleSystem;
		ps.enableEmission = ps.enableEmission ? false : true;
		
		Invoke("ToggleParticles", 1);
	}
}
