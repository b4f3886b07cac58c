/*
 * Drives an ogre enemy that, while its sprite is on screen, picks the nearest living hero in view,
 * stops patrolling, faces that hero and starts a bottle throw once the throw cooldown has passed.
 * Init must run first: it sets health scaled by hero count and attaches the first bottle to the
 * right arm. A throw is handed off by disabling OgreIsHoldingBottle and enabling
 * OgreIsThrowingBottle, which spawns the next bottle when it finishes. The ogre disables its own
 * Update while off screen or briefly after spotting a hero, and OnBecameVisible or EnableOgre
 * turns it back on; attackSpeed multiplies every delay, so 0.5 halves them.
 */
using System;
using UnityEngine;

// this class shouldn't be constructed more than once for a given creature
public class Ogre : MonoBehaviour {
  public Monster monster;

  // bottles
  public GameObject bottlePrefab;
  public OgreBottle bottle;
  public GameObject bottleSpawnPoint;

  public GameObject rightShoulder;
  public GameObject leftShoulder;
  public GameObject leftArm;
  public GameObject rightArm;

  public Vector3 rightShoulderDefaultLocalEulerAngles;
  public Vector3 leftShoulderDefaultLocalEulerAngles;
  public float leftArmDefaultLocalYScale;

  public Hero hero;

  public float timeLastExclaimed;

  public bool canSeeHero;
  public float timeLastSawHero;
  public SpriteRenderer spriteRenderer;

  [NonSerialized]
  public static float throwDelay = 3F;
  public OgreBottle lastBottleThrown;
  public float timeLastBottleThrown;

  public AudioSource bottleThrowSound;

  [NonSerialized]
  public static string fontColor = "#a061da";

  public float attackSpeed;

  /// <summary>
  /// Copies stats from the hero's level creator; max health is multiplied by the number of heroes,
  /// so 100 health with 2 heroes gives 200.
  /// </summary>
  public void Init(Hero newHero) {
    name = "Ogre";
    hero = newHero;

    leftArmDefaultLocalYScale = 0.85F;
    // localScale is a struct, so it is copied, changed and assigned back for the new y scale to
    // take effect.
    Vector3 leftArmScale = leftArm.transform.localScale;
    leftArmScale.y = leftArmDefaultLocalYScale;
    leftArm.transform.localScale = leftArmScale;

    // Starting at minus the delay lets the first throw pass the cooldown check at once: with
    // attackSpeed 1 the check is Time.time >= -3 + 3, which is 0.
    timeLastBottleThrown = -Ogre.throwDelay;
    
    var stats = hero.levelCreator.ogreStats;
    monster.baseDamage = stats.damage;
    monster.maxHealth = stats.health * hero.ui.gameInfo.heroes.Count;
    monster.health = monster.maxHealth;

    // This factor scales the throw cooldown, the throw scheduling here and the arm timings in the
    // holding and throwing components.
    attackSpeed = hero.ui.punisher.finalPunishments.EnemiesAttackTwiceAsFast() ? 0.5F : 1F;
    
    SpawnBottle();
  }

  /// <summary>
  /// Creates a bottle only when none is held; LetGo clears the field after a throw so a new one can
  /// be made. Parenting to the right arm makes the bottle follow the arm's swing.
  /// </summary>
  public void SpawnBottle() {
    if (!bottle) {
      bottle = (OgreBottle)((GameObject)Instantiate(bottlePrefab, bottleSpawnPoint.transform.position, Quaternion.identity)).GetComponent(typeof(OgreBottle));
      bottle.Init(hero);
      bottle.ogre = (Ogre)this.GetComponent(typeof(Ogre));
      bottle.damage = monster.baseDamage;
      bottle.transform.parent = rightArm.transform;
      bottle.transform.rotation = Quaternion.identity;
      bottle.transform.position = bottleSpawnPoint.transform.position;
    }
  }

  public void Update () {
    if (spriteRenderer.isVisible) {
      // With more than one hero, finds the nearest living hero that is in view; a closestDistance
      // of 0 means no candidate has been found yet.
      if (hero.ui.gameInfo.heroes.Count > 1) {
        Hero closestHero = null;
        float closestDistance = 0F;
				
        foreach (Hero otherHero in hero.ui.gameInfo.heroes) {
          if (otherHero.isAlive) {
            if (otherHero.IsInViewFromPosition(transform.position)) {
              var distance = Vector2.Distance(otherHero.transform.position, transform.position);
              if (closestDistance == 0 || distance < closestDistance) {
                closestHero = otherHero;
                closestDistance = distance;
              }
            }
          }
        }
				
        // change the hero we're hunting as necessary
        if (closestHero && hero != closestHero) {
          hero = closestHero;
          // Monster gets the same target so both components act on one hero.
          monster.hero = hero;
        }
      }
      
      var currentlySeesHero = hero.IsInViewFromPosition(transform.position);
      if (currentlySeesHero) {
        // Sightings are timestamped for the two-second check that sends the ogre back to
        // patrolling.
        timeLastSawHero = Time.time;
		
		    if (((MonsterIsPatrolling)this.GetComponent(typeof(MonsterIsPatrolling))).enabled)
		      ((MonsterIsPatrolling)this.GetComponent(typeof(MonsterIsPatrolling))).enabled = false;
      }

      // Runs only on the frame the hero first comes into view: exclaim, stop patrolling, turn on
      // facing the hero and possibly schedule a throw.
      if (currentlySeesHero && !canSeeHero) {
        canSeeHero = true;
        
        CancelInvoke();
        monster.Exclaim();
		
        // deactivate patrolling
        ((MonsterIsPatrolling)this.GetComponent(typeof(MonsterIsPatrolling))).enabled = false;
        ((MonsterIsPatrolling)this.GetComponent(typeof(MonsterIsPatrolling))).isTurning = false;
        ((MonsterIsPatrolling)this.GetComponent(typeof(MonsterIsPatrolling))).CancelInvoke();
		
        // face hero
        ((MonsterAlwaysFacesHero)this.GetComponent(typeof(MonsterAlwaysFacesHero))).enabled = true;
		
        // lastBottleThrown counts as set until that bottle's object is destroyed, so a new throw
        // waits for the previous bottle to explode or disappear, and also for the cooldown.
        if (!lastBottleThrown && Time.time >= timeLastBottleThrown + throwDelay * attackSpeed) {
          CancelInvoke();
          Invoke("BeginThrowing", UnityEngine.Random.Range(0.5F, 0.7F) * attackSpeed);
          // The ogre disables its own Update after this; EnableOgre re-enables it 0.6 s times
          // attackSpeed later, but only if the sprite is still visible.
          Invoke("EnableOgre", 0.6F * attackSpeed);
          ((Ogre)this.GetComponent(typeof(Ogre))).enabled = false;
        }
      } else if (!currentlySeesHero && canSeeHero) {
        // On losing sight the ogre stops turning to face the hero.
        canSeeHero = false;
        ((MonsterAlwaysFacesHero)this.GetComponent(typeof(MonsterAlwaysFacesHero))).enabled = false;
      }
	  else if (!((MonsterIsPatrolling)this.GetComponent(typeof(MonsterIsPatrolling))).enabled && !currentlySeesHero && !canSeeHero && timeLastSawHero > 0 && Time.time >= (timeLastSawHero + 2F)) {
		  // Reached only when patrolling is off and the hero was last seen at least 2 seconds ago,
		  // e.g. seen at 10.0 so patrol resumes at 12.0; timeLastSawHero > 0 excludes an ogre that
		  // never saw a hero. A patrol turn still in progress delays this to a later frame.
		  if (((MonsterIsPatrolling)this.GetComponent(typeof(MonsterIsPatrolling))).isTurning) {
			return;
		  } else {
				CancelInvoke();
				((MonsterIsPatrolling)this.GetComponent(typeof(MonsterIsPatrolling))).enabled = true;
		  }
		} else if (currentlySeesHero && canSeeHero) {
			// if hero is in sight, hold the bottle
			if (!lastBottleThrown && ((OgreIsHoldingBottle)this.GetComponent(typeof(OgreIsHoldingBottle))).enabled && Time.time >= (timeLastBottleThrown + throwDelay * attackSpeed)) {
			    // While the hero stays in sight, throws again once the previous bottle is gone and
			    // the cooldown has passed, e.g. a throw at 20 s with attackSpeed 1 allows the next
			    // at 23 s.
			    BeginThrowing();
			}
		}
    } else {
      // no reason to keep ogre updating if he's not visible
      ((Ogre)this.GetComponent(typeof(Ogre))).enabled = false;
    }
  }

  /// <summary>
  /// Enabling OgreIsThrowingBottle starts its wind-up through its OnEnable.
  /// </summary>
  public void BeginThrowing() {
    ((OgreIsHoldingBottle)this.GetComponent(typeof(OgreIsHoldingBottle))).enabled = false;
    ((OgreIsThrowingBottle)this.GetComponent(typeof(OgreIsThrowingBottle))).enabled = true;
  }

  /// <summary>
  /// Restores the ogre, patrolling and the bottle idle swing whenever the sprite comes back on
  /// screen.
  /// </summary>
  public void OnBecameVisible () {
    if (!((Ogre)this.GetComponent(typeof(Ogre))).enabled)
      ((Ogre)this.GetComponent(typeof(Ogre))).enabled = true;
    if (!((MonsterIsPatrolling)this.GetComponent(typeof(MonsterIsPatrolling))).enabled)
      ((MonsterIsPatrolling)this.GetComponent(typeof(MonsterIsPatrolling))).enabled = true;
    if (!((OgreIsHoldingBottle)this.GetComponent(typeof(OgreIsHoldingBottle))).enabled)
      ((OgreIsHoldingBottle)this.GetComponent(typeof(OgreIsHoldingBottle))).enabled = true;
  }
  
  public void EnableOgre() {
    if (spriteRenderer.isVisible) {
      ((Ogre)this.GetComponent(typeof(Ogre))).enabled = true;
    }
  }
}
