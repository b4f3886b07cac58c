/*
 * A homing orb that forces a random weapon swap when it reaches the hero. Jazza creates it
 * parented to the boss body and later invokes BeginMoving. BeginMoving moves the orb into the
 * level and enables the component, so Update starts homing at 6 units per second. On contact it
 * asks Jazza for five explosion bursts over 0.4 seconds and then destroys itself.
 */
using UnityEngine;

public class JazzaSwapperOrb : MonoBehaviour {
	public Hero hero;
	public AudioSource beginMovingSound;
	public AudioClip contactClip;
	public Jazza jazza;
	public Color floatingTextColor;
	
	public void Init(Hero newHero) {
		hero = newHero;
	}
    
	public virtual void Update() {
		transform.position=Vector3.MoveTowards(transform.position, hero.transform.position, 6*Time.deltaTime);
		// Being within 0.4 units counts as contact. The weapon swap needs a hero who can take
		// damage, but the sound, bursts and destruction happen either way.
		if (Vector3.Distance(transform.position, hero.transform.position) <= 0.4f) {
			if (hero.CanTakeDamage()) {
				hero.inventory.Equip(hero.inventory.GetRandomWeapon().gameObject, true);
				FloatingText.CreateFloatingText(transform.position, "Weapon switched!", floatingTextColor, FloatingText.TreasureChestLootFontSize, hero);
				string hexColor = CombatLog.GetHexColorFromString(hero.inventory.equippedItem.gameObject.name);
				hero.ui.combatLog.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor("<color=" + Jazza.fontColor + ">Jazza's Swapper Orb</color> made you equip your <color=" + hexColor + ">" + hero.inventory.equippedItem.gameObject.name + "</color>!"), hero.ui.combatLog.jazzaTexture, null, null);
			}
			AudioSource.PlayClipAtPoint(contactClip, transform.position, hero.ui.vm.sfxLevel*0.1f);
			jazza.EmitSwapperOrbExplosion();
			// The follow-up bursts are invoked on Jazza because this orb is destroyed right after
			// and would never run them.
			jazza.Invoke("EmitSwapperOrbExplosion", 0.1f);
			jazza.Invoke("EmitSwapperOrbExplosion", 0.2f);
			jazza.Invoke("EmitSwapperOrbExplosion", 0.3f);
			jazza.Invoke("EmitSwapperOrbExplosion", 0.4f);
			Destroy(gameObject);
		}
	}
    
    public virtual void BeginMoving() {
    	hero.levelCreator.AddToCurrentLevel(gameObject);
    	(GetComponent(typeof(JazzaSwapperOrb)) as JazzaSwapperOrb).enabled = true;
    	beginMovingSound.pitch = Random.Range(0.9f, 1.1f);
    	hero.ui.vm.PlaySoundEffect(beginMovingSound);
    }
    
    /// <summary>
    /// Disabling the orb cancels its pending BeginMoving call and destroys it.
    /// </summary>
    public virtual void OnDisable() {
    	CancelInvoke();
    	Destroy(gameObject);
    }
}
