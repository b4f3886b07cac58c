/*
 * Removes its own game object 0.4 seconds after the component wakes.
 */
using UnityEngine;
using System;

[Serializable]
public class AxeSolidHitSparks : MonoBehaviour {
	
	public virtual void Awake () {
		Invoke("DestroyThis", 0.4f);
	}
	
	public virtual void DestroyThis () {
		Destroy(gameObject);
	}
}
