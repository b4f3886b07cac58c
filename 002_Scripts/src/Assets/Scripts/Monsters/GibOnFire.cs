/*
 * Runs a burning gib in stages. Engulf activates it, and 5 to 8 seconds later DouseFlames stops
 * emission and starts a 5 to 8 second timer. Update uses that timer to ease the emission rate down
 * to zero, and the object is destroyed 0.7 seconds after the timer ends.
 */
using UnityEngine;

[System.Serializable]
public class GibOnFire : MonoBehaviour {
	
	static public Color charredColor = new Color(120/255f, 102/255f, 102/255f, 1);
	public SmoothStepHelper ssh;
	public float origEmissionRate;
	
	public virtual void Engulf()	{
		gameObject.SetActive(true);
		// Update reads ssh, which only DouseFlames creates, so Engulf keeps the component disabled
		// until then.
		Invoke("DouseFlames", Random.Range(5f, 8f));
		
		(GetComponent(typeof(GibOnFire)) as GibOnFire).enabled = false;
	}
	
	public virtual void DouseFlames()	{
		(GetComponent(typeof(ParticleSystem)) as ParticleSystem).enableEmission = false;
		origEmissionRate = (GetComponent(typeof(ParticleSystem)) as ParticleSystem).emissionRate;
		
		ssh = SmoothStepHelper.CreateWithDuration(Random.Range(5f, 8f));
		
		(GetComponent(typeof(GibOnFire)) as GibOnFire).enabled = true;
	}
	
	public virtual void DestroyThis()	{
		Destroy(gameObject);	
		
	}
	
	public virtual void Update()	{
		
		(GetComponent(typeof(ParticleSystem)) as ParticleSystem).emissionRate = Mathf.RoundToInt(Mathf.SmoothStep(origEmissionRate, 0, ssh.GetPercentage()));
		
		// The component disables itself here so the destroy is scheduled only once.
		if(Time.time >= ssh.endTime)	{
			Invoke("DestroyThis", 0.7f);
			(GetComponent(typeof(GibOnFire)) as GibOnFire).enabled = false;
		}
	}
}
