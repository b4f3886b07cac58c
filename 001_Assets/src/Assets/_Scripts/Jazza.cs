/*
 * Runs the Jazza boss fight: the boss glides between waypoints and attacks on timers, and each
 * timer re-arms itself with Invoke. OnEnable arms the glowball, mass attack and swapper orb timers
 * and starts the waypoint loop. OnDisable cancels all of them, so enabling the component starts
 * the fight and disabling it stops it. Update eases the position from origPosition to
 * targetPosition along the curve held in ssh, and SetNewTargetPosition replaces that curve on each
 * leg. Hits arrive through JazzaBossBody parts, which call EnableBruiseEmissions while the boss
 * lives and Slay when health reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class Jazza : Boss {
	/// <summary>
	/// Hex color placed inside rich-text color tags whenever the combat log names one of Jazza's
	/// attacks.
	/// </summary>
	public static string fontColor = "#ffa0ec";
	
	public GameObject arrowPrefab;
	public GameObject glowballPrefab;	
	public JazzaBossBody head;
	public JazzaBossBody frontBall;
	public JazzaBossBody backBall;
	public AudioSource launchGlowballSound;
	public ParticleSystem launchParticles;
	public GameObject swapperOrbPrefab;
	public GameObject swapperOrbSpawnPoint;
	public AudioSource swapperOrbInitSound;
	public ParticleSystem swapperOrbExplosion;
	/// <summary>
	/// Start and end of the current glide. Update interpolates between them, and both keep z at 0.
	/// </summary>
	public Vector3 origPosition;
	public Vector3 targetPosition;
	public SmoothStepHelper ssh;
	public JazzaBody body;
	public AudioSource yelpSound;
	/// <summary>
	/// Bruise emitters, lit in list order as health drops; see EnableBruiseEmissions.
	/// </summary>
	public List<ParticleSystem> bruiseParticles = new List<ParticleSystem>();
	public AudioSource bruiseEnabledSound;
	public ParticleSystem bodyHitParticles;
	public JazzaShaker shaker;
	public AudioSource fanfare;
	public GameObject heroKatanaPosition;
	/// <summary>
	/// Candidate destinations for SetNewTargetPosition, which picks one at random and so needs at
	/// least one entry.
	/// </summary>
	public List<GameObject> waypoints = new List<GameObject>();
	public PrefabMaster prefabMaster;
	/// <summary>
	/// Multiplier on every attack delay: 1 normally, 0.5 when enemies attack twice as fast.
	/// </summary>
	public float attackSpeed;
    
    public override void CreateWaypointAtPosition(Vector3 v3) {
    	// prefabMaster is filled from the hero's UI on first use. Each waypoint is stored here and
    	// also added to the current level.
    	if (!prefabMaster)
    		prefabMaster = hero.ui.prefabMaster;
    	GameObject waypoint = (GameObject)Instantiate(prefabMaster.jazzaWaypoint, v3, Quaternion.identity);
    	waypoints.Add(waypoint);
    	hero.levelCreator.AddToCurrentLevel(waypoint);
    }
    
    public override void EnableBruiseEmissions() {
		float percentageDamaged = 1-((health*1f)/(maxHealth*1f));
		float percentagePerBruise = 1.0f/(bruiseParticles.Count * 1f);
		float bruiseIncrement = 0.0f;
		// Lights one more bruise for each equal share of lost health, and the first share counts
		// from zero. Example with 4 bruises and health 60 of 100: damaged is 0.4 and the step is
		// 0.25, so the loop runs at 0 and 0.25 and stops at 0.5, lighting bruises 0 and 1. At
		// health 0 the loop reaches 1.0 with i = 4, and the i < Count check keeps it inside the
		// list. Lit bruises are skipped, so the sound plays only for new ones.
		if (health < maxHealth)
			for(int i=0; bruiseIncrement <= percentageDamaged; bruiseIncrement += percentagePerBruise, i++)
				if (i < bruiseParticles.Count && !bruiseParticles[i].enableEmission) {
					bruiseParticles[i].enableEmission = true;
					bruiseEnabledSound.pitch = Random.Range(0.9f, 1.1f);
					hero.ui.vm.PlaySoundEffect(bruiseEnabledSound);
				}
    }
    
    public override void Slay() {
    	OpenTreasureChests();
		isAlive = false;
		hero.eventsCompleted++;
    	hero.stats.enemiesSlain++;
		Destroy (healthBar.gameObject);
		(GetComponent(typeof(Jazza)) as Jazza).enabled = false;
		// Disabling the component just above also stops Update's gliding. Clearing the timers here
		// means no attack fires after death.
		CancelInvoke();
		(GetComponent(typeof(ObjectAlwaysFacesHero)) as ObjectAlwaysFacesHero).enabled=false;
		foreach(ParticleSystem ps in bruiseParticles)
			ps.enableEmission = false;
		launchParticles.gameObject.SetActive(false);
		
		// One emitter serves all three body parts: it is moved to each part before its burst.
		bodyHitParticles.transform.position=head.transform.position;
    	bodyHitParticles.Emit(100);
    	bodyHitParticles.transform.position=frontBall.transform.position;
    	bodyHitParticles.Emit(100);
    	bodyHitParticles.transform.position=backBall.transform.position;
    	bodyHitParticles.Emit(100);
    	
    	head.Detach();
    	frontBall.Detach();
    	backBall.Detach();
    	
    	// Every hero gets 6 souls plus both extra-soul bonuses of the hero field's hero, for
    	// example 6 + 1 + 2 = 9 each. The first soul lands on the boss and the rest scatter up to
    	// 1 unit in x and y.
    	foreach(Hero h in hero.ui.gameInfo.heroes)
    		for(int i=0;i<6+hero.passives.extraSouls+hero.passives.gear_extraSouls;i++)
    			if (i==0) {
    				hero.ui.poolManager.PutSoulAtPosition(transform.position, h);
    			} else {
    				hero.ui.poolManager.PutSoulAtPosition(transform.position+new Vector3(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f), 0), h);
    			}
    	
    	if (!hero.ui.punisher.finalPunishments.NoCoinsFromSlainEnemies()) {
			// Integer Random.Range excludes its upper bound, so the base is 12 to 22 coins before
			// passives. Every 10 above the threshold becomes one gold coin worth 10: 25 becomes 2
			// gold and 5 singles (25, then 15, then 5), while 14 stays as 14 singles. The total
			// value is unchanged, and whenever gold forms at least 5 singles remain.
			int coins = Random.Range(12, 23) + Coin.GetExtraCoinsFromAllHeroPassives(hero);
			int gold = 0;
			while (coins >= 15) {
				gold++;
				coins -= 10;
			}
			for (int i = 0; i < coins; i++) {
				GameObject coin = hero.ui.poolManager.PutCoinAtPosition(head.transform.position, 1).gameObject;
				Monster.MakeLootFly(coin);
			}
			for (int i = 0; i < gold; i++) {
				GameObject coin = hero.ui.poolManager.PutCoinAtPosition(head.transform.position, 10).gameObject;
				Monster.MakeLootFly(coin);
			}
		}
		if (!hero.ui.punisher.finalPunishments.NoHeartsFromSlainEnemies()) for (int i = 0; i < 3; i++) {
			Heart heart = (Heart)hero.ui.poolManager.PutHeartAtPosition(head.transform.position);
			Monster.MakeLootFly (heart.gameObject);
		}
		hero.ui.gameInfo.ExecuteHealthOnKillForAllHeroes();

		// A small key always drops, initialized for the hero field's hero.
		GameObject key = (GameObject)Instantiate(prefabMaster.smallKey, head.transform.position, Quaternion.identity);
		((SmallKey)key.GetComponent(typeof(SmallKey))).Init(hero);
		Monster.MakeLootFly(key);
		
		//LEVEL COMPLETE
		hero.levelCreator.currentLevelContainer.audio.Stop();
		hero.ui.vm.PlayMusic(fanfare);
        // The achievement is sent only when a Steam manager or mobile button area exists, the
        // cheat console line is hidden and no kittens were sacrificed.
        if (((hero.ui.steamManager != null) || (hero.mobileButtonArea != null)) && (!hero.ui.devConsole.cheatLines.gameObject.activeSelf && (hero.kittensSacrificed == 0)))
		    hero.ui.achievementHelper.SendMessage("JazzaSlain");
    }
    
    public override void Init(Hero newHero) {
    	hero = newHero;
		// Flattens z to 0 and sets both glide ends to the current position, so the boss holds
		// still until SetNewTargetPosition starts a leg.
		transform.position = new Vector3(transform.position.x, transform.position.y, 0);
		origPosition = transform.position;
		targetPosition = transform.position;
		// attackSpeed is set before the component is enabled. If enabling turns the component on,
		// OnEnable runs and scales the first attack delays by this value.
		attackSpeed = hero.ui.punisher.finalPunishments.EnemiesAttackTwiceAsFast() ? 0.5f : 1f;
		(GetComponent(typeof(Jazza)) as Jazza).enabled=true;
    }
    
    public override void Update () {
    	transform.position = Vector3.Lerp(origPosition, targetPosition, Mathf.SmoothStep(0,1, ssh.GetPercentage()));
    }
    
    public override void OnBecameVisible()
    {
    	// Re-running Init on becoming visible resets both glide ends to the current position and
    	// refreshes attackSpeed.
    	Init (hero);
    }
    
    public override void SetNewTargetPosition() {
    	// With no hero yet, this falls back to Hero.GetHero. Otherwise, in co-op it may switch to
    	// a random hero, keeps the old target when the pick is dead, and points the facing script
    	// at the new one.
    	if (!hero)
    		hero = Hero.GetHero();
    	else if (hero.ui.gameInfo.heroes.Count > 1) {
    		//switch targets?
    		Hero newHero = hero.ui.gameInfo.heroes[Random.Range(0, hero.ui.gameInfo.heroes.Count)];
    		if (newHero.isAlive) {
    			hero=newHero;
    			(GetComponent(typeof(ObjectAlwaysFacesHero)) as ObjectAlwaysFacesHero).hero=hero;
    		}
    	}
    	
    	// Any waypoint can be picked, including the one the boss is already at.
    	GameObject waypoint = waypoints[Random.Range(0, waypoints.Count)];
    	
    	targetPosition = waypoint.transform.position;
    	origPosition = transform.position;
    	origPosition.z = 0;
    	targetPosition.z = 0;
    	
    	// The explosion at the destination shows where the boss is about to move.
    	swapperOrbExplosion.transform.position = targetPosition;
    	swapperOrbExplosion.Emit(100);
    	
    	// Each leg takes 2 to 3 seconds, and the boss then rests 1.5 to 2.5 seconds before this
    	// method runs again. It keeps rescheduling itself until the timers are cancelled.
    	ssh = SmoothStepHelper.CreateWithDuration(Random.Range(2.0f, 3.0f));
    	Invoke("SetNewTargetPosition", ssh.duration + Random.Range(1.5f, 2.5f));
    }
    
    public override void EmitSwapperOrbExplosion() {
    	swapperOrbExplosion.transform.position = hero.transform.position;
    	swapperOrbExplosion.Emit(60);
    }
    
    public override void OnEnable() {
    	// First delays are random and scaled by attackSpeed, and each attack re-arms its own timer
    	// afterward. Waypoint movement starts only when the component is enabled and at least one
    	// waypoint exists.
    	Invoke("LaunchGlowball", Random.Range(2.0f, 3.0f) * attackSpeed);
    	Invoke ("PerformMassAttack", Random.Range(7.0f, 10.0f) * attackSpeed);
    	Invoke ("CastSwapperOrb", Random.Range(2.0f, 7.0f) * attackSpeed);
    	if ((GetComponent(typeof(Jazza)) as Jazza).enabled && waypoints.Count > 0)
    		SetNewTargetPosition();
    }
    
    public override void PlayLaunchAudio() {
    	launchGlowballSound.pitch = Random.Range(0.9f, 1.1f);
		hero.ui.vm.PlaySoundEffect(launchGlowballSound);
    }
    
    public override void CastSwapperOrb() {
    	// Casts only while the head sprite is on screen and the hero isn't stealthed. The timer is
    	// re-armed either way, every 6 to 10 seconds scaled by attackSpeed.
    	if ((head.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).isVisible && !hero.isStealthed) {
    		hero.ui.vm.PlaySoundEffect(swapperOrbInitSound);
    		JazzaSwapperOrb orb = (JazzaSwapperOrb)((GameObject)Instantiate(swapperOrbPrefab, swapperOrbSpawnPoint.transform.position, Quaternion.identity)).GetComponent(typeof(JazzaSwapperOrb));
    		orb.Init(hero);
    		// Parented to the body so the orb rides along with the boss until its delayed
    		// BeginMoving call.
    		orb.transform.parent = body.transform;
    		orb.jazza=GetComponent(typeof(Jazza)) as Jazza;
    		orb.Invoke("BeginMoving", Random.Range(1.5f, 2.0f) * attackSpeed);
    	}
    	Invoke ("CastSwapperOrb", Random.Range(6.0f, 10.0f) * attackSpeed);
    }
    
    public override void LaunchGlowball() {
		// Unlike the other two attacks, this one fires without checking whether the head is
		// visible.
		JazzaGlowball glowball = (JazzaGlowball)((GameObject)Instantiate(glowballPrefab, head.transform.position, Quaternion.identity)).GetComponent(typeof(JazzaGlowball));
		glowball.jazza=GetComponent(typeof(Jazza)) as Jazza;
		glowball.Init(hero);
		glowball.jazza=GetComponent(typeof(Jazza)) as Jazza;
		
		Vector3 desiredVelocity = BaseballGrenade.GetDesiredVelocity(glowball.transform.position, hero.transform.position, Random.Range(1.0f, 1.5f));
		// Half the launches keep gravity at 1, and the rest draw a scale between 0.5 and 1.5, so
		// the arcs vary.
		if (Random.Range(0, 2) == 0)
			glowball.rigidbody2D.gravityScale = 1;
		else
			glowball.rigidbody2D.gravityScale = Random.Range(0.5f, 1.5f);
		glowball.rigidbody2D.velocity = desiredVelocity;
		hero.levelCreator.AddToCurrentLevel(glowball.gameObject);
		
		PlayLaunchAudio();
		
		Invoke("LaunchGlowball", Random.Range(2.0f, 3.0f) * attackSpeed);
    }
    
    public override void OnDisable() {
    	CancelInvoke();
    }

    
    public override void PerformMassAttack() {
		// Fires only while the head is visible. It launches five glowballs at random points within
		// 1.5 units of the hero, each with gravity 1 or a scale from 0 to 1.
		if ((head.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).isVisible) {
			for (int i = 0; i < 5; i++) {
				JazzaGlowball glowball = (JazzaGlowball)((GameObject)Instantiate(glowballPrefab, head.transform.position, Quaternion.identity)).GetComponent(typeof(JazzaGlowball));
				glowball.jazza=GetComponent(typeof(Jazza)) as Jazza;
				glowball.Init(hero);
				
				if (Random.Range(0, 2) == 0)
					glowball.rigidbody2D.gravityScale = 1;
				else
					glowball.rigidbody2D.gravityScale = Random.Range(0.0f, 1.0f);
				
				float randOffsetX = Random.Range(-1.5f, 1.5f);
				float randOffsetY = Random.Range(-1.5f, 1.5f);
				
				Vector3 desiredVelocity = BaseballGrenade.GetDesiredVelocity(glowball.transform.position, hero.transform.position + new Vector3(randOffsetX, randOffsetY, 0), Random.Range(1.0f, 2.0f));
				
				glowball.rigidbody2D.velocity = desiredVelocity;
				hero.levelCreator.AddToCurrentLevel(glowball.gameObject);
			}
			// The launch sound plays five times, 0.1 seconds apart, once per glowball.
			PlayLaunchAudio();
			Invoke("PlayLaunchAudio", 0.1f);
			Invoke("PlayLaunchAudio", 0.2f);
			Invoke("PlayLaunchAudio", 0.3f);
			Invoke("PlayLaunchAudio", 0.4f);
		}
		
		// Re-armed every 7 to 10 seconds scaled by attackSpeed, whether or not the volley fired.
		Invoke ("PerformMassAttack", Random.Range(7.0f, 10.0f) * attackSpeed);
    }
}
