/*
 * Animates unlocking and raising a door through a phase counter, with each phase timed by a
 * SmoothStepHelper. Unlock records positions, disables the box collider, shows the key at zero
 * scale and enters phase 2. Update advances a phase once Time.time passes ssh.endTime, then
 * creates the next timer. Phase 3 lifts the door's parent, then disables this component.
 * MoveDoorUpForOldMan skips straight to phase 3.
 */
using UnityEngine;

[System.Serializable]
public class LockedBlockTrigger : MonoBehaviour {
	public float duration0;
	public float duration1;
	public float duration2;
	public float duration3;
	
	public SmoothStepHelper ssh;
	
	public Vector3 origPosition;
	public GameObject key;
	public GameObject keyCover;
	public ParticleSystem sparks;
	public ParticleSystem keySparks;
	
	public int phase = 0;
	
	public Hero hero;
	public Vector3 heroOrigPosition;
	public Vector3 keyOrigPosition;
	public Vector3 keyOrigLocalPosition;
	
	public bool keySparksHaveEmitted = false;
	
	public AudioSource openingSound;
	public AudioSource keyUnlockingSound;
	public AudioSource keyGoingIntoDoorSound;
	public AudioSource keyAboutToOpenDoorSound;
	
	public virtual void Unlock (Hero newHero) {
		hero = newHero;
		heroOrigPosition = hero.transform.position;
		keyOrigPosition = key.transform.position;
		keyOrigLocalPosition = key.transform.localPosition;
		
		// The parent is the object lifted in phase 3, so its start position is captured before the
		// animation begins.
		origPosition = transform.parent.position;
		
		((BoxCollider2D)GetComponent<BoxCollider2D> ()).enabled = false;
		
		ssh = SmoothStepHelper.CreateWithDuration (duration0);
		phase = 2;
		
		key.transform.localScale = new Vector3 (0, 0, 1);
		key.gameObject.SetActive (true);
		
		((LockedBlockTrigger)GetComponent ("LockedBlockTrigger")).enabled = true;
		
		hero.ui.vm.PlaySoundEffect (keyAboutToOpenDoorSound);
		
		hero.ui.combatLog.AddEntryWithTextures ("You used a <color=" + SmallKey.fontColor + ">Key</color> and unlocked the door.", hero.ui.combatLog.doorTexture, null, null);
		
		EmitKeySparks ();
		
		// Unlocking inside an AttackOfTheZaeries room also counts one completed event on the hero.
		if (((LevelCreatorRoom)hero.levelCreator.currentLevelContainer.GetComponent ("LevelCreatorRoom")).prefab
		    == LevelCreatorRoomPrefab.AttackOfTheZaeries) {
			hero.eventsCompleted = hero.eventsCompleted + 1;
		}
	}
	
	public virtual void Update () {
		// ssh is read on every frame before the phase is checked, so it must be created before
		// this component is enabled; both entry methods create it first.
		float percent = ssh.GetPercentage ();
		if (phase == 1) {
			keyCover.SetActive (true);
			
			float val = Mathf.SmoothStep (0, 1.176471f, percent);
			key.transform.localScale = new Vector3 (val, val, 1);
			key.transform.position = Vector3.Lerp (heroOrigPosition, keyOrigPosition, Mathf.SmoothStep (0, 1, percent));
			
			// This overrides only x, so the key stretches. At percent 0.5 the scale is about
			// (1.063, 0.588), and it ends at (0.95, 1.176).
			val = Mathf.SmoothStep (1.176471f, .95f, percent);
			Vector3 temp = key.transform.localScale;
			temp.x = val;
			key.transform.localScale = temp;
			
			if (Time.time >= ssh.endTime) {
				phase++;
				ssh = SmoothStepHelper.CreateWithDuration (duration2);
				
				hero.ui.vm.PlaySoundEffect (keyGoingIntoDoorSound);
			}
		}
		else if (phase == 2) {
			if (Time.time >= ssh.endTime) {
				phase++;
				ssh = SmoothStepHelper.CreateWithDuration (duration3);

				key.SetActive (false);
				keyCover.SetActive (false);
				
				hero.levelCreator.AddToCurrentLevel (sparks.gameObject);
				sparks.enableEmission = true;
				
				hero.ui.vm.PlaySoundEffect (openingSound);
			}
		}
		else if (phase == 3) {
			// This raises the door by 2.66 units in total; at percent 0.5 it sits 1.33 above
			// origPosition.
			float currentY = Mathf.SmoothStep (origPosition.y, origPosition.y + 2.66f, ssh.GetPercentage ());
			Vector3 temp = transform.parent.position;
			temp.y = currentY;
			transform.parent.position = temp;
			
			if (Time.time >= ssh.endTime) {
				sparks.enableEmission = false;
				
				((LockedBlockTrigger)GetComponent ("LockedBlockTrigger")).enabled = false;
			}
		}
	}

	public virtual void EmitKeySparks () {
		keySparks.Emit (30);
		keySparksHaveEmitted = true;
		
		hero.ui.vm.PlaySoundEffect (keyUnlockingSound);
	}
	
	public virtual void MoveDoorUpForOldMan () {
		// The Unity bool conversion is false for a null or destroyed hero, so the hero is looked
		// up when this runs without a prior Unlock.
		if (!(bool)hero) {
			hero = Hero.GetHero ();
		}
		
		phase = 3;
		
		origPosition = transform.parent.position;
		
		ssh = SmoothStepHelper.CreateWithDuration (2);
		
		hero.levelCreator.AddToCurrentLevel (sparks.gameObject);
		sparks.enableEmission = true;
		
		hero.ui.vm.PlaySoundEffect (openingSound);
		
		((LockedBlockTrigger)GetComponent ("LockedBlockTrigger")).enabled = true;
	}
}
