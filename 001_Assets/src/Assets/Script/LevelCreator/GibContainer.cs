using UnityEngine;
using System;

// The body parts a monster leaves behind (its gibs prefab): set active with a hero, they fly apart with a squelch.
// A room's gib containers are where FlagBanner.RespawnMobs brings monsters back.
[Serializable]
public class GibContainer : MonoBehaviour
{
	public Hero hero;

	public virtual void OnEnable()
	{
		if (hero)
		{
			if (audio)
			{
				hero.ui.vm.PlaySoundEffect(audio);
			}
			foreach (Component gib in GetComponentsInChildren(typeof(Gib)))
			{
				if (gib.rigidbody2D)
				{
					gib.rigidbody2D.AddForce(new Vector2(UnityEngine.Random.Range(-150f, 150f), UnityEngine.Random.Range(150f, 300f)));
				}
			}
		}
	}
}
