/*
 * Heals the hero by passive plus gear regen at most once per second, while the hero is alive, hurt
 * and at least three seconds past the last hit, then shows sparkles, floating text, a log line and
 * a sound. Nothing happens without a punisher, or when its final punishments null regen.
 */
using UnityEngine;

[System.Serializable]
public class HeroHealthRegen : MonoBehaviour
{
	public Hero hero;
	public float lastTick;
	
	public HeroHealthRegen() {
	}
	
	public virtual  void Update() {
		var healthRegenAmount = hero.passives.healthRegen + hero.passives.gear_healthRegen;
		if(hero.ui && hero.ui.punisher && !hero.ui.punisher.finalPunishments.HealthRegenIsNulled()) {
			if(!hero.isAlive) {
			} else {
				if(!(lastTick + 1 > Time.time)) {
					if(healthRegenAmount > 0 && hero.health < hero.maxHealth) {
						if(!(Time.time < hero.timeLastHit + 3)) {
							hero.stats.healthRecovered += healthRegenAmount;
							hero.health = hero.health + healthRegenAmount;
							hero.heartSparkles.Emit(20);
							// Toggling the gradient off and on runs its disable and enable
							// handling again.
							hero.heartGradient.gameObject.SetActive(false);
							hero.heartGradient.gameObject.SetActive(true);
							FloatingText.CreateFloatingText(hero.floatingTextSpawnPoint.transform.position, ("+" + healthRegenAmount) + " Health", FloatingText.HeartColor, FloatingText.HealthReceivedFontSize - 2, hero);
							hero.ui.combatLog.AddEntryWithTextures(((("You regenerated <color=" + Heart.healingFontColor) + ">") + healthRegenAmount) + " health</color>.", hero.ui.combatLog.heartTexture, null, null);
							hero.ui.vm.PlaySoundEffect(hero.healthRegenSound);
						}
					}
					// Set whenever the second has passed, healed or not, so the next try waits
					// another full second.
					lastTick = Time.time;
				}
			}
		}
	}
	
	public virtual  void Main() {
	}
	
}
