/*
 * Drives a leaping enemy. Init scales its health by the number of heroes and sets attackSpeed, a
 * multiplier applied to every delay. Each frame the Leaper is visible, Update retargets the
 * nearest living hero when there are several. Once the Leaper is damaged or sees the hero inside
 * heroCheckPoint's circle, it turns angry and starts a LeapTowardsHero loop that keeps
 * rescheduling itself through Invoke, and the hero's attack, block or jump input can pull the next
 * leap sooner. Going invisible resets health, patrol and arm poses, unless a cutscene controller
 * is set or the monster is for the finale.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;
using Random = UnityEngine.Random;
 
[System.Serializable]
public class Leaper : MonoBehaviour
{
    [System.NonSerialized]
    public static string fontColor = "#cddde5";
    public Monster monster;
    public Hero hero;
    public bool isAngry;
    public AudioSource jumpSound;
    public ParticleSystem jumpSparks;
    public AudioSource catchingBreathSound;
    public LeaperArm leftArm;
    public LeaperArm rightArm;
    public LeaperBlade leftBlade;
    public LeaperBlade rightBlade;
    public CircleCollider2D heroCheckPoint;
    public MonsterIsWalkingToTarget monsterIsWalkingToTarget;
    public CutsceneController cutsceneController;
    public float attackSpeed;

    public virtual void Start()
    {
        // A zero attackSpeed would collapse every scaled delay to zero, so an unset value falls
        // back to 1.
        if (attackSpeed == 0)
        {
            attackSpeed = 1;
        }
    }

    public virtual void Init(Hero newHero)
    {
        this.gameObject.name = "Leaper";
        hero = newHero;
        MonsterStats stats = hero.levelCreator.leaperStats;
        monster.baseDamage = stats.damage;
        // Health scales with party size: stats.health 40 with 2 heroes gives maxHealth 80, and the
        // monster starts at full health.
        monster.maxHealth = stats.health * hero.ui.gameInfo.heroes.Count;
        monster.health = monster.maxHealth;
        // 0.5 halves every scaled delay, so the Leaper acts about twice as often while that final
        // punishment is active.
        attackSpeed = (!(bool) hero.ui.punisher.finalPunishments.EnemiesAttackTwiceAsFast()) ? (float) 1 : (float) 0.5f;
    }

    public virtual void BecomeAngry()
    {
        isAngry = true;
        leftArm.BecomeAngry();
        rightArm.BecomeAngry();
        leftBlade.enabled = true;
        rightBlade.enabled = true;
        // CancelInvoke with no arguments drops every pending Invoke on this behaviour, so only the
        // leap scheduled next will run.
        CancelInvoke();
        // The first leap comes 0.25–0.5 s later, times attackSpeed (0.125–0.25 s at 0.5).
        Invoke("LeapTowardsHero", Random.Range(0.25f, 0.5f) * attackSpeed);
    }

    public virtual void Update()
    {
        if (monster.spriteRenderer.isVisible)
        {
            // With a single hero the target never changes; otherwise the closest living hero is
            // picked, and the current target is kept if none is alive.
            if (hero.ui.gameInfo.heroes.Count > 1)
            {
                Hero closestHeroToThis = null;
                float closestHeroToThisDist = 0.0f;
                IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(hero.ui.gameInfo.heroes);
                while (enumerator.MoveNext())
                {
                    Hero candidate = (Hero) enumerator.Current;
                    if ((bool) candidate.isAlive)
                    {
                        float distToCandidate = Vector2.Distance(candidate.transform.position, transform.position);
                        // The null check lets the first living hero seed the minimum, so the
                        // initial 0 distance is never compared against.
                        if (closestHeroToThis == null || distToCandidate < closestHeroToThisDist)
                        {
                            closestHeroToThis = candidate;
                            closestHeroToThisDist = distToCandidate;
                        }
                    }
                }
                if ((bool) (closestHeroToThis != null) && hero != closestHeroToThis)
                {
                    hero = closestHeroToThis;
                    // Keeps Monster's own hero reference in step with the new target.
                    monster.hero = hero;
                }
            }
            // Any damage counts as noticing the hero, even when the hero can't be seen.
            bool isOnHealthBar = monster.health < monster.maxHealth;
            // A stealthed hero is never seen; otherwise any collider on the given layer mask
            // inside heroCheckPoint's circle counts as seeing.
            bool canSeeHero = !(bool) hero.isStealthed && Physics2D.OverlapCircle(heroCheckPoint.transform.position, heroCheckPoint.radius, 8192) != null;
            if (isOnHealthBar || canSeeHero)
            {
                if (!(bool) isAngry)
                {
                    BecomeAngry();
                }
                monster.Exclaim();
                if (!((MonsterAlwaysFacesHero) this.GetComponent(typeof(MonsterAlwaysFacesHero))).enabled)
                {
                    ((MonsterAlwaysFacesHero) this.GetComponent(typeof(MonsterAlwaysFacesHero))).enabled = true;
                }
                // Patrol is turned off and its pending Invokes are cancelled on every alerted
                // frame, so patrol movement stays stopped during the chase.
                if (((MonsterIsPatrolling) this.GetComponent(typeof(MonsterIsPatrolling))).enabled)
                {
                    ((MonsterIsPatrolling) this.GetComponent(typeof(MonsterIsPatrolling))).enabled = false;
                }
                ((MonsterIsPatrolling) this.GetComponent(typeof(MonsterIsPatrolling))).CancelInvoke();
                // Releasing attack (without holding block), pressing block, or pressing jump on a
                // 50% roll (Random.Range(0, 2) returns 0 or 1) can trigger an early leap.
                bool attackKeyAttack = HeroInput.GetActionUp(MimAction.Attack, hero) && !(bool) HeroInput.GetAction(MimAction.ShieldBlock, hero);
                bool shieldBlockAttack = HeroInput.GetActionDown(MimAction.ShieldBlock, hero);
                bool jumpAttack = HeroInput.GetActionDown(MimAction.Jump, hero);
                if (attackKeyAttack || shieldBlockAttack || (jumpAttack && Random.Range(0, 2) == 0))
                {
                    if ((bool) hero.CanDoStuff())
                    {
                        // Only when hero.CanDoStuff() is true is the pending leap replaced by one
                        // 0–0.25 s away (times attackSpeed), so the Leaper answers the hero's move
                        // quickly.
                        CancelInvoke();
                        float initialJumpDelay = Random.Range(0, 0.25f) * attackSpeed;
                        Invoke("LeapTowardsHero", initialJumpDelay);
                    }
                }
            }
        }
    }

    public virtual void OnBecameInvisible()
    {
        // Unity's object-to-bool check means a Leaper with any assigned cutsceneController, or one
        // that is for the finale, keeps its state off-screen.
        if (!cutsceneController && !monster.isForFinale)
        {
            monster.health = monster.maxHealth;
            monster.UpdateSpriteForBlood();
            ((MonsterIsPatrolling) GetComponent(typeof(MonsterIsPatrolling))).enabled = true;
            ((MonsterAlwaysFacesHero) GetComponent(typeof(MonsterAlwaysFacesHero))).enabled = false;
            // Dropping the pending leap stops the loop until the Leaper is angered again.
            CancelInvoke();
            isAngry = false;
            leftArm.InitIdle();
            rightArm.InitIdle();
        }
    }

    public virtual void LeapTowardsHero()
    {
        // The blades are re-armed here, because each blade disables itself after one hit.
        leftBlade.enabled = true;
        rightBlade.enabled = true;
        // Flight time is 0.55–0.80 s times attackSpeed; with icicles active the target is the
        // midpoint between the Leaper and the hero, so the jump covers half the distance.
        float desiredRelativeTime = Random.Range(0.55f, 0.80f) * attackSpeed;
        Vector3 newHeroPosition = ((Monster) GetComponent(typeof(Monster))).iciclesAreActive ? ((this.transform.position + hero.transform.position) * 0.5f) : hero.transform.position;
        Vector3 desiredVelocity = BaseballGrenade.GetDesiredVelocity(transform.position, newHeroPosition, desiredRelativeTime);
        // Cancels any leap queued by Update so that this leap's follow-up is the only one pending.
        CancelInvoke();
        rigidbody2D.velocity = desiredVelocity;
        jumpSound.pitch = Random.Range(0.9f, 1.1f);
        hero.ui.vm.PlaySoundEffect(jumpSound);
        jumpSparks.Emit(35);
        // attackSpeed is applied again on top of the already scaled flight time: at 0.5, a 0.6
        // roll gives a 0.3 s flight, and with a 0.6 rest the next leap comes at (0.3 + 0.6) × 0.5
        // = 0.45 s.
        float totalDelaytime = (desiredRelativeTime + Random.Range(0.5f, 0.75f)) * attackSpeed;
        Invoke("LeapTowardsHero", totalDelaytime);
    }

    public virtual void PlayCatchingBreathSound()
    {
        catchingBreathSound.pitch = Random.Range(0.9f, 1.1f);
        catchingBreathSound.enabled = true;
        hero.ui.vm.PlaySoundEffect(catchingBreathSound);
    }

    public virtual void OnCollisionEnter2D(Collision2D coll)
    {
        // Any collision while angry, including a landing, plays the breath sound.
        if (isAngry)
        {
            PlayCatchingBreathSound();
        }
    }

    public virtual void Main()
    {
    }
    public Leaper() {
    }
}
