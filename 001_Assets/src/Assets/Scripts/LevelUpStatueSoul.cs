/*
 * Drives one reward soul. Each physics step it homes toward its hero at a rising speed. Within 0.5
 * units it applies its reward by soulType (1 health, 2 attack, 3 the passive text), plays effects,
 * writes a combat log entry and destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class LevelUpStatueSoul : Soul
{
	public int soulType;
	public string passiveText;

	public override void FixedUpdate ()
	{
		bool destroySoul = false;

		if (Vector3.Distance(rigidbody2D.position, hero.rigidbody2D.position) <= 0.5f)
		{
			hero.soulDustSound.pitch = Random.Range(0.8f, 1.0f);
			hero.ui.vm.PlaySoundEffect(hero.soulDustSound);

			hero.soulGradient.gameObject.SetActive(false);
			// Toggled off and then on so the gradient's enable behaviour runs again for each soul
			// collected.
			hero.soulGradient.gameObject.SetActive(true);

			CombatLog combatLog = hero.ui.combatLog;

			// A dead hero gets no reward, but the soul is still destroyed.
			if (hero.isAlive)
			{
				switch (soulType)
				{
					case 1:
						hero.soulDustRed.Emit(20);
						hero.maxHealth++;
						hero.stats.healthRecovered++;
						// Raises max health by one and refills health to the new maximum.
						hero.health = hero.maxHealth;

						hero.ui.vm.PlaySoundEffect(hero.maxHealthIncreaseSound);

						hero.ui.EmitMaxHealthIncreasedSparkles();

						FloatingText.CreateFloatingText(hero.floatingTextSpawnPoint.transform.position, "+1 Max Health", Color.white, FloatingText.HealthReceivedFontSize, hero);
						hero.ui.combatLog.AddEntryWithTextures("You gained +1 Max Health.", combatLog.heartTexture, combatLog.plusTexture, combatLog.soulTexture);
						break;
					case 2:
						hero.soulDustGreen.Emit(20);
						hero.baseDamage++;
						hero.ui.EmitAttackPowerIncreasedSparkles();

						hero.ui.vm.PlaySoundEffect(hero.maxHealthIncreaseSound);

						FloatingText.CreateFloatingText(hero.floatingTextSpawnPoint.transform.position, "+1 Attack Power", Color.white, FloatingText.HealthReceivedFontSize, hero);
						hero.ui.combatLog.AddEntryWithTextures("You gained +1 Base Damage.", combatLog.plusTexture, combatLog.plusTexture, combatLog.soulTexture);
						break;
					case 3:
						hero.soulDustPurple.Emit(20);
						string passiveToDisplay = passiveText;

						FloatingText.CreateFloatingText(hero.floatingTextSpawnPoint.transform.position, passiveToDisplay, Color.white, FloatingText.HealthReceivedFontSize, hero);

						hero.ui.vm.PlaySoundEffect(hero.maxHealthIncreaseSound);

						hero.ui.combatLog.AddEntryWithTextures("You gained " + passiveToDisplay + ".", combatLog.plusTexture, combatLog.plusTexture, combatLog.soulTexture);
						break;
				}
			}

			destroySoul = true;
		}

		if (destroySoul)
			Destroy(gameObject);
		else
		{
			// Scaling by 0.9 * deltaTime (about 0.018 at 50 steps per second) all but zeroes any
			// velocity, so the motion comes from MoveTowards.
			rigidbody2D.velocity *= (0.9f * Time.deltaTime);
			rigidbody2D.position = Vector3.MoveTowards(rigidbody2D.position, hero.rigidbody2D.position, speed * Time.fixedDeltaTime);
			// Speed grows by 5 units per second every second, so a soul that lags behind gets
			// steadily faster.
			speed += 5 * Time.fixedDeltaTime;
		}
	}
}
