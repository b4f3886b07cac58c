/*
 * Runs a hold-to-fire flamethrower. Update calls ActivateFlame while attack is held and the hero
 * may act, and calls DeactivateFlame otherwise. Activation swaps the idle particle emitter for the
 * active one, reparents the active one to the hero and places it at the muzzle offset each frame.
 * Only on the off-to-on transition does it count an attack, start the throwing-sound loop and
 * enlarge the damage trigger. Deactivation shrinks the trigger and cancels the sound loop.
 */
using UnityEngine;

public class Flamethrower : Weapon2 {

	public GameObject tip;
	public Hero hero;
	public Monster lastClosestMonster;
	public SpriteRenderer redArrow;
	public ParticleSystem flameInactive;
	public ParticleSystem flameActive;
	public AudioClip throwingClip;
	public AudioSource throwingSound;
	public float clipTimeMin;
	public float clipTimeMax;
	public Vector3 activeFlameOrigLocalPosition;
	public FlamethrowerTrigger trigger;
	public FlamethrowerTriggerCollider triggerCollider;

	public static string fontColor = "#ff7d1d";

	public override void Awake () {
		gameObject.name = "Flamethrower";
		// The offset is stored before the emitter is reparented, so ActivateFlame can map it from
		// this transform to world space every frame.
		activeFlameOrigLocalPosition = flameActive.transform.localPosition;
	}
	public override void OnEnable () {
		ResetHeroArmPositions();
	}
	public override void OnDisable () {
		DeactivateFlame();
	}
	public override void Init (Hero newHero) {
		hero = newHero;
		// trigger.hero is assigned every time, but triggerCollider.hero only when the object was
		// inactive.
		trigger.hero = hero;
		if(gameObject.activeSelf == false) {
			trigger.hero = hero;
			triggerCollider.hero = hero;
			gameObject.SetActive(true);
		}
		ResetHeroArmPositions();
		DeactivateFlame();
		((Flamethrower)this.GetComponent(typeof(Flamethrower))).enabled = true;
	}
	public override void PlayThrowingSound () {
		if(gameObject.activeSelf == true) {
			throwingSound.pitch = Random.Range(0.75f, 1f);
			hero.ui.vm.PlaySoundEffect(throwingSound);
			// It reschedules itself after a random delay between clipTimeMin and clipTimeMax, and
			// stops when the object is inactive or CancelInvoke runs.
			Invoke("PlayThrowingSound", Random.Range(clipTimeMin, clipTimeMax));
		}
	}
	public override void ActivateFlame () {
		if(flameInactive.enableEmission == true) {
			flameInactive.enableEmission = false;
		}
		// These emission checks let ActivateFlame run every frame while the counter, Enlarge and
		// sound fire only once per burst.
		if(flameActive.enableEmission == false) {
			hero.stats.attacksPerformed++;
			
			if(flameActive.transform.parent != hero.transform) flameActive.transform.parent = hero.transform;
			flameActive.enableEmission = true;
			((FlamethrowerTrigger)this.GetComponent(typeof(FlamethrowerTrigger))).Enlarge();
			PlayThrowingSound();
		}
		flameActive.transform.position = this.transform.TransformPoint(activeFlameOrigLocalPosition);
	}
	public override void DeactivateFlame () {
		if(flameInactive.enableEmission == false) {
			flameInactive.enableEmission = true;
		}
		if(flameActive.enableEmission == true) {
			flameActive.enableEmission = false;
			((FlamethrowerTrigger)this.GetComponent(typeof(FlamethrowerTrigger))).Shrink();
			CancelInvoke();
		}
	}
	public override void Update () {
		if(hero.CanDoStuff() && hero.shield.IsRaised() == false && hero.ui.weaponWheel.IsActive() == false) {
			// The flame's y rotation faces 270 when the hero faces left and 90 when facing right.
			int value = hero.transform.localScale.x < 0 ? 270 : 90;
			Vector3 temp = flameActive.transform.localEulerAngles;
			temp.y = value;
			flameActive.transform.localEulerAngles = temp;
			
			if(HeroInput.GetAction(MimAction.Attack, hero)) {
				// The flame fires only at full enough size: an x scale of -0.5 deactivates it even
				// while attack is held.
				if(Mathf.Abs(hero.transform.localScale.x) >= 0.7f) {
					ActivateFlame();
				} else {
					DeactivateFlame();
				}
			} else {
				DeactivateFlame();
			}
		}else {
			DeactivateFlame();
		}
	}
	public override void ResetHeroArmPositions () {
		float value = 68.36063f;
		Vector3 temp = hero.rightArm.transform.localEulerAngles;
		temp.z = value;
		hero.rightArm.transform.localEulerAngles = temp;

		value = 76.62994f;
		temp = hero.leftArm.transform.localEulerAngles;
		temp.z = value;
		hero.leftArm.transform.localEulerAngles = temp;

		temp = hero.leftArm.transform.localScale;
		temp.y = 1;
		hero.leftArm.transform.localScale = temp;

		this.transform.localPosition = new Vector3(-0.1071884f, -0.4355906f, 0);
		this.transform.localScale = new Vector3(0.4f, 0.4f, 0);

		value = -76.62994f;
		temp = this.transform.localEulerAngles;
		temp.z = value;
		this.transform.localEulerAngles = temp;
	}
}
