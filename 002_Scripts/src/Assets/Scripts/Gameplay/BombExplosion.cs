/*
 * Plays the explosion clip at the object's position on Start and destroys the object 0.4 seconds
 * later.
 */
using UnityEngine;
using System;

[Serializable]
public class BombExplosion : MonoBehaviour {
	
	public AudioClip explosionSound;
	
	public virtual void Start () {
		AudioSource.PlayClipAtPoint(explosionSound, transform.position);
		Invoke("DestroyExplosion", 0.4f);
	}
	
	public virtual void DestroyExplosion () {
		Destroy(gameObject);
	}
}
