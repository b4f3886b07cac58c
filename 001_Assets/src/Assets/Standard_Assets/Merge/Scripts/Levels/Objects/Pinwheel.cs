/*
 * A hazard that spins its sprite and slides back and forth between positionA and positionB,
 * hurting and knocking back what it touches. Init randomizes the scale, the starting angle and the
 * length of each leg, then schedules the collider to turn on. Update turns the sprite, eases the
 * object along the current leg timed by sshPosition, and calls AboutFace when the leg ends to
 * reverse direction and start a new timer. Both trigger callbacks go through
 * ProcessTriggerCollision, which branches on the other object's tag. A hit time stored on each
 * Hero or Monster stops a hit from repeating on every frame of contact.
 */
using UnityEngine;

[System.Serializable]
public class Pinwheel : MonoBehaviour {
    /// <summary>
    /// Degrees per second added to the sprite's z angle in Update.
    /// </summary>
    public float rotationSpeed;
    public Vector3 positionA;
    public Vector3 positionB;
    public bool movingToA;

    public SmoothStepHelper sshPosition;
    public float timeBetweenPositions;

    [System.NonSerialized]
    public static string fontColor = "#bd9574";
    public AudioSource hitSound;
    public MyUI ui;
    public int damage;

    public SpriteRenderer mainSprite;
    public AudioSource aboutFaceSound;
    public Hero hero;
    public float attackSpeed;
    
    public virtual void Init(Hero newHero)
    {
        hero = newHero;
        // Multiplier used for both the leg duration and the hit cooldown: 0.5 while the punishment
        // is active, otherwise 1. For example, a 3 s leg becomes 1.5 s.
        attackSpeed = hero.ui.punisher.finalPunishments.EnemiesAttackTwiceAsFast() ? 0.5f : 1;
        ui = hero.ui;
        aboutFaceSound.pitch = Random.Range(0.9f, 1.1f);
        timeBetweenPositions = Random.Range(2.0f, 4.0f) * attackSpeed;
        // One random factor is used for x and y so the shape keeps its proportions; z stays 1.
        float scaleChange = Random.Range(0.2f, 0.37f);
        transform.localScale = new Vector3(scaleChange, scaleChange, 1.0f);

        float f = Random.Range(0, 360.0f);
        var eulerAngles = mainSprite.transform.localEulerAngles;
        eulerAngles.z = f;
        mainSprite.transform.localEulerAngles = eulerAngles;
        
        // The collider turns on after 0.1 s, and only if the object is visible at that moment (see
        // EnableCollider).
        Invoke("EnableCollider", 0.1f);
    }

    public virtual void EnableCollider()
    {
        // Checks the SpriteRenderer on this object, not mainSprite, so the collider stays off
        // while this renderer is off screen.
        if (((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).isVisible)
        {
            ((PolygonCollider2D)GetComponent(typeof(PolygonCollider2D))).enabled = true;
        }
    }

    public virtual void Update()
    {
        float f = mainSprite.transform.localEulerAngles.z + (this.rotationSpeed * Time.deltaTime);
        var eulerAngles = mainSprite.transform.localEulerAngles;
        eulerAngles.z = f;
        mainSprite.transform.localEulerAngles = eulerAngles;

        // SmoothStep turns the linear progress into an ease-in, ease-out curve, so movement slows
        // near both endpoints.
        float smoothStepPercentage = Mathf.SmoothStep(0, 1, sshPosition.GetPercentage());
        // movingToA picks the direction of the leg: from B to A, or from A to B.
        if (this.movingToA)
        {
            transform.position = Vector3.Lerp(positionB, positionA, smoothStepPercentage);
        }
        else
        {
            transform.position = Vector3.Lerp(positionA, positionB, smoothStepPercentage);
        }

        // When the leg's end time passes, AboutFace flips movingToA, so the next leg interpolates
        // toward the other endpoint.
        if (Time.time >= sshPosition.endTime)
        {
            AboutFace();
        }
    }

    public virtual void AboutFace()
    {
        movingToA = !movingToA;
        sshPosition = SmoothStepHelper.CreateWithDuration(timeBetweenPositions);
        // The turn sound plays only while the pinwheel is on screen.
        if (mainSprite.isVisible)
        {
            hero.ui.vm.PlaySoundEffect(this.aboutFaceSound);
        }
    }

    public virtual void OnEnable()
    {
        // Enabling the object starts a new leg with a fresh timer and schedules the collider
        // again.
        AboutFace();
        Invoke("EnableCollider", 0.1f);
    }

    public virtual void OnBecameVisible()
    {
        Invoke("EnableCollider", 0.1f);
    }

    /// <summary>
    /// Paired with OnBecameVisible, which re-enables the collider after a 0.1 s delay.
    /// </summary>
    public virtual void OnBecameInvisible()
    {
        ((PolygonCollider2D)GetComponent(typeof(PolygonCollider2D))).enabled = false;
    }
    
    public virtual void ProcessTriggerCollision(Collider2D coll)
    {
        // Collisions are ignored while the full-screen black overlay is active or while this
        // renderer is off screen.
        if (!hero.ui.bigBlackScreenOverlay.gameObject.activeSelf && ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).isVisible)
        {
            Vector3 hitPosition = new Vector3();
            // Wraps the name in a rich-text color tag using fontColor for combat log messages.
            string colorTaggedName = "<color=" + fontColor + ">Pinwheel</color>";
            string tag = coll.gameObject.tag;
            if (tag == "Hero")
            {
                // Overwrites the hero field with the hero that was touched, so later calls such as
                // PlayHitSound use that hero's ui.
                hero = (Hero)(coll.gameObject.GetComponent(typeof(Hero)));
                // A hit needs the hero not to be waypointing, and either no earlier hit (time 0)
                // or at least attackSpeed seconds since the last one. With attackSpeed 0.5 and a
                // last hit at 10.2 s, contact at 10.6 s is ignored and contact at 10.7 s hits.
                if (!hero.isWaypointing && ((hero.timeLastHitByPinwheel == 0) || !((Time.time - hero.timeLastHitByPinwheel) < (1 * attackSpeed))))
                {
                    hero.timeLastHitByPinwheel = Time.time;
                    int actual_damage = 0;
                    if (hero.isAlive)
                    {
                        // If the hero can block an explosion from this position, the damage is
                        // halved and rounded up; damage 5 becomes ceil(2.5) = 3.
                        var final_damage = !hero.CanBlockExplosion(this.transform.position) ? damage : Mathf.CeilToInt(damage * 0.5f);
                        ElementType elementType = ElementType.Physical;
                        // actual_damage is the value DealDamage returns; the log and the floating
                        // text show it, not final_damage.
                        actual_damage = hero.DealDamage(final_damage, elementType);
                        hero.ui.combatLog.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor(colorTaggedName + " struck you for " + actual_damage + " damage."), hero.ui.combatLog.pinwheelTexture, null, null);
                    }
                    // Blood, sound, sparks and knockback happen even if the hero is dead; the log
                    // entry and the floating text need a living hero.
                    hitPosition = (this.transform.position + hero.transform.position) * 0.5f;
                    hero.ui.prefabMaster.CreateBloodSplat(hitPosition);
                    hero.ui.EmitBloodSplashAtPosition(hitPosition);
                    PlayHitSound();
                    EmitSparks(hitPosition);
                    KnockbackObject(hero.gameObject);
                    if (hero.isAlive)
                    {
                        FloatingText.CreateFloatingText(hitPosition, FloatingText.FormatDamageForText(actual_damage), Color.white, FloatingText.HeroTookDamageFontSize, hero);
                    }
                }
            }
            else if (tag == "Monster")
            {
                Monster monster = (Monster)(coll.gameObject.GetComponent(typeof(Monster)));
                // Monsters use the same cooldown as heroes, but there is no waypoint check.
                if ((monster.timeLastHitByPinwheel == 0) || !((Time.time - monster.timeLastHitByPinwheel) < (1 * attackSpeed)))
                {                    
                    monster.timeLastHitByPinwheel = Time.time;
                    string monsterNameText = CombatLog.FormatStringWithColorTag(monster.gameObject.name);
                    // Monsters take double damage; damage 5 becomes 10 in the log, the damage call
                    // and the floating text.
                    hero.ui.combatLog.AddEntryWithTextures(colorTaggedName + " struck " + monsterNameText + " for " + (damage * 2) + " damage.", hero.ui.combatLog.pinwheelTexture, null, null);
                    monster.DealDamage(damage * 2, DamageImpactType.Melee, this.gameObject, false, null);
                    PlayHitSound();
                    hitPosition = (this.transform.position + monster.transform.position) * 0.5f;
                    EmitSparks(hitPosition);
                    KnockbackObject(monster.gameObject);
                    FloatingText.CreateFloatingText(hitPosition, FloatingText.FormatDamageForText(damage * 2), Color.white, FloatingText.DamageDealtFontSize, hero);
                }
            }
            else if (tag == "BaseballGrenade")
            {
                // Grenades have no cooldown, so each frame of contact repeats the log entry, the
                // sound, the sparks and the knockback.
                string grenadeName = CombatLog.FormatStringWithColorTag("Grenade");
                hero.ui.combatLog.AddEntryWithTextures("Your " + grenadeName + " bounced off the " + colorTaggedName + "!", hero.ui.combatLog.grenadeTexture, null, null);
                PlayHitSound();
                hitPosition = (this.transform.position + coll.transform.position) * 0.5f;
                EmitSparks(hitPosition);
                KnockbackObject(coll.gameObject);
            }
            else if (tag == "RocketLauncherRocket")
            {
                string rocketLauncherName = CombatLog.FormatStringWithColorTag("Rocket Launcher");
                hero.ui.combatLog.AddEntryWithTextures("Your " + rocketLauncherName + " hit the " + colorTaggedName + "!", hero.ui.combatLog.rocketLauncherTexture, null, null);
                PlayHitSound();
                hitPosition = (this.transform.position + coll.transform.position) * 0.5f;
                EmitSparks(hitPosition);
                ((RocketLauncherRocket)(coll.gameObject.GetComponent(typeof(RocketLauncherRocket)))).Explode(null);
            }
        }
    }
	
    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        // Handles the first frame of contact.
        ProcessTriggerCollision(coll);
    }
    
    public virtual void OnTriggerStay2D(Collider2D coll)
    {
        // Runs on every frame while contact lasts; the per-target hit times limit how often this
        // causes damage.
        ProcessTriggerCollision(coll);
    }
    
    public virtual void PlayHitSound()
    {
        // Picks a random pitch between 1 and 1.2 so repeated hits sound different.
        hitSound.pitch = Random.Range(1f, 1.2f);
        hero.ui.vm.PlaySoundEffect(hitSound);
    }

    public virtual void EmitSparks(Vector3 position)
    {
        // Moves the shared particle system from ui to the hit point. The integer Random.Range
        // excludes its upper bound, so it emits 35 to 45 particles.
        ui.pinwheelSparks.transform.position = position;
        ui.pinwheelSparks.Emit(Random.Range(35,46));
    }
    
    public virtual void KnockbackObject(GameObject go)
    {
        float xSpeed = Random.Range(150f, 250f);
        // Pushes the target away horizontally; if the pinwheel is to the right of the target or at
        // the same x, the push goes left.
        if (transform.position.x >= go.transform.position.x) xSpeed *= -1;
        // The vertical force is always upward.
        float ySpeed = Random.Range(100f, 200f);
        // The target must have a Rigidbody2D.
        go.GetComponent<Rigidbody2D>().AddForce(new Vector2(xSpeed, ySpeed));
    }
    

}
