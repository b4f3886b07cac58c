/*
 * Plays a landing sound on the frame the hero's vertical velocity becomes exactly zero after
 * falling at speed 2 or more, unless the hero is walking or the black screen is up.
 */
using UnityEngine;

[System.Serializable]
public class HeroFeetLandingSound : MonoBehaviour
{
	public Hero hero;
	public Vector2 previousVelocity;
	public AudioSource landingSound;
	
	public HeroFeetLandingSound() {
	}
	
	public virtual  void Update() {
		var nowOnTheGround = hero.rigidbody2D.velocity.y == 0;
		var wasFallingFast = !(previousVelocity.y > -2);
		var notWalking = !((HeroIsWalking)hero.GetComponent(typeof(HeroIsWalking))).enabled;
		var notBlackScreen = !hero.ui.bigBlackScreenOverlay.gameObject.activeSelf;
		if(nowOnTheGround && wasFallingFast && notWalking && notBlackScreen) {
			hero.ui.vm.PlaySoundEffect(landingSound);
		}
		// Stored after the check, so the next frame compares against this one.
		previousVelocity = hero.rigidbody2D.velocity;
	}
	
	public virtual  void Main() {
	}
	
}
