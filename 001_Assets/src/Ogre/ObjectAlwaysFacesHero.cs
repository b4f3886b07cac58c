using UnityEngine;

public class ObjectAlwaysFacesHero : MonoBehaviour {
  public SpriteRenderer spriteRenderer;
  public Hero hero;

	public bool requireLineOfSight = false;
	public bool ignoreStealth = false;

/// <summary>
/// Initializes this script; called before the first frame update.
/// </summary>
	public void Start() {
		hero = Hero.GetHero();
	}

/// <summary>
/// Called to enable this component.
/// </summary>
	public void EnableComponent() {
		((ObjectAlwaysFacesHero)this.GetComponent(typeof(ObjectAlwaysFacesHero))).enabled = true;
	}

	/**
	 * Once per frame, flip the sprite, if necessary.
	 */
	public void Update () {
	
		// Only fire this script if the sprite is visible
		if (spriteRenderer.isVisible) {
			ObjectIsFlipping objectIsFlipping = (ObjectIsFlipping)this.GetComponent(typeof(ObjectIsFlipping));
		
			// our hero is the closest hero!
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
        }
			}
		
			// face the correct direction relative to the hero
			if (hero.transform.position.x < this.transform.position.x) {
				if (!objectIsFlipping.enabled || objectIsFlipping.flippingToPositive) {
          if (CanFlip()) {
            objectIsFlipping.FlipToNegative();
          }
				}
			}
			else {
				if (!objectIsFlipping.enabled || !objectIsFlipping.flippingToPositive) {
          if (CanFlip()) {
            objectIsFlipping.FlipToPositive();
          }
				}
			}
		}
	}

	public bool CanFlip() {
		if (hero.isStealthed && !ignoreStealth) {
		  return false;
		}
		
		if (requireLineOfSight) {
	    // ignore triggers for this linecast
	    Physics2D.raycastsHitTriggers = false;
	    RaycastHit2D hit = Physics2D.Linecast(transform.position, hero.transform.position, 1);
	    // reset the state
	    Physics2D.raycastsHitTriggers = true;
	    if (hit) {
	      return false;
	    } else {
	      return true;
	    }
	  } else {
	    return true;
	  }
	}

/// <summary>
/// Immediately face this script's object to the hero.
/// </summary>
	public void FaceHero() {
		if (!hero) {
			hero = Hero.GetHero();
		}
		ObjectIsFlipping objectIsFlipping = (ObjectIsFlipping)this.GetComponent(typeof(ObjectIsFlipping));
		
		// face the correct direction relative to the hero
		if (hero.transform.position.x < this.transform.position.x) {
			if (!objectIsFlipping.enabled || objectIsFlipping.flippingToPositive) {
				objectIsFlipping.FlipToNegative();
			}
		} else {
			if (!objectIsFlipping.enabled || !objectIsFlipping.flippingToPositive) {
				objectIsFlipping.FlipToPositive();
			}
		}	
	}

/// <summary>
/// Immediately face this script's object away from the hero.
/// </summary>
	public void FaceAwayFromHero() {
		if (!hero) {
			hero = Hero.GetHero();
		}
		ObjectIsFlipping objectIsFlipping = (ObjectIsFlipping)this.GetComponent(typeof(ObjectIsFlipping));
		
		// face away from the hero, relative to the hero
		if (hero.transform.position.x > this.transform.position.x) {
			if (!objectIsFlipping.enabled || objectIsFlipping.flippingToPositive) {
				objectIsFlipping.FlipToNegative();
			}
		} else {
			if (!objectIsFlipping.enabled || !objectIsFlipping.flippingToPositive) {
				objectIsFlipping.FlipToPositive();
			}
		}	
	}
}
