/*
 * Plays a level-up burst at a hero. Execute places it on the hero, starts a five-second timer,
 * fires three particle systems, slays every collider on one layer mask inside the trigger radius
 * and pushes those on a second mask. LateUpdate then keeps it on the hero until the timer ends and
 * deactivates it.
 */
using UnityEngine;

[System.Serializable]
public class LevelUpSoulExplosion : MonoBehaviour
{
	public ParticleSystem part1;
	public ParticleSystem part2;
	public ParticleSystem part3;

	public Hero hero;
	public SmoothStepHelper ssh;

	public void Execute (Hero newHero)
	{
		hero = newHero;

		transform.position = hero.transform.position;

		ssh = SmoothStepHelper.CreateWithDuration(5);

		part1.gameObject.SetActive(true);
		part1.Emit(50);
		part2.Emit(50);
		part3.Emit(1);

		float explosionRadius = ((CircleCollider2D)GetComponent(typeof(CircleCollider2D))).radius;

		Collider2D[] monstersCaughtInExplosion = Physics2D.OverlapCircleAll(transform.position, explosionRadius, 256);

		foreach (Collider2D c in monstersCaughtInExplosion)
			((Monster)c.gameObject.GetComponent(typeof(Monster))).Slay(DamageImpactType.Explosion);

		Collider2D[] htmlMonstersCaughtInExplosion = Physics2D.OverlapCircleAll(transform.position, explosionRadius, 4325888);

		// Bodies on the second mask are pushed using twice the hero's base damage, so a base
		// damage of 4 gives 8.
		PrefabMaster.PushRigidbodiesFromExplosion(htmlMonstersCaughtInExplosion, gameObject, hero.baseDamage * 2, hero, true);
	}

	void LateUpdate ()
	{
		transform.position = hero.transform.position;

		if (ssh.IsDone())
			gameObject.SetActive(false);
	}
}
