/*
 * Plays the explosion sound at a random pitch between 0.85 and 1.15 through the hero's audio
 * controller, then destroys itself after 1.4 s.
 */
using UnityEngine;

[System.Serializable]
public class HydraVomitExplosion : MonoBehaviour
{
	public virtual void Init(Hero hero)
	{
		((Component)this).audio.pitch = Random.Range(0.85f, 1.15f);
		hero.ui.vm.PlaySoundEffect(((Component)this).audio);
		Invoke("DestroyThis", 1.4f);
	}

	public virtual void DestroyThis() => Object.Destroy((Object)((Component)this).gameObject);
}
