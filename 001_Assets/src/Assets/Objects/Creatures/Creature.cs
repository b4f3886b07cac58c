using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Creature : MonoBehaviour
{
	public Hero hero;

	public bool isAlive;

	public GameObject floatingTextSpawnPoint;

	public int health;

	public int maxHealth;

	public int baseDamage;

	public float timeLastHitBySpikes;

	public float timeLastHitByFire;

	public float timeLastHitByPinwheel;

	public float timeLastHitByHydraWater;

	public CreatureOnFire onFire;

	public bool isFlinching;

	public LevelUpVial drinkingVial;

	public CreatureHealthBar healthBar;

	public List<SpriteRenderer> icicles;

	public bool iciclesAreActive;

	public Creature()
	{
		this.icicles = new List<SpriteRenderer>();
	}

	public virtual bool CanTakeFireDamage()
	{
		bool flag = this.isAlive;
		if (flag)
		{
			flag = (Time.time - this.timeLastHitByFire >= 0.6f);
		}
		return flag;
	}

	public virtual void ActivateIcicles()
	{
		foreach (SpriteRenderer spriteRenderer in this.icicles)
		{
			bool flag = spriteRenderer;
			if (flag)
			{
				spriteRenderer.gameObject.SetActive(true);
			}
		}
		this.iciclesAreActive = true;
	}

	public virtual void ShatterIcicles()
	{
		bool flag = this.iciclesAreActive;
		if (flag)
		{
			bool flag2 = !this.hero;
			if (flag2)
			{
				this.hero = Hero.GetHero();
			}
			MyUI ui = this.hero.ui;
			foreach (SpriteRenderer spriteRenderer in this.icicles)
			{
				ui.icicleShattering.transform.position = spriteRenderer.transform.position;
				ui.icicleShattering.Emit(5);
			}
		}
	}
}
