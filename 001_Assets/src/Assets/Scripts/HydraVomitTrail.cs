/*
 * Hands the trail to the current level so it outlives its projectile, stops new particles, and
 * destroys it 0.75 s later.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class HydraVomitTrail : MonoBehaviour
{
	public virtual void Detatch(Hero newHero)
	{
		newHero.levelCreator.AddToCurrentLevel(((Component)this).gameObject);
		((ParticleSystem)((Component)this).GetComponent(typeof(ParticleSystem))).enableEmission = false;
		Invoke("DestroyThis", 0.75f);
	}

	public virtual void DestroyThis() => Object.Destroy((Object)((Component)this).gameObject);
}
