/*
 * Runs the flail knight's awareness each frame while its sprite is visible. With more than one
 * hero it retargets the nearest living hero that is in view. It then switches between patrolling
 * and facing the target, and starts the spinner's swing whenever the target is in view. Init must
 * run before Update, because it sets hero, the health and damage stats, and the two arm rotations.
 * Patrolling resumes only after the target has been out of view for 2 seconds and the spinner's
 * state is back to IdleIn, so the knight and the spinner share that state.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class FlailKnight : MonoBehaviour {
	public Monster monster;
	public Hero hero;
	public float timeLastExclaimed;
	public bool canSeeHero;
	/// <summary>
	/// Set to Time.time on every frame the target is in view; while it is still 0 (never seen), the
	/// patrol-resume check cannot pass.
	/// </summary>
	public float timeLastSawHero;
	public SpriteRenderer spriteRenderer;
	public float attackSpeed;

	public FlailKnightBallSpinner spinner;

	public GameObject leftArm;
	public Quaternion leftArmOrigQ;
	public Quaternion leftArmUpQ;

	public GameObject stick;

	public float airDuration;

	public AudioSource jumpSound;

	[NonSerialized] public static string fontColor = "#c47b55";

	public FlailKnight() {}

	public virtual void Awake() {
		// Pulls the ball and every link to local x 0, so the flail starts retracted and matches
		// the IdleIn state, from which GoingOut eases outward from 0.
		var ballPosition = spinner.ball.transform.localPosition;
		ballPosition.x = 0;
		spinner.ball.transform.localPosition = ballPosition;

		foreach (GameObject link in spinner.links) {
			var linkPosition = link.transform.localPosition;
			linkPosition.x = 0;
			link.transform.localPosition = linkPosition;
		}
	}

	public virtual void Start() {
		// A value of 0 is treated as unset and becomes 1; Init later overwrites it anyway.
		if (attackSpeed == 0) attackSpeed = 1;
	}

	public virtual void Init(Hero newHero) {
		base.name = "Flail Knight";

		hero = newHero;

		MonsterStats ms = hero.levelCreator.flailKnightStats;

		monster.baseDamage = ms.damage;
		// Health scales with the hero count: for example, a health stat of 50 with 2 heroes gives
		// 100.
		monster.maxHealth = ms.health * hero.ui.gameInfo.heroes.Count;
		monster.health = monster.maxHealth;

		leftArmOrigQ = leftArm.transform.localRotation;

		// The arm is rotated to this z angle only to capture the raised pose as a quaternion in
		// leftArmUpQ; it is then put back to the original rotation.
		float z = 153.6152f;
		var e1 = leftArm.transform.localEulerAngles;
		e1.z = z;
		leftArm.transform.localEulerAngles = e1;

		leftArmUpQ = leftArm.transform.localRotation;

		leftArm.transform.localRotation = leftArmOrigQ;

		// 0.5 when the final punishment makes enemies attack twice as fast, otherwise 1.
		attackSpeed = !hero.ui.punisher.finalPunishments.EnemiesAttackTwiceAsFast() ? 1 : 0.5f;
	}

	public virtual void Update() {
		if (spriteRenderer.isVisible) {
			if (hero.ui.gameInfo.heroes.Count > 1) {
				Hero newTarget = null;
				float smallestDistance = default(float);

				foreach (Hero h in hero.ui.gameInfo.heroes) {
					if (h.isAlive && h.IsInViewFromPosition(transform.position)) {
						float distanceTo = Vector2.Distance(h.transform.position, transform.position);

						// smallestDistance starts at 0 and marks "no candidate yet". For example,
						// visible heroes at 5 and 3 units: the first sets 5, then 3 is smaller and
						// wins.
						if (smallestDistance == 0 || distanceTo < smallestDistance) {
							newTarget = h;
							smallestDistance = distanceTo;
						}
					}
				}

				// monster.hero is updated together with hero so both refer to the same target.
				if (newTarget && hero != newTarget) {
					hero = newTarget;
					monster.hero = hero;
				}
			}

			bool heroInView = hero.IsInViewFromPosition(transform.position);

			if (heroInView) {
				timeLastSawHero = Time.time;

				// stop patrolling
				if (((MonsterIsPatrolling)GetComponent(typeof(MonsterIsPatrolling))).enabled) {
					((MonsterIsPatrolling)GetComponent(typeof(MonsterIsPatrolling))).enabled = false;
				}

				// StartSpinning acts only from IdleIn, so calling it on every frame in view starts
				// at most one swing per retract cycle.
				spinner.StartSpinning();
				leftArm.transform.localRotation = leftArmUpQ;
			}
			else if (spinner.state == FlailKnightBallSpinnerState.IdleIn) {
				leftArm.transform.localRotation = leftArmOrigQ;
			}

			// if the knight has now started to see the hero
			if (heroInView && !canSeeHero) {
				canSeeHero = true;

				// Runs once per transition into view, because canSeeHero is set just above.
				monster.Exclaim();

				((MonsterIsPatrolling)GetComponent(typeof(MonsterIsPatrolling))).enabled = false;
				((MonsterIsPatrolling)GetComponent(typeof(MonsterIsPatrolling))).isTurning = false;
				((MonsterIsPatrolling)GetComponent(typeof(MonsterIsPatrolling))).CancelInvoke();
				((MonsterAlwaysFacesHero)GetComponent(typeof(MonsterAlwaysFacesHero))).enabled = true;
			}
			// if the hero was just lost from view, stop facing her
			else if (!heroInView && canSeeHero) {
				canSeeHero = false;
				((MonsterAlwaysFacesHero)GetComponent(typeof(MonsterAlwaysFacesHero))).enabled = false;
			}
			/**
			 * if hero isn't in view, she was last seen at least 2 seconds ago, the knight isn't turning
			 * and the flail is back in, resume patrolling
			 */
			else {
				var mip = (MonsterIsPatrolling)GetComponent(typeof(MonsterIsPatrolling));
				var isActive = mip && mip.enabled;

				// Example: target last seen at 10.0; patrolling re-enables on the first frame with
				// Time.time of 12.0 or later, provided the knight isn't turning and the spinner is
				// IdleIn.
				var isTimeForIdle = !isActive &&
					!heroInView &&
					!canSeeHero &&
					timeLastSawHero > 0 &&
					Time.time >= timeLastSawHero + 2 && // idle timeout setting here
					!mip.isTurning &&
					spinner.state == FlailKnightBallSpinnerState.IdleIn;

				if (isTimeForIdle)
					((MonsterIsPatrolling)GetComponent(typeof(MonsterIsPatrolling))).enabled = true;
			}
		}
	}
}
