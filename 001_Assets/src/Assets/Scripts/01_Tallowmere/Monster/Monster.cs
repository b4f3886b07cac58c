/*
 * InitMonster prepares a spawned monster. It sets its hero and alive flag, runs the Init of the
 * type script for six MonsterType values, possibly makes it elite, and picks its blood sprite.
 * DealDamage lowers health to no less than zero, flashes and bloodies the sprite, then either
 * flinches and exclaims or calls Slay. Slay completes once per monster. It credits the kill,
 * spawns gibs and blood, drops souls, coins, hearts or globes and any carried loot, unlocks an
 * elite chest and destroys the object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// The creature part of every monster: its health, the hits it takes and its death with the loot it drops.
// Each kind of monster has its own script beside it (FlailKnight, Ogre, ...) found through monsterType.
[Serializable]
public class Monster : Creature
{
	public MonsterType monsterType;
	public SpriteRenderer spriteRenderer;
	public List<Sprite> bloodSprites = new List<Sprite>();	// From unhurt to nearly dead.
	public GameObject gibs;
	public GameObject redArrowPosition;
	public float baseMoveSpeed;
	public bool isElite;
	public bool isForFinale;
	public TreasureChest eliteChest;
	public List<GameObject> loot = new List<GameObject>();
	public AudioSource exclaimSound;
	/// <summary>
	/// Starting at -2 lets the first Exclaim pass even at time 0, because 0 &gt;= -2 + 2.
	/// </summary>
	public float timeLastExclaimed = -2;
	public bool hasBeenSlain;

	public static void InitMonster(Monster monster, Hero hero, bool canBeElite)
	{
		monster.hero = hero;
		monster.isAlive = true;
		// MonsterType values without a case here get no type-specific Init from this method.
		switch (monster.monsterType)
		{
			case MonsterType.Conductor:
				((Conductor)monster.GetComponent(typeof(Conductor))).Init(hero);
				break;
			case MonsterType.FireMage:
				((FireMage)monster.GetComponent(typeof(FireMage))).Init(hero);
				break;
			case MonsterType.Ogre:
				((Ogre)monster.GetComponent(typeof(Ogre))).Init(hero);
				break;
			case MonsterType.Zaerie:
				((Zaerie)monster.GetComponent(typeof(Zaerie))).Init(hero);
				break;
			case MonsterType.Leaper:
				((Leaper)monster.GetComponent(typeof(Leaper))).Init(hero);
				break;
			case MonsterType.FlailKnight:
				((FlailKnight)monster.GetComponent(typeof(FlailKnight))).Init(hero);
				break;
		}

		// Finale monsters are all elites; elsewhere one in twenty.
		EliteMonster elite = (EliteMonster)monster.GetComponent(typeof(EliteMonster));
		// Without canBeElite or an EliteMonster component, a monster is never elite, finale or
		// not. Range(0, 20) gives 0 to 19.
		if (canBeElite && elite && (monster.isForFinale || UnityEngine.Random.Range(0, 20) == 0))
		{
			monster.isElite = true;
			elite.Init(hero);
		}
		monster.UpdateSpriteForBlood();
	}

	/// <summary>
	/// Random upward launch: x from -3 to 3, y from 5 to 8. Objects with no Rigidbody2D stay where
	/// they are.
	/// </summary>
	public static void MakeLootFly(GameObject lootObject)
	{
		if (lootObject.rigidbody2D)
		{
			lootObject.rigidbody2D.velocity = new Vector2(UnityEngine.Random.Range(-3f, 3f), UnityEngine.Random.Range(5f, 8f));
		}
	}

	// Loot (e.g. a small key) carried until the monster is slain.
	public virtual void AddLoot(GameObject item)
	{
		// Kept inactive until Slay moves it to the death spot and reactivates it.
		item.SetActive(false);
		loot.Add(item);
	}

	public virtual void Exclaim()
	{
		// The timestamp updates on every call, so close hits keep it quiet. With hits at 0, 1.5
		// and 3 s, only the first shows "!" (3 < 1.5 + 2).
		if (Time.time >= timeLastExclaimed + 2)
		{
			Vector3 position = floatingTextSpawnPoint ? floatingTextSpawnPoint.transform.position : transform.position;
			FloatingText.CreateFloatingText(position, "!", Color.white, FloatingText.WarningFontSize, hero);
			if (exclaimSound)
			{
				hero.ui.vm.PlaySoundEffect(exclaimSound);
			}
		}
		timeLastExclaimed = Time.time;
	}

	public virtual void DealDamage(int amount, DamageImpactType impactType, GameObject source, bool isCrit, Hero attacker)
	{
		if (!isAlive)
		{
			return;
		}
		// The latest attacker becomes the monster's hero, which MonsterAlwaysFacesHero then turns
		// towards.
		if (attacker)
		{
			hero = attacker;
		}
		health -= amount;
		if (health < 0)
		{
			health = 0;
		}

		hero.ui.EmitBloodSplashAtPosition(transform.position);
		SpriteHitFlasher flasher = (SpriteHitFlasher)GetComponent(typeof(SpriteHitFlasher));
		if (flasher)
		{
			flasher.FlashSprites();
		}
		UpdateSpriteForBlood();

		// The flinch component is added only when none exists yet, so rapid hits do not stack
		// flinches.
		if (health == 0)
		{
			Slay(impactType);
		}
		else
		{
			if (!GetComponent(typeof(MonsterIsFlinching)))
			{
				gameObject.AddComponent(typeof(MonsterIsFlinching));
			}
			Exclaim();
		}
	}

	public virtual void Slay(DamageImpactType impactType)
	{
		// A slain zaerie falls and explodes a moment later; its explosion slays it for good.
		Zaerie zaerie = (Zaerie)GetComponent(typeof(Zaerie));
		// hasBeenSlain is not set on this path, so the explosion's later Slay still passes the
		// check below.
		if (zaerie && !zaerie.isDead)
		{
			isAlive = false;
			health = 0;
			zaerie.BeginExplosionCountdown();
			return;
		}
		// A second call after the first full slay returns at once, so loot and stats are not
		// doubled.
		if (hasBeenSlain)
		{
			return;
		}
		hasBeenSlain = true;
		isAlive = false;
		health = 0;
		// Needed when the monster dies without ever having a hero set.
		if (!hero)
		{
			hero = Hero.GetHero();
		}
		MyUI ui = hero.ui;
		Vector3 position = transform.position;

		hero.stats.enemiesSlain++;
		ui.combatLog.AddEntryWithTextures(CombatLog.FormatStringWithColorTag(gameObject.name) + " has been slain.", ui.combatLog.skullTexture, null, null);

		if (gibs)
		{
			GameObject createdGibs = (GameObject)Instantiate(gibs, position, Quaternion.identity);
			GibContainer gibContainer = (GibContainer)createdGibs.GetComponent(typeof(GibContainer));
			if (gibContainer)
			{
				gibContainer.hero = hero;
			}
			hero.levelCreator.AddToCurrentLevel(createdGibs);
			createdGibs.SetActive(true);
		}
		ui.prefabMaster.CreateBloodSplat(position);
		ui.EmitBloodSplashAtPosition(position);

		// Loot, as the punishments allow.
		Punishments punishments = ui.punisher.finalPunishments;
		// Each hero's health-drop bonuses add to the base of 10. For example, two heroes with +5
		// and +0 give 15, a 15 in 100 chance.
		int healthDropChance = 10;
		foreach (Hero h in ui.gameInfo.heroes)
		{
			// Each hero gets 1 soul plus bonuses. With extraSouls 1 and gear_extraSouls 1, that
			// hero gets 3.
			int souls = 1 + h.passives.extraSouls + h.passives.gear_extraSouls;
			for (int i = 0; i < souls; i++)
			{
				ui.poolManager.PutSoulAtPosition(position, h);
			}
			healthDropChance += h.passives.extraHealthDropChance + h.passives.gear_extraHealthDropChance;
		}
		if (!punishments.NoCoinsFromSlainEnemies())
		{
			// Range(1, 4) on ints gives 1 to 3 coins, before the heroes' extra coins are added.
			int coins = UnityEngine.Random.Range(1, 4) + Coin.GetExtraCoinsFromAllHeroPassives(hero);
			for (int i = 0; i < coins; i++)
			{
				MakeLootFly(ui.poolManager.PutCoinAtPosition(position, 1).gameObject);
			}
		}
		if (UnityEngine.Random.Range(0, 100) < healthDropChance)
		{
			// Within a health drop, a globe has a 1 in 4 chance. If globes are forbidden, that
			// roll falls through to a heart unless hearts are forbidden too.
			if (UnityEngine.Random.Range(0, 4) == 0 && !punishments.NoHealthGlobesFromSlainEnemies())
			{
				MakeLootFly(ui.poolManager.PutHealthGlobeAtPosition(position).gameObject);
			}
			else if (!punishments.NoHeartsFromSlainEnemies())
			{
				MakeLootFly(ui.poolManager.PutHeartAtPosition(position).gameObject);
			}
		}
		foreach (GameObject item in loot)
		{
			if (item)
			{
				item.transform.position = position;
				item.SetActive(true);
				// Passes the hero to any Init the loot has. Loot without one is left as it is.
				item.SendMessage("Init", hero, SendMessageOptions.DontRequireReceiver);
				MakeLootFly(item);
			}
		}
		loot.Clear();

		ui.gameInfo.ExecuteHealthOnKillForAllHeroes();

		if (eliteChest)
		{
			// Unlocks the elite's chest and shows its glow.
			eliteChest.lockedByElite = false;
			eliteChest.unbossedGlow.gameObject.SetActive(true);
			ui.vm.PlaySoundEffect(eliteChest.unbossedSound);
		}

		Destroy(gameObject);
	}

	// Shows the sprite for how hurt the monster is.
	public virtual void UpdateSpriteForBlood()
	{
		// Skips when there are no sprites or renderer, or when maxHealth is not positive, which
		// would divide by zero.
		if (bloodSprites.Count == 0 || !spriteRenderer || maxHealth <= 0)
		{
			return;
		}
		int index = 0;
		if (health < maxHealth)
		{
			// With 5 sprites and maxHealth 100: at 60 health, 0.4 * 4 = 1.6 rounds up to index 2;
			// at 99 health it gives 1; at 0 health it gives 4. The lower clamp of 1 shows any
			// damage at all.
			index = Mathf.Clamp(Mathf.CeilToInt((1 - health * 1f / maxHealth) * (bloodSprites.Count - 1)), 1, bloodSprites.Count - 1);
		}
		spriteRenderer.sprite = bloodSprites[index];
	}
}
