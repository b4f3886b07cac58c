/*
 * Lets a living hero revive a fallen one by holding Interact. BeginRevivingHero starts a 3.4
 * second timer, shows the target's revive bar and plays its tune. LateUpdate completes the revive
 * when the timer finishes. It cancels as soon as the button is not held, the target is alive or
 * the reviver is dead. The component disables itself on either outcome.
 */
using System;
using UnityEngine;

[Serializable]
public class RevivingAHero : MonoBehaviour
{
	public Hero hero;
	public Hero heroBeingRevived;
	public SmoothStepHelper ssh;

	
	public virtual void LateUpdate ()
	{
		bool revivingHero = HeroInput.GetAction (MimAction.Interact, hero);
		if (revivingHero && !heroBeingRevived.isAlive && hero.isAlive) {
			if (ssh.IsDone ()) {
				heroBeingRevived.isAlive = true;
				// The revived hero returns with a third of max health, rounded up; for example, 10
				// max gives ceil(3.33) = 4.
				heroBeingRevived.health = Mathf.CeilToInt (heroBeingRevived.maxHealth * 0.333f);
				heroBeingRevived.transform.localRotation = Quaternion.identity;
				Vector3 tempPos = heroBeingRevived.transform.position;
				tempPos.y = heroBeingRevived.transform.position.y + 1;
				heroBeingRevived.transform.position = tempPos;
				hero.ui.revivalSplash.transform.position = heroBeingRevived.transform.position - new Vector3 (0, 1.5f);
				hero.ui.revivalSplash.Emit (100);
				heroBeingRevived.reviveTrigger.SetActive (false);
				heroBeingRevived.reviveBar.gameObject.SetActive (false);
				((RevivingAHero)GetComponent (typeof(RevivingAHero))).enabled = false;
				
			}
		} else {
			heroBeingRevived.reviveBar.gameObject.SetActive (false);
			heroBeingRevived.revivalTune.Stop ();
			hero.ui.vm.PlaySoundEffect (hero.keyRequiredSound);
			((RevivingAHero)GetComponent (typeof(RevivingAHero))).enabled = false;
		}
	}

	
	public virtual void BeginRevivingHero (Hero targetHero)
	{
		heroBeingRevived = targetHero;
		ssh = SmoothStepHelper.CreateWithDuration (3.4f);
		// The bar reads its position and fill from this component, so this link has to be set
		// before the bar is shown.
		heroBeingRevived.reviveBar.revivingAHero = (RevivingAHero)GetComponent (typeof(RevivingAHero));
		((RevivingAHero)GetComponent (typeof(RevivingAHero))).enabled = true;
		heroBeingRevived.reviveBar.gameObject.SetActive (true);
		hero.ui.vm.PlaySoundEffect (heroBeingRevived.revivalTune);
	}
	
	
	public virtual void Main ()
	{
	}
}
