/*
 * Runs the Bigguns boss fight. Init sets damage and health from the level's Bigguns stats. A chain
 * of Invoke calls then alternates between a leap at a chosen hero and back, and a turn-away spike
 * volley; attack or block input from any hero also starts an attack at once. UpdateSpritesForBlood
 * swaps bloodied sprites by health tier. Slay turns the body into inert scenery and drops souls,
 * coins, hearts and two keys.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityScript.Lang;
using Object = UnityEngine.Object;

[Serializable]
public class RhinoCatBoss : Boss
{
	public Vector3 startingPosition;
	public RhinoCat rhinoCat;
	public List<SpriteRenderer> spikes;
	public GameObject spikeProjectilePrefab;
	public AudioSource shootSpikesSound;
	public List<GameObject> feetFloorCheckers;
	public AudioSource feetLandingSound;
	public ParticleSystem jumpParticles;
	public ParticleSystem landingParticles;
	[NonSerialized]
	public static string fontColor = "#e49600";
	public bool isDoingShootingSequence;
	public ParticleSystem bloodSplash;
	public List<Sprite> bodySprites;
	public SpriteRenderer body;
	public List<Sprite> headSprites;
	public SpriteRenderer head;
	public AudioSource squealSound;
	public RhinoCatTail tail;
	public AudioSource deathSound;
	public ParticleSystem bodyBloodSplash1;
	public ParticleSystem bodyBloodSplash2;
	public ParticleSystem bodyBloodSplash3;
	public ParticleSystem headBloodSplash1;
	public ParticleSystem headBloodSplash2;
	public ParticleSystem headBloodSplash3;
	public QuestGiver ladyT;
	/// <summary>
	/// 0 at full health, up to 3 below a third; only rises advance ladyT's dialogue.
	/// </summary>
	public int healthTier;
	/// <summary>
	/// Multiplier on attack delays: 1 normally, or 0.5 when enemies attack twice as fast, which
	/// halves each scaled wait.
	/// </summary>
	public float attackSpeed;
	/// <summary>
	/// Set by Init, so OnEnable only schedules attacks once the boss has been set up.
	/// </summary>
	public bool hasBeenInitialised;


	
	public RhinoCatBoss ()
	{
		spikes = new List<SpriteRenderer> ();
		feetFloorCheckers = new List<GameObject> ();
		bodySprites = new List<Sprite> ();
		headSprites = new List<Sprite> ();
	}

	
	public virtual void Start ()
	{
		hero = Hero.GetHero ();
		attackSpeed = !hero.ui.punisher.finalPunishments.EnemiesAttackTwiceAsFast () ? 1 : 0.5f;
		Init ();
	}


	
	public virtual void Init ()
	{
		hasBeenInitialised = true;
		startingPosition = transform.position;
		LevelCreator levelCreator = hero.levelCreator;
		baseDamage = levelCreator.biggunsStats.damage;
		// Health scales with party size; for example, stats health 100 with 2 heroes gives 200.
		maxHealth = levelCreator.biggunsStats.health * hero.ui.gameInfo.heroes.Count;
		health = maxHealth;
		gameObject.tag = "Boss";
		((RhinoCatBoss)GetComponent (typeof(RhinoCatBoss))).enabled = true;
		healthTier = 0;
		if ((bool)ladyT) {
			ladyT.conversation.Advance ();
		}
		// Starts the attack chain; each step schedules the next one by Invoke.
		Invoke ("PerformRandomAttack", UnityEngine.Random.Range (1f, 2f) * attackSpeed);
	}

	
	public virtual void OnDisable ()
	{
		// Drops every pending Invoke and the shooting flag, so re-enabling starts a fresh chain
		// from OnEnable rather than resuming a half-done sequence.
		CancelInvoke ();
		isDoingShootingSequence = false;
	}

	
	public virtual void OnEnable ()
	{
		if (hasBeenInitialised) {
			Invoke ("PerformRandomAttack", UnityEngine.Random.Range (1.75f, 2f) * attackSpeed);
		}
	}


	
	public virtual void UpdateSpritesForBlood ()
	{
		// Tiers by remaining fraction: full health is 0, at least 0.666 is 1, at least 0.333 is 2,
		// and anything lower is 3; for example, 50 of 100 gives 0.5 and tier 2.
		float percentage = health / ((float)(maxHealth * 1f));
		int currentSprite = default(int);
		if (health == maxHealth) {
			currentSprite = 0;
			SetHealthTier (0);
		} else {
			if (!(percentage < 0.666f)) {
				currentSprite = 1;
				if (health > 0) {
					bodyBloodSplash1.enableEmission = true;
					headBloodSplash1.enableEmission = true;
				}
				SetHealthTier (1);
			} else {
				if (!(percentage < 0.333f)) {
					currentSprite = 2;
					if (health > 0) {
						bodyBloodSplash2.enableEmission = true;
						headBloodSplash2.enableEmission = true;
					}
					SetHealthTier (2);
				} else {
					currentSprite = 3;
					if (health > 0) {
						bodyBloodSplash3.enableEmission = true;
						headBloodSplash3.enableEmission = true;
					}
					SetHealthTier (3);
				}
			}
		}
		// bodySprites and headSprites need at least four entries, one for each tier.
		body.sprite = bodySprites [currentSprite];
		head.sprite = headSprites [currentSprite];
	}

	
	public virtual void SetHealthTier (int newTier)
	{
		// Only upward moves advance the dialogue, so healing back never replays it, and jumping
		// several tiers in one call advances it only once.
		if (newTier > healthTier && (bool)ladyT) {
			ladyT.conversation.Advance ();
		}
		healthTier = newTier;
	}

	
	public override void Slay ()
	{
		hero.ui.combatLog.AddEntry ("Mr Bigguns has been slain!");
		hero.stats.enemiesSlain = hero.stats.enemiesSlain + 1;
		isAlive = false;
		OpenTreasureChests ();
		hero.ui.homeTownManager.biggunsIsDead = true;
		gameObject.layer = 22;
		Transform t;
		// Iterating a Transform yields only its direct children, so deeper objects keep their
		// layer unless set separately, as the tail is below.
		foreach (Transform t_loopVariable in transform) {
			t = t_loopVariable;
			t.gameObject.layer = 22;
		}

		tail.gameObject.layer = 22;
		for (int i = 0; i < GetComponentsInChildren (typeof(SpriteRenderer)).Length; i++) {
			((SpriteRenderer)GetComponentsInChildren (typeof(SpriteRenderer)) [i].gameObject.GetComponent (typeof(SpriteRenderer))).sortingLayerID = 11;
		}

		((RhinoCatBoss)GetComponent (typeof(RhinoCatBoss))).enabled = false;
		CancelInvoke ();
		((ObjectAlwaysFacesHero)GetComponent (typeof(ObjectAlwaysFacesHero))).enabled = false;
		hero.ui.vm.PlaySoundEffect (deathSound);
		bodyBloodSplash1.enableEmission = false;
		bodyBloodSplash2.enableEmission = false;
		bodyBloodSplash3.enableEmission = false;
		headBloodSplash1.enableEmission = false;
		headBloodSplash2.enableEmission = false;
		headBloodSplash3.enableEmission = false;
		Hero h;
		IEnumerator list = UnityRuntimeServices.GetEnumerator (hero.ui.gameInfo.heroes);
		while (list.MoveNext ()) {
			h = (Hero)list.Current;
			// Each party member gets 6 souls plus the extra-soul passives of the hero field; for
			// example, 1 extra gives 7 each. The first soul lands on the boss and the rest within
			// one unit of it.
			for (int i2 = 0; i2 < 6 + hero.passives.extraSouls + hero.passives.gear_extraSouls; i2++) {
				if (i2 == 0) {
					hero.ui.poolManager.PutSoulAtPosition (transform.position, h);
				} else {
					hero.ui.poolManager.PutSoulAtPosition (transform.position + new Vector3 (UnityEngine.Random.Range (-1f, 1f), UnityEngine.Random.Range (-1f, 1f)), h);
				}
			}
		}

		if (!hero.ui.punisher.finalPunishments.NoCoinsFromSlainEnemies ()) {
			// Random.Range(12, 23) gives 12 to 22 coins before passive bonuses.
			int coinsToGive = UnityEngine.Random.Range (12, 23) + Coin.GetExtraCoinsFromAllHeroPassives (hero);
			int gps = default(int);
			// While at least 15 remain, 10 coins are swapped for one 10-value coin; for example,
			// 27 becomes two 10-value coins and 7 single coins.
			for (; coinsToGive >= 15; coinsToGive += -10) {
				gps++;
			}

			for (int j = 0; j < coinsToGive; j++) {
				GameObject tempCoin2 = hero.ui.poolManager.PutCoinAtPosition (transform.position, 1).gameObject;
				Monster.MakeLootFly (tempCoin2);
			}

			for (int i21 = 0; i21 < gps; i21++) {
				GameObject temp = hero.ui.poolManager.PutCoinAtPosition (transform.position, 10).gameObject;
				Monster.MakeLootFly (temp);
			}
		}

		if (!hero.ui.punisher.finalPunishments.NoHeartsFromSlainEnemies ()) {
			for (int i3 = 0; i3 < 3; i3++) {
				Heart heart = hero.ui.poolManager.PutHeartAtPosition (transform.position);
				Monster.MakeLootFly (heart.gameObject);
			}
		}

		hero.ui.gameInfo.ExecuteHealthOnKillForAllHeroes ();
		GameObject tempKey = (GameObject)Instantiate (hero.ui.prefabMaster.smallKey, transform.position, Quaternion.identity);
		((SmallKey)tempKey.GetComponent (typeof(SmallKey))).Init (hero);
		Monster.MakeLootFly (tempKey);
		tempKey = (GameObject)Instantiate (hero.ui.prefabMaster.smallKey, transform.position, Quaternion.identity);
		((SmallKey)tempKey.GetComponent (typeof(SmallKey))).Init (hero);
		Monster.MakeLootFly (tempKey);
		((PolygonCollider2D)tail.GetComponent (typeof(PolygonCollider2D))).enabled = false;
		Vector3 tempScale = transform.localScale;
		tempScale.y = transform.localScale.y * -1;
		transform.localScale = tempScale;
		((RhinoCatHead)head.GetComponent (typeof(RhinoCatHead))).enabled = false;
		tail.enabled = false;
		Object.Destroy (healthBar);
		if ((bool)ladyT) {
			// Sets nextSentence to the last index before calling Advance, however far the tier
			// steps had moved it.
			ladyT.conversation.nextSentence = ladyT.conversation.sentences.Count - 1;
			ladyT.conversation.Advance ();
			ladyT.cageUnlockTrigger.SetActive (true);
		}
	}

	
	public virtual void Update ()
	{
		// Only the first hero who can act and releases attack or presses block is counted; the
		// loop stops there.
		bool tempHeroIsAttacking = default(bool);
		bool heroIsDefending = default(bool);
		Hero theHero;
		IEnumerator list = UnityRuntimeServices.GetEnumerator (hero.ui.gameInfo.heroes);
		while (list.MoveNext ()) {
			theHero = (Hero)list.Current;
			if (theHero.CanDoStuff ()) {
				tempHeroIsAttacking = HeroInput.GetActionUp (MimAction.Attack, theHero);
				heroIsDefending = HeroInput.GetActionDown (MimAction.ShieldBlock, theHero);
				if (tempHeroIsAttacking || heroIsDefending) {
					break;
				}
			}
		}


		if (tempHeroIsAttacking || heroIsDefending) {
			// Input cuts into the timed chain because PerformRandomAttack cancels pending Invokes;
			// during a spike volley the call does nothing.
			PerformRandomAttack ();
		}
	}

	
	public virtual void PerformRandomAttack ()
	{
		if (!isDoingShootingSequence) {
			CancelInvoke ();
			// With several heroes, a random one becomes the target and the facing component
			// follows it; a lone hero stays the target.
			if (hero.ui.gameInfo.heroes.Count > 1) {
				hero = hero.ui.gameInfo.heroes [UnityEngine.Random.Range (0, hero.ui.gameInfo.heroes.Count)];
				((ObjectAlwaysFacesHero)GetComponent (typeof(ObjectAlwaysFacesHero))).hero = hero;
			}
			// A stealthed target always gets the spike volley; otherwise each attack is a 50/50
			// choice.
			int randomInt = !hero.isStealthed ? UnityEngine.Random.Range (0, 2) : 1;
			switch (randomInt) {
			case 0:
				LeapTowardsHero ();
				break;
			case 1:
				isDoingShootingSequence = true;
				TurnAwayFromHero ();
				// Spikes fire two flip durations after turning away, and facing resumes after
				// three; AlwaysFaceHero then clears the shooting flag and schedules the next
				// attack.
				Invoke ("ShootSpikes", ObjectIsFlipping.monsterDuration * 2);
				Invoke ("AlwaysFaceHero", ObjectIsFlipping.monsterDuration * 3);
				break;
			}
		}
	}

	
	public virtual void LeapTowardsHero ()
	{
		float timer = default(float);
		// The jump is skipped while flipping, shooting or when the target is stealthed, but the
		// return leap is still scheduled with timer left at 0.
		if (!((ObjectIsFlipping)GetComponent (typeof(ObjectIsFlipping))).enabled && !isDoingShootingSequence && !hero.isStealthed) {
			timer = UnityEngine.Random.Range (1f, 2f) * attackSpeed;
			rigidbody2D.velocity = BaseballGrenade.GetDesiredVelocity (transform.position, hero.transform.position, timer);
			DoJumpEffects ();
		}
		// The return delay is twice the flight time plus 0.3 to 0.5 seconds, scaled again by
		// attackSpeed; for example, timer 1.5 at speed 1 waits 3.3 to 3.5 seconds.
		Invoke ("LeapTowardsStartingPosition", (timer * 2 + UnityEngine.Random.Range (0.3f, 0.5f)) * attackSpeed);
	}

	
	public virtual void LeapTowardsStartingPosition ()
	{
		if (!((ObjectIsFlipping)GetComponent (typeof(ObjectIsFlipping))).enabled && !isDoingShootingSequence) {
			rigidbody2D.velocity = BaseballGrenade.GetDesiredVelocity (transform.position, startingPosition, UnityEngine.Random.Range (1f, 2f));
			DoJumpEffects ();
		}
		// The next attack is scheduled even when the leap back was skipped, which keeps the chain
		// going.
		Invoke ("PerformRandomAttack", UnityEngine.Random.Range (0.75f, 1f) * attackSpeed);
	}

	
	public virtual void ShootSpikes ()
	{
		SpriteRenderer spriteRenderer;
		IEnumerator list = UnityRuntimeServices.GetEnumerator (spikes);
		while (list.MoveNext ()) {
			spriteRenderer = (SpriteRenderer)list.Current;
			// Spawns one projectile for each entry in spikes, at that spike's position and
			// rotation, adds it to the current level and gives it baseDamage.
			RhinoCatSpikeProjectile spike = (RhinoCatSpikeProjectile)((GameObject)Instantiate (spikeProjectilePrefab, spriteRenderer.transform.position, spriteRenderer.transform.rotation)).GetComponent (typeof(RhinoCatSpikeProjectile));
			hero.levelCreator.AddToCurrentLevel (spike.gameObject);
			spike.Init (baseDamage, hero);
		}

		shootSpikesSound.pitch = UnityEngine.Random.Range (0.9f, 1.1f);
		hero.ui.vm.PlaySoundEffect (shootSpikesSound);
	}

	
	public virtual void OnCollisionEnter2D (Collision2D coll)
	{
		// Landing effects are skipped while flipping, and they play at most once per collision, on
		// the first foot checker that overlaps any collider.
		if (!((ObjectIsFlipping)GetComponent (typeof(ObjectIsFlipping))).enabled) {
			IEnumerator list = UnityRuntimeServices.GetEnumerator (feetFloorCheckers);
			while (list.MoveNext ()) {
				GameObject feetChecker = (GameObject)list.Current;
				if ((bool)Physics2D.OverlapPoint (feetChecker.transform.position)) {
					feetLandingSound.pitch = UnityEngine.Random.Range (0.9f, 1.1f);
					if (!(bool)hero) {
						hero = Hero.GetHero ();
					}
					hero.ui.vm.PlaySoundEffect (feetLandingSound);
					hero.ShakeScreen ();
					landingParticles.Emit (45);
					break;
				}
			}

		}

	}

	
	public virtual void DoJumpEffects ()
	{
		rhinoCat.jumpSound.pitch = UnityEngine.Random.Range (0.9f, 1.1f);
		hero.ui.vm.PlaySoundEffect (rhinoCat.jumpSound);
		jumpParticles.transform.parent = null;
		jumpParticles.transform.rotation = Quaternion.identity;
		jumpParticles.transform.localScale = new Vector3 (1, 1, 1);
		jumpParticles.Emit (35);
		jumpParticles.transform.parent = transform;
	}

	
	public virtual void TurnAwayFromHero ()
	{
		((ObjectAlwaysFacesHero)GetComponent (typeof(ObjectAlwaysFacesHero))).enabled = false;
		((ObjectIsFlipping)GetComponent (typeof(ObjectIsFlipping))).FlipTowardsX (hero.transform.position.x < transform.position.x ? transform.position.x + 10 : transform.position.x - 10);
	}

	
	public virtual void AlwaysFaceHero ()
	{
		((ObjectAlwaysFacesHero)GetComponent (typeof(ObjectAlwaysFacesHero))).enabled = true;
		isDoingShootingSequence = false;
		Invoke ("PerformRandomAttack", UnityEngine.Random.Range (0.75f, 1f) * attackSpeed);
	}
	
	
}
