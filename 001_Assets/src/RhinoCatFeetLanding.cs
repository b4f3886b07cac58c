/*
 * When the feet trigger touches a collider tagged Block, this plays a landing sound with slightly
 * varied pitch and shakes the screen.
 */
using System;
using UnityEngine;

[Serializable]
public class RhinoCatFeetLanding : MonoBehaviour
{
	public AudioSource landingSound;
	
	public RhinoCatBoss rhinoCatBoss;
	
	public virtual void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "Block")
		{
			landingSound.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
			rhinoCatBoss.hero.ui.vm.PlaySoundEffect(landingSound);
			rhinoCatBoss.hero.ShakeScreen();
		}
	}
}
