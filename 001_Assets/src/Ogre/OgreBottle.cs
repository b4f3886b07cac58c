using UnityEngine;

public class OgreBottle : MonoBehaviour {
	public Hero hero;

	public bool hasExploded = false;
	public bool hasBeenThrown = false;
	public float speed = 0F;

	public GameObject explosionPrefab;
	public ParticleSystem trail;
	public Ogre ogre;

	public int damage;

	public GameObject spritesContainer;
	public float rotationSpeed;

/// <summary>
/// Initializes this bottle for the given hero and resets its state.
/// </summary>
	public void Init(Hero newHero) {
		hero = newHero;
    hasExploded = false;
    hasBeenThrown = false;
    speed = 0F;
	}

/// <summary>
/// LateUpdate is called every frame, if the Behaviour is enabled.
/// </summary>
	public void LateUpdate () {
    if (hasBeenThrown) {
      transform.position = Vector3.MoveTowards(transform.position, hero.transform.position, speed * Time.deltaTime);
      speed += 6F * Time.deltaTime;
			rigidbody2D.velocity = rigidbody2D.velocity - (rigidbody2D.velocity * 2F * Time.deltaTime);
			spritesContainer.transform.Rotate(0, 0, rotationSpeed * Time.deltaTime);
	  } else {
      transform.rotation = Quaternion.identity;
      transform.position = ogre.bottleSpawnPoint.transform.position;
    }
	}

/// <summary>
/// Handles a trigger collision of a thrown bottle with a hero or a shield.
/// </summary>
	public void ProcessTriggerCollision(Collider2D coll) {
	    if (hasBeenThrown && !hasExploded) {
		    if (coll.gameObject.tag == "Hero" || coll.gameObject.tag == "Shield") {
          hasExploded = true;
		  
          switch (coll.gameObject.tag) {
            case "Hero":
              hero = (Hero)coll.gameObject.GetComponent(typeof(Hero));
      
              // check if the hero can block the full explosion
              if (hero.CanBlockExplosion(transform.position)) {
                hero.ShakeScreen();
                hero.stats.shieldBlocks++;
                FloatingText.CreateFloatingText(transform.position, "Blocked", Color.white, FloatingText.BlockedFontSize, hero);
                hero.ui.combatLog.AddEntryWithTextures(
                  "Your <color=" + Shield.fontColor + ">Shield</color> blocked <color=" + Ogre.fontColor + ">Ogre's Stun Bottle</color>.",
                  hero.ui.combatLog.shieldTexture,
                  null,
                  null
                );
              } else {
                if (hero.CanTakeDamage()) {
                  int damageDealt = hero.DealDamage(damage, ElementType.Acid);
			    
			            // show bloodsplosion only if hero can take damage
			            hero.ui.prefabMaster.CreateBloodSplat(hero.transform.position);
			            hero.ui.EmitBloodSplashAtPosition(hero.transform.position);
			            hero.ShakeScreen();

                  hero.ui.combatLog.AddEntryWithTextures(
                    CombatLog.WrapTextWithDamageReceivedColor("<color=" + Ogre.fontColor + ">Ogre's Stun Bottle</color> smashed you for " + damageDealt + " damage."),
                    hero.ui.combatLog.ogreTexture,
                    null,
                    null
                  );
                  FloatingText.CreateFloatingText(transform.position, FloatingText.FormatDamageForText(damageDealt), Color.white, FloatingText.HeroTookDamageFontSize, hero);
      
                  // stun the hero for 1.75-3 seconds, if Antistun Tincture isn't enabled
                  if (!hero.buffs.antiStunPotionEnabled) {
                    ((HeroIsStunned)hero.GetComponent(typeof(HeroIsStunned))).Stun(Random.Range(1.75F, 3F));
                	FloatingText.CreateFloatingText(transform.position, "Stunned!", FloatingText.OgreBottleColor, FloatingText.StunnedFontSize, hero);
                  }
                }
                hero.shield.LowerShield(true);
              }
              break;
            case "Shield":
              hero.ShakeScreen();
              hero.stats.shieldBlocks++;
              FloatingText.CreateFloatingText(transform.position, "Blocked", Color.white, FloatingText.BlockedFontSize, hero);
              hero.ui.combatLog.AddEntryWithTextures(
                "Your <color=" + Shield.fontColor + ">Shield</color> blocked <color=" + Ogre.fontColor + ">Ogre's Stun Bottle</color>.",
                hero.ui.combatLog.shieldTexture,
                null,
                null
              );
              break;
            default:
              break;
          }
		  
          Collider2D[] collidersHit = Physics2D.OverlapCircleAll(transform.position, 1.75F, 4325888);
          PrefabMaster.PushRigidbodiesFromExplosion(collidersHit, this.gameObject, damage, hero, false);
          hero.ui.prefabMaster.CreateScorchMark(transform.position);
   
          Explode();
        }
	  }
	}

/// <summary>
/// Sent each frame while another object stays within a trigger collider
/// attached to this object (2D physics only).
/// </summary>
	public void OnTriggerStay2D(Collider2D coll) {
		ProcessTriggerCollision(coll);
	}

/// <summary>
/// Sent when another object enters a trigger collider attached to this
/// object (2D physics only).
/// </summary>
	public void OnTriggerEnter2D(Collider2D coll) {
		ProcessTriggerCollision(coll);
	}

	public void Explode () {
    
		GameObject bottleExplosion = (GameObject)Instantiate(explosionPrefab, transform.position, Quaternion.identity);
		((OgreBottleExplosion)bottleExplosion.GetComponent(typeof(OgreBottleExplosion))).Init(hero);
	
		// take the trail and retain it as the explosion fades; trails need to stick around to fade
		trail.transform.parent = bottleExplosion.transform;
		trail.transform.localPosition = Vector3.zero;
		trail.enableEmission = false;
		
		Destroy(this.gameObject);
	}

/// <summary>
/// Called when the component is disabled; destroys a bottle already thrown.
/// </summary>
	public void OnDisable() {
		if (hasBeenThrown) {
			Destroy(this.gameObject);
		}
	}
}
