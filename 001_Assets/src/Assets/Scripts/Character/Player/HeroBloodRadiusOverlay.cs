/*
 * Fades a sprite in as the most wounded hero nears death. Each frame it picks, among heroes whose
 * HeroHealthWarning is enabled, the one with the lowest health-to-max ratio; if there is none, it
 * deactivates its own GameObject.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class HeroBloodRadiusOverlay : MonoBehaviour
{
	public SpriteRenderer spriteRenderer;
	public Hero hero;
	
	public HeroBloodRadiusOverlay() {
	}
	
	public virtual  void UpdateColor() {
		Hero nearestHero = null;
		var lowestRatio = 0.0f;
		{
			var _enumerator = UnityRuntimeServices.GetEnumerator(hero.ui.gameInfo.heroes);
			while(_enumerator.MoveNext()) {
				var h = (Hero)_enumerator.Current;
				if(((HeroHealthWarning)h.GetComponent(typeof(HeroHealthWarning))).enabled) {
					var ratio = h.health * 1.0f / h.maxHealth;
					if(lowestRatio == 0 || ratio < lowestRatio) {
						nearestHero = h;
						lowestRatio = ratio;
					}
				}
			}
		}
		if(nearestHero) {
			var lowHealth = nearestHero.maxHealth * nearestHero.healthWarningThreshold;
			// Alpha runs from 0 at the warning level to 1 at zero health: max 100, threshold 0.25
			// and health 10 give 1 - 10/25 = 0.6.
			var normalizedAlpha = 1 - nearestHero.health / lowHealth;
			var sprColor = spriteRenderer.color;
			sprColor.a = normalizedAlpha;
			spriteRenderer.color = sprColor;
		} else {
			gameObject.SetActive(false);
		}
	}
	
	public virtual  void Update() {
		UpdateColor();
	}
	
	public virtual  void Main() {
	}
	
}
