/*
 * Ends the anti-stun potion buff: once Time.time reaches antiStunPotionEndTime while the buff is
 * on, it clears the flag and stops both ring emissions.
 */
using UnityEngine;

[System.Serializable]
public class HeroBuffs : MonoBehaviour
{
	public Hero hero;
	public bool antiStunPotionEnabled;
	public float antiStunPotionEndTime;
	
	public HeroBuffs() {
	}
	
	public virtual  void Update() {
		if(Time.time >= antiStunPotionEndTime && antiStunPotionEnabled) {
			antiStunPotionEnabled = false;
			hero.antiStunRings.enableEmission = false;
			hero.antiStunRingFlakes.enableEmission = false;
		}
	}
	
	public virtual  void Main() {
	}
	
}
