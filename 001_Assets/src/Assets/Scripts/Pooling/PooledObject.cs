using UnityEngine;
using System;

// Marks an object the PoolManager can hand out again once it is put back.
[Serializable]
public class PooledObject : MonoBehaviour
{
	public GameObject prefab;	// The prefab it was made from; null when the PoolManager did not make it.

	public virtual void AddToPool()
	{
		if (!prefab)
		{
			// Nothing asks the pool for objects of its kind: it is done with.
			Destroy(gameObject);
			return;
		}
		gameObject.SetActive(false);
		MyUI.GetUI().poolManager.pool.Add((PooledObject)GetComponent(typeof(PooledObject)));
	}
}
