/*
 * Destroys its game object one second after BeginMoving is called.
 */
using UnityEngine;
using System;

[Serializable]
public class CoinIsMovingUp : MonoBehaviour {
	
	public SmoothStepHelper ssh;
	
	public SpriteRenderer spriteRenderer;
	
	public float endTime;
	
	public virtual void BeginMoving () {
		// Invoke finds DestroyThis by name, so renaming that method silently breaks this call.
		Invoke("DestroyThis", 1f);
	}
	
	public virtual void DestroyThis () {
		Destroy(gameObject);
	}
}
