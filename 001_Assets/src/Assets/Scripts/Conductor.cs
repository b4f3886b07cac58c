/*
 * Drives a ranged monster that watches for a hero while its visibility points are on screen, then
 * charges and fires lightning bolt groups at that hero. Update tracks sight, picking the nearest
 * visible hero when several play, and switches patrolling, facing the hero and lowering arms on
 * sibling components. Shots run on an Invoke chain: PrepareToShoot schedules BeginLightingUp,
 * which starts the ConductorGradient glow, and IsSafeToShoot, which raycasts and then fires or
 * reschedules. ShootLightning queues the next cycle, and CancelInvoke breaks the chain whenever
 * sight or on-screen status is lost.
 */
using UnityEngine;

[System.Serializable]
public class Conductor : MonoBehaviour
{
    public Monster monster;

    public GameObject rightArm;
    public GameObject rightShoulder;
    public GameObject leftArm;
    public GameObject leftShoulder;
    
    public GameObject lightningSpawnPoint;

    public GameObject lightningBoltGroupPrefab;
    
    public Hero hero;

    public Vector3 rightShoulderDefaultLocalEulers;
    public Vector3 leftShoulderDefaultLocalEulers;

    public ParticleSystem sparksHit;
    public float timeLastExclaimed;
    
    /// <summary>
    /// Its change from false to true triggers the exclaim and the first shot, so anything that
    /// clears it makes the next sighting start over.
    /// </summary>
    public bool canSeeHero;
    /// <summary>
    /// Zero means the hero has not been seen yet; the patrol-resume check needs a positive value.
    /// </summary>
    public float timeLastSawHero;
    
    public SpriteRenderer spriteRenderer;
    public AudioSource chargingSound;
    public ParticleSystem earSparks;

    public System.Collections.Generic.List <GameObject> visibilityPoints = new System.Collections.Generic.List <GameObject>();
    /// <summary>
    /// Set once every point is on screen and cleared only when the sprite is not visible, so a
    /// single point leaving the screen does not clear it.
    /// </summary>
    public bool allVisibilityPointsAreVisible;

    /// <summary>
    /// Multiplies every charge time: 1.0 normally, or 0.5 when enemies attack twice as fast.
    /// </summary>
    public float attackSpeed;

    [System.NonSerialized]
    public static string fontColor = "#7c97b1";
        
    /// <summary>
    /// Sets the hero that Update and the shot methods read. Health scales with the player count,
    /// e.g. stats health 10 with 3 heroes gives 30.
    /// </summary>
    public virtual void Init (Hero newHero)
    {
        hero = newHero;

        gameObject.name = "Conductor";
        
        timeLastExclaimed = -2;
        canSeeHero = false;
        timeLastSawHero = 0;

        rightShoulderDefaultLocalEulers = new Vector3 (84.910f,270,180);
        leftShoulderDefaultLocalEulers = new Vector3 (85.820f,90,0);
        
        rightShoulder.transform.localEulerAngles = rightShoulderDefaultLocalEulers;
        leftShoulder.transform.localEulerAngles = leftShoulderDefaultLocalEulers;
        
        MonsterStats stats = hero.levelCreator.conductorStats;
        
        monster.baseDamage = stats.damage;

        monster.maxHealth = stats.health * hero.ui.gameInfo.heroes.Count;
        monster.health = monster.maxHealth;

        attackSpeed = hero.ui.punisher.finalPunishments.EnemiesAttackTwiceAsFast() ? 0.5f : 1.0f;
    }

    /// <summary>
    /// Runs through Invoke from PrepareToShoot. It does nothing while the Conductor is inactive or
    /// off camera, so no glow or sound plays then.
    /// </summary>
    public virtual void BeginLightingUp ()
    {
        if (gameObject.activeInHierarchy && spriteRenderer.isVisible)
        {
            chargingSound.pitch =  Random.Range(0.9f, 1.1f);
            hero.ui.vm.PlaySoundEffect (chargingSound);

            (gameObject.GetComponent(typeof(ConductorGradient)) as ConductorGradient).BeginLightingUp();
        }
    }

    public virtual void Update ()
    {
        // Each point is projected to screen space and checked against the screen rectangle; the
        // first point outside ends the test and clears canSeeHero.
        bool allPointsVisible = false;
        if (spriteRenderer.isVisible)
        {
            allPointsVisible = true;

            foreach (GameObject visibilityPoint in visibilityPoints)
            {
                Vector2 screenPosition = Camera.main.WorldToScreenPoint(visibilityPoint.transform.position);
                
                if (screenPosition.x >= 0 && screenPosition.x <= Screen.width
                && screenPosition.y >= 0 && screenPosition.y <= Screen.height)
                {
                }
                else
                {
                    allPointsVisible = false;
                    canSeeHero = false;

                    break;
                }
            }
            
            if (allPointsVisible && !allVisibilityPointsAreVisible)
                allVisibilityPointsAreVisible = true;
        }
        else
        {
            if (allVisibilityPointsAreVisible)
            {
                allVisibilityPointsAreVisible = false;
                canSeeHero = false;
            }
        }
        
        if (allVisibilityPointsAreVisible)
        {
            // With several heroes, switches to the nearest living hero that IsInViewFromPosition
            // accepts. A shortestDistance of 0 means none has been picked yet, and the current
            // hero stays if none qualifies.
            if (hero.ui.gameInfo.heroes.Count > 1)
            {
                Hero newHero = null;
                float shortestDistance = 0;

                foreach (Hero h in hero.ui.gameInfo.heroes)
                {
                    if (h.isAlive && h.IsInViewFromPosition(transform.position))
                    {
                        float distance = Vector2.Distance (h.transform.position, transform.position);
                        if (shortestDistance == 0 || distance < shortestDistance)
                        {
                            newHero = h;
                            shortestDistance = distance;
                        }
                    }
                }

                if (newHero && hero != newHero)
                {
                    hero = newHero;
                    // monster.hero follows the switch so the Monster component targets the same
                    // hero.
                    monster.hero = hero;
                }
            }

            bool heroIsInViewFromPosition = hero.IsInViewFromPosition(transform.position);

            // While the hero is in view, patrol stays off. Out of view, facing and ear sparks stop
            // and pending glow and shot invokes are cancelled.
            if (heroIsInViewFromPosition)
            {
                timeLastSawHero = Time.time;
                
                if ((gameObject.GetComponent(typeof(MonsterIsPatrolling)) as MonsterIsPatrolling).enabled)
                    (gameObject.GetComponent(typeof(MonsterIsPatrolling)) as MonsterIsPatrolling).enabled = false;
            }
            else
            {
                canSeeHero = false;
                (gameObject.GetComponent(typeof(MonsterAlwaysFacesHero)) as MonsterAlwaysFacesHero).enabled = false;
                earSparks.enableEmission = false;
                CancelInvoke();
            }

            // On the first frame of sight the Conductor exclaims, schedules a shot 1.05 to 1.75 s
            // out (times attackSpeed), stops patrolling along with any turn and its invokes, and
            // faces the hero. Later, after 2 s unseen with no turn under way, the arms lower and
            // patrol resumes, e.g. last seen at 10.0 s it happens at 12.0 s. Re-enabling patrol
            // keeps that branch from repeating.
            if (heroIsInViewFromPosition && !canSeeHero)
            {
                canSeeHero = true;
                
                CancelInvoke();
                monster.Exclaim();

                PrepareToShoot(1.05f, 1.75f);

                (gameObject.GetComponent(typeof(MonsterIsPatrolling)) as MonsterIsPatrolling).enabled = false;
                (gameObject.GetComponent(typeof(MonsterIsPatrolling)) as MonsterIsPatrolling).isTurning = false;
                (gameObject.GetComponent(typeof(MonsterIsPatrolling)) as MonsterIsPatrolling).CancelInvoke();
                (gameObject.GetComponent(typeof(MonsterAlwaysFacesHero)) as MonsterAlwaysFacesHero).enabled = true;
            }
            else if (!heroIsInViewFromPosition && canSeeHero)
            {
                // just lost track of the hero
                canSeeHero = false;
                (gameObject.GetComponent(typeof(MonsterAlwaysFacesHero)) as MonsterAlwaysFacesHero).enabled = false;
            }
            
            else if (!(gameObject.GetComponent(typeof(MonsterIsPatrolling)) as MonsterIsPatrolling).enabled && !heroIsInViewFromPosition && !canSeeHero
            && timeLastSawHero > 0 && Time.time >= timeLastSawHero + 2 && (!(gameObject.GetComponent(typeof(MonsterIsPatrolling)) as MonsterIsPatrolling).isTurning))
            {
                // if 2 seconds pass while the Conductor can't see the hero
                CancelInvoke();
                (gameObject.GetComponent(typeof(ConductorIsLoweringArms)) as ConductorIsLoweringArms).BeginLowering();
                (gameObject.GetComponent(typeof(MonsterIsPatrolling)) as MonsterIsPatrolling).enabled = true;
            }
        }

        // Disables this component off camera; OnBecameVisible turns it back on.
        if (!spriteRenderer.isVisible)
            (gameObject.GetComponent(typeof(Conductor)) as Conductor).enabled = false;
    }
    
    /// <summary>
    /// Makes the next sighting after re-enabling run the first-sight branch again.
    /// </summary>
    public virtual void OnDisable ()
    {
        canSeeHero = false;
    }
    
    public virtual void LowerArmsInAMoment ()
    {
        (gameObject.GetComponent(typeof(ConductorIsLoweringArms)) as ConductorIsLoweringArms).LowerArmsInAMoment();
    }

    public virtual void EnableLoweringArms ()
    {
        ConductorIsLoweringArms conductorIsLoweringArms = gameObject.GetComponent(typeof(ConductorIsLoweringArms)) as ConductorIsLoweringArms;
        conductorIsLoweringArms.BeginLowering();
    }

    /// <summary>
    /// Starts the glow one gradient duration before the shot check so the fade-in ends as
    /// IsSafeToShoot runs; e.g. a chargeTime of 1.5 with duration 0.5 starts the glow at 1.0 s and
    /// checks at 1.5 s. The smallest chargeTime here, 1.05 * 0.5, still exceeds 0.5, so the glow
    /// delay stays positive. Nothing is scheduled while the Conductor is inactive.
    /// </summary>
    public virtual void PrepareToShoot (float minSecs, float maxSecs)
    {
        if (gameObject.activeSelf)
        {
            float chargeTime = Random.Range(minSecs,maxSecs) * attackSpeed;
            
            Invoke ("BeginLightingUp", chargeTime - ((gameObject.GetComponent(typeof(ConductorGradient)) as ConductorGradient).duration));
            Invoke ("IsSafeToShoot", chargeTime);
        }
    }
    
    /// <summary>
    /// Turns off ear sparks, then casts from the spawn point toward the hero with layer mask 8449
    /// and fires only if the first hit is on layer 13. Any other hit, or being off camera, retries
    /// in 2 to 3 s; a ray that hits nothing schedules no retry here.
    /// </summary>
    public virtual void IsSafeToShoot ()
    {
        (gameObject.GetComponent(typeof(Conductor)) as Conductor).earSparks.enableEmission = false;
        
        if (gameObject.activeSelf && (gameObject.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).isVisible)
        {
            var dir = (hero.transform.position - lightningSpawnPoint.transform.position).normalized;
            RaycastHit2D rayHit = Physics2D.Raycast(lightningSpawnPoint.transform.position,dir,Mathf.Infinity,8449);
            
            if (rayHit)
            {
                if (rayHit.transform.gameObject.layer == 13)
                    ShootLightning();
                else
                    PrepareToShoot (2,3);
            }
        }
        else
            PrepareToShoot (2,3);
    }

    /// <summary>
    /// Also zeroes the glow alpha, which ConductorGradient leaves as it was when it disables itself
    /// off camera.
    /// </summary>
    public virtual void OnBecameVisible ()
    {
        if (! (gameObject.GetComponent(typeof(Conductor)) as Conductor).enabled)
            (gameObject.GetComponent(typeof(Conductor)) as Conductor).enabled = true;
        
        float num = 0;
        Color color = (gameObject.GetComponent(typeof(ConductorGradient)) as ConductorGradient).circleGradient.color;
        color.a = num;
        (gameObject.GetComponent(typeof(ConductorGradient)) as ConductorGradient).circleGradient.color = color;
            
        if (! (gameObject.GetComponent(typeof(MonsterIsPatrolling)) as MonsterIsPatrolling).enabled)
            (gameObject.GetComponent(typeof(MonsterIsPatrolling)) as MonsterIsPatrolling).enabled = true;
    }
    
    /// <summary>
    /// Cancelling stops any pending glow or shot from the current charge.
    /// </summary>
    public virtual void OnBecameInvisible ()
    {
        CancelInvoke();
        LowerArmsInAMoment();
        earSparks.enableEmission = false;
    }
    
    /// <summary>
    /// justShotLightning makes the gradient fade out from 0.4 rather than its normal peak, giving a
    /// flash as the bolt fires.
    /// </summary>
    public virtual void ShootLightning ()
    {
        (gameObject.GetComponent(typeof(ConductorGradient)) as ConductorGradient).justShotLightning = true;
        
        // LookAt aims both shoulders at the hero, then each local y angle is overwritten with 90,
        // keeping only the other two aimed angles.
        rightShoulder.transform.LookAt(hero.transform.position);
        leftShoulder.transform.LookAt(hero.transform.position);

        Vector3 rightEulers = rightShoulder.transform.localEulerAngles;
        rightEulers.y = 90;
        rightShoulder.transform.localEulerAngles = rightEulers;

        Vector3 leftEulers = leftShoulder.transform.localEulerAngles;
        leftEulers.y = 90;
        leftShoulder.transform.localEulerAngles = leftEulers;

        LightningBoltGroup lightningBoltGroup = ((Object.Instantiate(lightningBoltGroupPrefab, lightningSpawnPoint.transform.position, Quaternion.identity)) as GameObject).GetComponent(typeof(LightningBoltGroup)) as LightningBoltGroup;
        lightningBoltGroup.Init (hero);
        lightningBoltGroup.damage = monster.baseDamage;
        lightningBoltGroup.conductor = (gameObject.GetComponent(typeof(Conductor)) as Conductor);
        // The carrot is set to the hero's position both before and after LookAtCarrot, so it ends
        // at the hero whatever that call does to it.
        lightningBoltGroup.carrot.transform.position = hero.transform.position;
        lightningBoltGroup.LookAtCarrot();
        lightningBoltGroup.carrot.transform.position = hero.transform.position;
        lightningBoltGroup.startPosition = lightningSpawnPoint.transform.position;
        
        lightningBoltGroup.CreateBolts();
        
        // Queues the next cycle 3 to 4 s out, scaled by attackSpeed.
        PrepareToShoot (3,4);
    }
}
