/*
 * Base component for creatures, holding health, damage, hazard hit times, fire state and icicle
 * decorations. Its own logic is a fire-damage cooldown plus icicle show and shatter effects. The
 * other virtual members are empty or return defaults (false, 0, default) until a subclass
 * overrides them.
 */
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

	/// <summary>
	/// Time.time of the last fire hit; CanTakeFireDamage requires at least 0.6 s to have passed
	/// since it.
	/// </summary>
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

	/// <summary>
	/// For a hit at 10.0 s, this returns false at 10.5 s and true from 10.6 s; it is always false
	/// when the creature is dead.
	/// </summary>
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
			// Null entries in the list are skipped.
			if (spriteRenderer)
			{
				spriteRenderer.gameObject.SetActive(true);
			}
		}
		this.iciclesAreActive = true;
	}

	/// <summary>
	/// Moves the shared ui.icicleShattering system to each icicle and emits 5 particles there; the
	/// icicles stay active and the flag stays set.
	/// </summary>
	public virtual void ShatterIcicles()
	{
		if (this.iciclesAreActive)
		{
			// The hero is looked up on first need, since it may not be assigned.
			if (!this.hero)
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

	public virtual void Awake() {}
	public virtual void Start() {}
	public virtual void Update() {}
	public virtual void GiveCoins(int amount) {}
	public virtual void SpendCoins(int amount) {}
	public virtual void PlaySoulsAreMaxedOutAudio() {}
	public virtual void RestoreAudioListenerVolume() {}
	public virtual void DoJumpEffects(bool playSound) {}
	public virtual void LoadNewLevel() {}
	public virtual void SwitchLevel() {}
	public virtual void ShakeScreen() {}
	public virtual void ResetLastHitByDamageSources() {}
	public virtual void Spin() {}
	public virtual void UpdateCollectablesText() {}
	public virtual void ShowBigBlackOverlay() {}
	/// <summary>
	/// A plain Creature therefore reports that it cannot take damage or do stuff, and DealDamage
	/// returns 0.
	/// </summary>
	public virtual bool TattieBogle() => false;
	public virtual bool CanTakeDamage() => false;
	public virtual bool IsInViewFromPosition(Vector3 fromPoint) => false;
	public virtual bool CanUseKeyboard() => false;
	public virtual bool CanBlockExplosion(Vector3 explosionPosition) => false;
	public virtual bool HealthIsLow() => false;
	public virtual bool CanDoStuff() => false;
	public virtual int GetCurrentBaseDamageWithWeapon() => 0;
	public virtual int GetAdjustedDamage(int d) => 0;
	public virtual int DealDamage(int amount, ElementType elementType) => 0;
	public virtual LocalCoopSetupInputType GetPlayerInputType() => default;
	public virtual void Slay() {}
	public virtual void DropHalfwayHealthGlobeIfNeeded() {}
	public virtual void OpenTreasureChests() {}
}
