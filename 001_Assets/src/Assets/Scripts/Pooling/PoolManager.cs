using UnityEngine;
using System;
using System.Collections.Generic;

// Hands out coins, floating texts, hearts, health globes and souls: one put back in the pool if there is one, else a new one from its prefab.
[Serializable]
public class PoolManager : MonoBehaviour
{
	public GameObject coinPrefab;
	public GameObject floatingTextPrefab;
	public GameObject heartPrefab;
	public GameObject healthGlobePrefab;
	public GameObject soulPrefab;
	public List<PooledObject> pool = new List<PooledObject>();	// Objects put back, inactive.

	public virtual Coin PutCoinAtPosition(Vector3 position, int value)
	{
		Coin coin = (Coin)TakeFromPool(coinPrefab, position).GetComponent(typeof(Coin));
		coin.Init(MyUI.GetUI().hero, value);
		return coin;
	}

	public virtual FloatingText PutFloatingTextAtPosition(Vector3 position)
	{
		GameObject go = TakeFromPool(floatingTextPrefab, position);
		go.SetActive(true);
		return (FloatingText)go.GetComponent(typeof(FloatingText));
	}

	public virtual Heart PutHeartAtPosition(Vector3 position)
	{
		GameObject go = TakeFromPool(heartPrefab, position);
		Heart heart = (Heart)go.GetComponent(typeof(Heart));
		heart.isSuperHeart = false;
		heart.physicalCircleCollider.enabled = true;
		go.SetActive(true);
		return heart;
	}

	public virtual HealthGlobe PutHealthGlobeAtPosition(Vector3 position)
	{
		GameObject go = TakeFromPool(healthGlobePrefab, position);
		go.SetActive(true);
		return (HealthGlobe)go.GetComponent(typeof(HealthGlobe));
	}

	public virtual void PutSoulAtPosition(Vector3 position, Hero hero)
	{
		((Soul)TakeFromPool(soulPrefab, position).GetComponent(typeof(Soul))).Init(hero);
	}

	// A pooled object made from this prefab, or a new one; placed at the position, still inactive.
	public virtual GameObject TakeFromPool(GameObject prefab, Vector3 position)
	{
		pool.RemoveAll(pooled => !pooled);	// Gone with the room they were left in.
		PooledObject pooledObject = pool.Find(pooled => pooled.prefab == prefab);
		if (pooledObject)
		{
			pool.Remove(pooledObject);
		}
		else
		{
			GameObject go = (GameObject)Instantiate(prefab, position, Quaternion.identity);
			go.SetActive(false);
			pooledObject = (PooledObject)go.GetComponent(typeof(PooledObject));
			if (!pooledObject)
			{
				pooledObject = (PooledObject)go.AddComponent(typeof(PooledObject));
			}
			pooledObject.prefab = prefab;
		}
		pooledObject.transform.position = position;
		return pooledObject.gameObject;
	}
}
