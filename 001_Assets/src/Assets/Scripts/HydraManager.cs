/*
 * Sets the hydras' drawing order, loops the boss music and the fanfare through the hero's audio
 * controller, and reports whether any hydra still lives. Music and fanfare each alternate between
 * two sources and reschedule themselves with Invoke. PlayFanfare cancels every pending invoke
 * first, which ends the music loop.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class HydraManager : MonoBehaviour
{
	public Hydra[] hydras;
	public AudioSource musicA;
	public AudioSource musicB;
	public AudioSource fanfareA;
	public AudioSource fanfareB;
	public bool enableSounds;
	public GameObject starPosition;
	public Hero hero;

	public virtual void Init(Hero newHero)
	{
		hero = newHero;
		int order = 1;
		Hydra[] array = hydras;
		for(int i = 0; i < array.Length; i++)
		{
			Hydra hydra = array[i];
			// Each later hydra sits further back and draws lower. Example: the first hydra gets z
			// 0.01, body sprites at -2 and its jaw sprite at -1, just above its own body; the
			// second gets z 0.02, -4 and -3.
			float depth = 0.01f * order;
			Vector3 localPosition = hydra.transform.localPosition;
			localPosition.z = depth;
			hydra.transform.localPosition = localPosition;
			Component[] componentsInChildren = hydra.transform.GetComponentsInChildren(typeof(SpriteRenderer));
			for(int j = 0; j < componentsInChildren.Length; j++)
			{
				Component component = componentsInChildren[j];
				if(component.gameObject.tag == "BossBody")
				{
					SpriteRenderer spriteRenderer = (SpriteRenderer)component.GetComponent(typeof(SpriteRenderer));
					if(((Object)((Component)spriteRenderer).gameObject).name == "HydraJawSprite")
					{
						((Renderer)spriteRenderer).sortingOrder = order * -2 + 1;
					}
					else
					{
						((Renderer)spriteRenderer).sortingOrder = order * -2;
					}
				}
			}
			order++;
		}
	}

	public virtual void PlayMusic()
	{
		if(!(Object)hero)
		{
			hero = Hero.GetHero();
		}
		if(musicA.isPlaying)
		{
			hero.ui.vm.PlayMusic(musicB);
		}
		else
		{
			hero.ui.vm.PlayMusic(musicA);
		}
		Invoke("PlayMusic", 8f);
	}

	public virtual bool HydrasAreAlive()
	{
		Hydra[] array = hydras;
		for(int i = 0; i < array.Length; i++)
		{
			Hydra hydra = array[i];
			if(hydra.isAlive)
			{
				return true;
			}
		}
		return false;
	}

	public virtual void PlayFanfare()
	{
		CancelInvoke();
		musicA.Stop();
		musicB.Stop();
		if(fanfareA.isPlaying)
		{
			hero.ui.vm.PlayMusic(fanfareB);
		}
		else
		{
			hero.ui.vm.PlayMusic(fanfareA);
		}
		Invoke("PlayFanfare", 32.255f);
	}

	public virtual void OnDisable()
	{
		// Without this, the music or fanfare loop would keep rescheduling itself after the manager
		// is disabled.
		CancelInvoke();
	}
}
