/*
 * Destroys its own GameObject three seconds after Start; Invoke finds DestroyGameObject by name.
 */
using UnityEngine;
using System;

[Serializable]
public class ConductorGhost : MonoBehaviour {
	
	public virtual void Start () {
		Invoke("DestroyGameObject", 3);
	}
	
	public virtual void DestroyGameObject () {
		Destroy(gameObject);
	}
}
