/*
 * Applies damage to the rhino-cat boss. The full hit path shows blood, flashes sprites, lowers
 * health, shows damage text and plays a squeal, while DealDamage alone only lowers health and
 * kills the boss at zero.
 */
using System;
using UnityEngine;

[Serializable]
public class RhinoCatBossBody : BossBody
{
	public override void DealDamage(int amount, bool flinch)
	{
		// Health is clamped at zero, and the alive flag is cleared before Slay runs.
		boss.health -= amount;
		if (boss.health <= 0)
		{
			boss.health = 0;
			boss.isAlive = false;
			boss.Slay();
		}
	}
	
	public override void DealDamageAndStuff(int amount, Vector3 positionHit, bool flinch, bool isCrit)
	{
		// A hit on a dead boss produces no effects and no damage.
		if (boss.isAlive)
		{
			GameObject gameObject = boss.hero.ui.prefabMaster.CreateBloodSplat(positionHit);
			RhinoCatBoss rhinoCatBoss = (RhinoCatBoss)boss.GetComponent(typeof(RhinoCatBoss));
			rhinoCatBoss.bloodSplash.transform.position = positionHit;
			// A critical hit emits 14 blood particles and a normal hit emits 7.
			int num = (!isCrit) ? 7 : 14;
			rhinoCatBoss.bloodSplash.Emit(num);
			SpriteHitFlasher spriteHitFlasher = (SpriteHitFlasher)boss.GetComponent(typeof(SpriteHitFlasher));
			spriteHitFlasher.FlashSprites();
			// Health drops before the halfway globe check and the blood sprite update run.
			DealDamage(amount, flinch);
			FloatingText.CreateFloatingText(boss.floatingTextSpawnPoint.transform.position, FloatingText.FormatDamageForText(amount), Color.white, FloatingText.DamageDealtFontSize, boss.hero);
			boss.DropHalfwayHealthGlobeIfNeeded();
			rhinoCatBoss.UpdateSpritesForBlood();
			rhinoCatBoss.squealSound.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
			boss.hero.ui.vm.PlaySoundEffect(rhinoCatBoss.squealSound);
		}
	}

	public RhinoCatBossBody()
	{
	}
}
