/*
 * Every 0.7 seconds, starting 0.7 seconds after Start, casts a line between pointA and pointB and
 * emits 18 to 22 splash particles at each collider hit.
 */
using UnityEngine;

[System.Serializable]
public class HydraSplashCreator : MonoBehaviour {
	
	public GameObject pointA;
	public GameObject pointB;
	
	public ParticleSystem splashSystem;
	
	public virtual void CastRays()	{
		
		RaycastHit2D[] hits = Physics2D.LinecastAll(pointA.transform.position, pointB.transform.position);
		foreach(RaycastHit2D h in hits)	{
			SplashOnPoint(h.point);	
		}
		
		// Casting back from B to A adds hits on the far sides of the colliders that the first cast
		// entered.
		hits = Physics2D.LinecastAll(pointB.transform.position, pointA.transform.position);
		foreach(RaycastHit2D h in hits)	{
			SplashOnPoint(h.point);	
		}
		
		Invoke("CastRays", 0.7f);
	}
	
	public virtual void SplashOnPoint(Vector3 point)	{
		splashSystem.transform.position = point;
		splashSystem.Emit(Random.Range(18, 23));
	}
	
	public virtual void BeginCastingRays()	{
		Invoke("CastRays", 0.7f);
	}
	
	public virtual void Start()	{
		BeginCastingRays();	
	}
}
