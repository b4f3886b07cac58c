/*
 * Flame ball fired by the mage. It moves toward its carrot object at 7.5 units per second. On
 * first touching a Hero collider it spawns an explosion and a scorch mark, pushes bodies within
 * 0.8 units, and detaches its particles so they fade out. It is destroyed 20 s after Init or when
 * it goes off screen.
 */
using UnityEngine;
using System;

[System.Serializable]
public class FireMageFlameBall : MonoBehaviour
{
	public GameObject carrot,explosionPrefab;
	public bool hasHitSomething;
	public ParticleSystem particles;
	public int damage;
	public Hero hero;
	
	public virtual void  Init ( Hero newHero  ){
		this.hero = newHero;

		gameObject.SetActive(true);
		// Registers the ball with the current level.
		this.hero.levelCreator.AddToCurrentLevel(gameObject);

		this.Invoke("DestroyGameObject", 20);
		this.hero.ui.vm.PlaySoundEffect(this.audio);
	}

	public virtual void  Update (){
		transform.position = Vector3.MoveTowards(transform.position, carrot.transform.position, 7.5F * Time.deltaTime);
	}

	public virtual void  OnTriggerEnter2D ( Collider2D coll  ){
		// hasHitSomething makes sure that only the first hero contact explodes.
		if (!hasHitSomething && coll.gameObject.GetComponent(typeof(Hero))){
			hasHitSomething = true;

			FireMageFlameBallExplosion explosion = (FireMageFlameBallExplosion) ((GameObject) Instantiate(this.explosionPrefab, transform.position, Quaternion.identity)).GetComponent(typeof(FireMageFlameBallExplosion));
			explosion.Init(this.hero);

			Collider2D[] overlappers = Physics2D.OverlapCircleAll(this.transform.position, 0.8f, 5384704);
			this.hero.ui.prefabMaster.CreateScorchMark(this.transform.position);
			PrefabMaster.PushRigidbodiesFromExplosion(overlappers, gameObject, damage, this.hero, false);

			((FireMageFlameBall)this.GetComponent(typeof(FireMageFlameBall))).enabled = false;
			// The particles are registered with the level, stop emitting, and destroy themselves
			// 0.6 s later.
			this.hero.levelCreator.AddToCurrentLevel(this.particles.gameObject);
			this.particles.enableEmission = false;
			((FireMageFlameBallParticles)this.particles.GetComponent(typeof(FireMageFlameBallParticles))).DestroyInAMoment();
			Invoke("DestroyGameObject", 0.5F);
		}
	}

	public virtual void  OnBecameInvisible ()
	{
		DestroyGameObject();
	}

	public virtual void  DestroyGameObject (){
			GameObject.Destroy(gameObject);
	}

	/// <summary>
	/// Any disable destroys the object, including the one in OnTriggerEnter2D.
	/// </summary>
	public virtual void OnDisable()
	{
		DestroyGameObject ();
	}

}
