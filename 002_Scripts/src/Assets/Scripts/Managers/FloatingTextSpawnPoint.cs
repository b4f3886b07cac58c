/*
 * GetSpawnPoint returns Vector3.zero here; being virtual, subclasses may override it.
 */
using UnityEngine;

[System.Serializable]
public class FloatingTextSpawnPoint : MonoBehaviour {
	
	public BoxCollider2D box;
	
	public virtual Vector3 GetSpawnPoint()	{
		Vector3 point = Vector3.zero;
		
		return point;
	}
}
