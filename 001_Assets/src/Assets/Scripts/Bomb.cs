/*
 * A timed bomb: Start lights a 3.1 s fuse, and Update slides the fuse down while the sprite
 * flashes red ever faster. Explode then damages and knocks back whatever lies within 1.5 units,
 * leaves a scorch mark and destroys the bomb. Bombs caught in a blast set each other off through
 * ExplodeInAMoment after 0.1 s.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bomb : MonoBehaviour {
	
	public GameObject explosionPrefab;
	public AudioClip bounceSound;
	public List<GameObject> gibsToHit = new List<GameObject>();
	public Color normalColor;
	public Color redColor;
	public float colorPercentagePerFrame;
	public SpriteRenderer spriteRenderer;
	public float startTime;
	public float endTime;
	public float t;
	public bool turningRed;
	public float colorChangeAmount;
	public GameObject fuse;
	public Vector3 fuseEndLocalPosition;
	public Vector3 fuseStartLocalPosition;
	public float duration;
	public bool isExploding;

	public void Start () {
		isExploding = false;
		duration = 3.1f;
		fuseEndLocalPosition = fuse.transform.localPosition;
		// The fuse starts 0.3 units above its placed position, and Update lowers it to that
		// position over the whole duration.
		fuseStartLocalPosition = fuseEndLocalPosition + new Vector3(0, 0.3f, 0);

		spriteRenderer.color = normalColor;
		turningRed = true;
		startTime = Time.time;
		endTime = startTime + duration;
		t = 0;
		turningRed = true;
		colorChangeAmount = 0;
		
		Invoke("Explode", duration);
	}
	
	public void Explode () {
		isExploding = true;
	
		// Both pending calls are cancelled so a bomb already scheduled, by its own timer or by a
		// nearby blast, does not explode a second time.
		CancelInvoke("Explode");
		CancelInvoke ("ExplodeInAMoment");

		Instantiate (explosionPrefab, transform.position, Quaternion.identity);
		
		// Collects every collider within radius 1.5 on the layers in the mask.
		Collider2D[] hits = Physics2D.OverlapCircleAll (transform.position, 1.5f, 4336384);
		
		if (hits.Length > 0) {
			foreach (Collider2D hit in hits) {
				float tempFloat = 0;

				switch (hit.gameObject.layer) {
					case 8: // Monster
						(hit.gameObject.GetComponent<Monster>() as Monster).DealDamage(10, DamageImpactType.Explosion, gameObject, false, null);
						// Knockback is 350 away from the bomb horizontally and 450 upward; a
						// target at exactly the bomb's x is pushed left.
						hit.rigidbody2D.AddForce(new Vector2(hit.transform.position.x <= transform.position.x ? -350 : 350, 450));
						// Queued gibs are flung only by the first monster hit, because the list is
						// cleared afterwards.
						if (gibsToHit.Count > 0) {
							foreach (GameObject gib in gibsToHit) {
								tempFloat = Random.Range(0f, 60f);
								gib.rigidbody2D.AddForce(new Vector2(gib.transform.position.x <= transform.position.x ? -tempFloat : tempFloat, Random.Range(50f, 80f)));
								gib.rigidbody2D.AddTorque(tempFloat * 5);
							}
							
							gibsToHit.Clear();
						}
						break;
					case 9: // Gib
						tempFloat = Random.Range(0f, 175f);
						hit.rigidbody2D.AddForce(new Vector2(hit.transform.position.x <= transform.position.x ? -tempFloat : tempFloat, Random.Range(175f, 215f)));
						break;
					case 13: // Hero
						Hero tempHero = (hit.gameObject.GetComponent<Hero>() as Hero);
						// A blocked blast only shakes the screen, while an unblocked one deals 10
						// fire damage and spawns blood. The hero is knocked back either way.
						if (tempHero.CanBlockExplosion(transform.position)) {
							tempHero.ShakeScreen();
						}
						else {
							tempHero.DealDamage(10, ElementType.Fire);
							Instantiate (tempHero.bloodSplashPrefab, tempHero.transform.position, Quaternion.identity);
						}
						
						hit.rigidbody2D.AddForce(new Vector2(hit.transform.position.x <= transform.position.x ? -350 : 350, 450));
						break;
					case 17: // Big object
						Bomb tempBomb = hit.gameObject.GetComponent<Bomb>() as Bomb;
						// isExploding keeps a bomb that is already detonating from being triggered
						// again.
						if (tempBomb && !tempBomb.isExploding) tempBomb.ExplodeInAMoment();
						break;
					case 22: // Key
						tempFloat = Random.Range(0f, 60f);
						hit.rigidbody2D.AddForce(new Vector2(hit.transform.position.x <= transform.position.x ? -tempFloat : tempFloat, Random.Range(30f, 60f)));
						hit.rigidbody2D.AddTorque(tempFloat * 5);
						break;
				}
			}
		}

		PrefabMaster.GetPrefabMaster().CreateScorchMark(transform.position);
		Destroy(gameObject);
	}

	public void ExplodeInAMoment () {
		Invoke("Explode", 0.1f);
	}

	public void OnCollisionEnter2D (Collision2D collision) {
		// Only collisions with layer 0 objects play the bounce sound.
		if (collision.gameObject.layer == 0) AudioSource.PlayClipAtPoint(bounceSound, transform.position);
	}

	public void Update () {
		// Flashing starts 1.3 s after lighting. t moves by colorChangeAmount each frame and
		// bounces between 0 and 1, while colorChangeAmount grows by 0.03 per second. After 1 s of
		// flashing the step is about 0.03, roughly 33 frames per sweep, and it keeps shrinking.
		if (Time.time > startTime + 1.3f) {
			if (turningRed) t += colorChangeAmount;
			else t -= colorChangeAmount;
			
			spriteRenderer.color = Color.Lerp (normalColor, redColor, t);
			if (t >= 1) {
				turningRed = false;
				t = 1;
			}
			else if (t <= 0) {
				turningRed = true;
				t = 0;
			}
			
			colorChangeAmount += 0.03f * Time.deltaTime;
		}

		fuse.transform.localPosition = Vector3.Lerp(fuseStartLocalPosition, fuseEndLocalPosition, (Time.time - startTime)/duration);
	}
}
