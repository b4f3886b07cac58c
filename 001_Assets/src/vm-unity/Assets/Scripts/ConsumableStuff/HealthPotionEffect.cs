using UnityEngine;
using System;

// A drunk health potion: restores half of the hero's max health over two seconds, a fifth at a time, then goes.
[Serializable]
public class HealthPotionEffect : MonoBehaviour
{
	public Hero hero;
	public int healthPerTick;
	public int ticksLeft;

	public virtual void Init()
	{
		ticksLeft = 5;
		healthPerTick = Mathf.CeilToInt(hero.maxHealth * 0.5f / ticksLeft);
		Invoke("Restore", 0.4f);
	}

	public virtual void Restore()
	{
		if (hero.isAlive)
		{
			Heart.Heal(hero, healthPerTick, "Your <color=" + HealthPotion.fontColor + ">Health Potion</color> took effect");
		}
		ticksLeft--;
		if (ticksLeft > 0)
		{
			Invoke("Restore", 0.4f);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
