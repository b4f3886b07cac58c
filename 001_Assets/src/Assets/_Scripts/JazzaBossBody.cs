/*
 * One segment of Jazza's body. It relays hits into the boss's single health pool, and when the
 * boss dies it breaks loose as a physics object. Jazza's Slay calls Detach on each of the three
 * parts.
 */
using UnityEngine;

public class JazzaBossBody : BossBody {
	public ParticleSystem blackParticles;
	public AudioSource deathExplosionSound;
	
	public override void Detach() {
		blackParticles.enableEmission=false;
		boss.hero.levelCreator.AddToCurrentLevel(gameObject);
		gameObject.layer=22;//boss body
		// Turning off kinematic control lets gravity and a random push fling the part away. The
		// push is up to 200 sideways and 400 to 500 upward.
		rigidbody2D.isKinematic=false;
		rigidbody2D.AddForce(new Vector2(Random.Range(-200.0f, 200.0f), Random.Range(400.0f, 500.0f)));
		
		//Detach bug fix for Jazza only
		foreach(Component c in GetComponentsInChildren(typeof(SpriteRenderer)))
		    (c.gameObject.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).sortingLayerID=10;
	}
	
	public override void DealDamage(int amount, bool flinch) {
		// Every part draws on the same boss health. Health is clamped at 0, and Slay runs when it
		// reaches 0.
		boss.health -= amount;
		boss.DropHalfwayHealthGlobeIfNeeded();
		if (boss.health <= 0) {
			boss.health = 0;
			boss.isAlive = false;
			boss.Slay();
		}
	}
	
	public override void DealDamageAndStuff(int amount, Vector3 positionHit, bool flinch, bool isCrit) {
		if (boss.isAlive) {
			(boss.GetComponent(typeof(SpriteHitFlasher)) as SpriteHitFlasher).FlashSprites();
			DealDamage(amount, flinch);
			FloatingText.CreateFloatingText(boss.floatingTextSpawnPoint.transform.position, FloatingText.FormatDamageForText(amount), Color.white, FloatingText.DamageDealtFontSize, boss.hero);
			
			Jazza jazza = (Jazza)boss.GetComponent(typeof(Jazza));
			jazza.yelpSound.pitch = Random.Range(0.9f, 1.1f);
			boss.hero.ui.vm.PlaySoundEffect(jazza.yelpSound);
			
			// Bruises and shaking apply only if the boss survived this hit. Crits emit 30 hit
			// particles instead of 15.
			if (jazza.isAlive) {
				jazza.EnableBruiseEmissions();
				jazza.shaker.BeginShaking();
			}
			jazza.bodyHitParticles.transform.position = positionHit;
			jazza.bodyHitParticles.Emit(isCrit ? 30 : 15);
		}
	}
}
