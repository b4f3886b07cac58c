/*
 * Destroys its own GameObject six seconds after Start, via a string-named Invoke.
 */
using UnityEngine;
using System;

[Serializable]
public class BloodSpout : MonoBehaviour {
	
	public virtual void Start () {
		Invoke("DestroyThis", 6f);
	}
	
	public virtual void DestroyThis () {
		Destroy(gameObject);
	}
}
