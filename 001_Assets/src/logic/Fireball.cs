/*
 * Projectile that spins and flies at 8 units per second toward targetTransform, and is destroyed
 * if that target is gone. On any trigger contact it plays a sound and spawns an explosion. It then
 * damages and knocks back every Monster-layer collider within 1.1 × its collider radius, and
 * destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class Fireball :  MonoBehaviour
{
	public Transform targetTransform;
	public AudioClip explosionSound;
	public GameObject explosionPrefab;
	
	public virtual void  Update (){
		if (targetTransform){
			// Spins at 720 degrees per second, turning toward the side the target is on.
			this.transform.Rotate(0, 0, (targetTransform.position.x < this.transform.position.x ? 360 : -360) * Time.deltaTime * 2);
			transform.position = Vector3.MoveTowards(this.transform.position, targetTransform.position, 8 * Time.deltaTime);
		}
		else 
			Destroy(this.gameObject);
	}

	public virtual void  OnTriggerEnter2D ( Collider2D coll  ){
		AudioSource.PlayClipAtPoint(this.explosionSound, this.transform.position, 1.1f);
		Instantiate(this.explosionPrefab, this.transform.position, Quaternion.identity);
		Collider2D[] overlappers =  null ;
		// NameToLayer gives a layer index, and 1 << index turns it into the mask for the overlap
		// query.
		LayerMask monsterLayer = (LayerMask) LayerMask.NameToLayer("Monster");
		overlappers = Physics2D.OverlapCircleAll(this.transform.position, ((CircleCollider2D) this.GetComponent(typeof(CircleCollider2D))).radius * 1.1f, 1 << monsterLayer.value);
		if (overlappers.Length != 0){
			// Damage is credited to the object tagged Hero.
			Hero hero = (Hero) GameObject.FindGameObjectWithTag("Hero").GetComponent(typeof(Hero));
			foreach ( Collider2D overlapper  in  overlappers )
			{
				// Pushes up by 200, and sideways by 200 when the monster is right of the ball or
				// by -100 when it is left.
				Vector2 explosionForce = new Vector2(this.transform.position.x < overlapper.transform.position.x ? 200 : -100, 200);
				// The integer Range excludes its maximum, so damage is 1, 2 or 3.
				int damage = Random.Range(1, 4);
	        	((Monster) overlapper.GetComponent(typeof(Monster))).DealDamage(damage, DamageImpactType.Ranged, gameObject, false, hero);
	        	overlapper.gameObject.rigidbody2D.AddForceAtPosition(explosionForce, new Vector2(this.transform.position.x, this.transform.position.y));
	        	overlapper.gameObject.AddComponent(typeof(MonsterIsFlinching));
			}
		}
		Destroy(this.gameObject);
	}

}
