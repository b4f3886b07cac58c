/*
 * Keeps the sparkle particles active only while this object's sprite is on screen.
 */
using UnityEngine;
using System;

[Serializable]
public class CoinVisibilityHelper : MonoBehaviour {

	public ParticleSystem sparkles;
	
	public virtual void Start () {
		// Visibility callbacks only fire on a change, so a coin that starts off screen needs this
		// check.
		if(!(GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).isVisible) sparkles.gameObject.SetActive(false);
	}
	
	public virtual void OnBecameVisible () {
		sparkles.gameObject.SetActive(true);
	}
	
	public virtual void OnBecameInvisible () {
		sparkles.gameObject.SetActive(false);
	}
	
}
