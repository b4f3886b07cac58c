/*
 * Destroys its GameObject one second after Start, through an Invoke that looks the method up by
 * name.
 */
using UnityEngine;

[System.Serializable]
public class HeartPickup : MonoBehaviour {

	public virtual void Start()	{
		Invoke("DestroyThis", 1);	
	}
	
	public virtual void DestroyThis()	{
		Destroy(gameObject);	
	}
}
