/*
 * Registers the smoke with the hero's current level, shows it, then destroys it after two seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class RocketLauncherSmoke : MonoBehaviour
{
	public virtual void Init(Hero newHero)
	{
		newHero.levelCreator.AddToCurrentLevel(gameObject);
		gameObject.SetActive(true);
		Invoke("DestroyThis", 2f);
	}

	public virtual void DestroyThis()
	{
		UnityEngine.Object.Destroy(gameObject);
	}
}
