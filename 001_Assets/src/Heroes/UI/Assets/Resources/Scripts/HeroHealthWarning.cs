/*
 * While the hero is alive with low health, Warn enables this component, plays the warning sound,
 * shows the blood overlay and schedules itself again.
 */
using System;
using UnityEngine;

[Serializable]
public class HeroHealthWarning : MonoBehaviour
{
	public Hero hero;

	public virtual void Awake()
	{
		hero = (Hero)GetComponent(typeof(Hero));
	}

	public virtual void Warn()
	{
		if (hero.HealthIsLow() && hero.isAlive)
		{
			((HeroHealthWarning)GetComponent(typeof(HeroHealthWarning))).enabled = true;
			hero.ui.vm.PlaySoundEffect(hero.healthWarningSound);
			// Warn calls itself again each second, and the loop ends once the check fails.
			Invoke("Warn", 1f);
			if (!hero.ui.heroBloodRadiusOverlay.gameObject.activeSelf)
			{
				hero.ui.heroBloodRadiusOverlay.gameObject.SetActive(true);
			}
		}
		else
		{
			((HeroHealthWarning)GetComponent(typeof(HeroHealthWarning))).enabled = false;
		}
	}
}
