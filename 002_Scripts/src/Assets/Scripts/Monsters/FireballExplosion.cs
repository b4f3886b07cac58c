/*
 * Destroys its GameObject one second after Start, through an Invoke that looks the method up by
 * name.
 */
using UnityEngine;

[System.Serializable]
public class FireballExplosion : MonoBehaviour {

	public virtual void Start()	{
		Invoke("DestroyObject", 1);	
	}
	
	public virtual void DestroyObject()	{
		Destroy(gameObject);	
	}
}
