/*
 * Gathers a set of soul objects into one spinning group that trails the hero's soul-group point,
 * and later flies them to a statue or a door soul. Init ties the group to a hero, raises the
 * hero's vial multipliers and picks random spin rates. Each Update either follows the hero and
 * pins every soul back to its stored local offset, or, once a target flag is set, eases every soul
 * toward that target over the SmoothStepHelper's duration. GoToStatue starts that flight, and
 * ExplodeSouls runs one second later to hide the souls. For a statue, ExplodeSouls also
 * unregisters the group and destroys it; OpenDoor does the same for the door path after scheduling
 * the old man's reactions.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using System.Collections.Generic;
using UnityScript.Lang;

[System.Serializable]
public class SoulGroup : MonoBehaviour
{
	public float x;
	public float y;
	public float z;
	public List<GameObject> souls = new List<GameObject>();
	public Hero hero;
	public LevelCreator levelCreator;
	public SoulDoorSoul soulDoorSoul;
	public bool goingToSoulDoorSoul = false;
	public bool goingToStatue = false;
	public LevelUpStatue statue;
	public SmoothStepHelper ssh;
	
	public virtual void Init(Hero newHero)
	{
		hero = newHero;
		// Each call adds one to all three multipliers, so calling Init twice on one group raises
		// each by two.
		hero.healthVialMultiplier = hero.healthVialMultiplier + 1;
		hero.attackVialMultiplier = hero.attackVialMultiplier + 1;
		hero.mysteryVialMultiplier = hero.mysteryVialMultiplier + 1;
		levelCreator = hero.levelCreator;
		// Per-axis spin rates in degrees per second, each between 45 and 180; Update scales them
		// by deltaTime so the spin does not depend on frame rate.
		x = Random.Range(45f, 180f);
		y = Random.Range(45f, 180f);
		z = Random.Range(45f, 180f);
		gameObject.SetActive(true);
	}
	
	public virtual void Update()
	{
		if (!goingToSoulDoorSoul && !goingToStatue)
		{
			transform.Rotate(x * Time.deltaTime, y * Time.deltaTime, z * Time.deltaTime);
			// A lerp factor of deltaTime * 1.5 closes a fixed share of the remaining gap each
			// frame: at 60 fps that is 0.025, so about 2.5% per frame, easing in rather than
			// snapping.
			transform.position = Vector3.Lerp(transform.position , hero.soulGroupPoint.transform.position, Time.deltaTime * 1.5f);
		}

		if (goingToSoulDoorSoul)
		{
			foreach (GameObject soul in souls)
			{
				// Starts from the group's position rather than the soul's current one, so every
				// soul follows the same eased path and all arrive together when the percentage
				// reaches 1.
				soul.transform.position = Vector3.Lerp(transform.position , soulDoorSoul.transform.position, Mathf.SmoothStep(0, 1, ssh.GetPercentage()));
			}
		} else if (goingToStatue) {
			foreach (GameObject soul in souls)
			{
				soul.transform.position = Vector3.Lerp(transform.position , statue.soulSpawnPoint.transform.position, Mathf.SmoothStep(0, 1, ssh.GetPercentage()));
			}
		} else {
			foreach (GameObject soul in souls) {
				SoulGroupSoul soulGroup = (SoulGroupSoul)soul.GetComponent(typeof(SoulGroupSoul));
				
				// Setting localRotation while unparented sets the world rotation to identity, and
				// reattaching keeps that world rotation, so the souls stay upright while the group
				// itself spins.
				soul.transform.parent = null;
				soul.transform.localRotation = Quaternion.identity;
				soul.transform.parent = transform;
				soul.transform.localPosition = soulGroup.origLocalPosition;
			}
		}
	}
	
	public virtual void GoToStatue(LevelUpStatue newStatue) 
	{
		statue = newStatue;
		goingToStatue = true;
		ssh = SmoothStepHelper.CreateWithDuration(1);
		if (hero.ui.heroCollectablesInstructions.gameObject.activeSelf) 
		{
			bool show = true;
			foreach (Hero otherHero in hero.ui.gameInfo.heroes) {
				if (otherHero != hero && otherHero.soulGroups.Count > 0) {
					show = false;
					break;
				}
			}
			
			if (show) 
				FadeOutTextAndBackground.ApplyToGameObject(hero.ui.collectablesText.instructionsText.gameObject, gameObject);				
		}
		SoulGroupPoint soulGroupPoint = (SoulGroupPoint)hero.soulGroupPoint.GetComponent(typeof(SoulGroupPoint));
        if (!soulGroupPoint.goingToDoorSound.isPlaying)
		    hero.ui.vm.PlaySoundEffect(soulGroupPoint.goingToDoorSound);
		// The one-second delay matches the one-second helper above, so the souls vanish as they
		// reach the statue.
		Invoke("ExplodeSouls", 1);
	}
	
	public virtual void ExplodeSouls() {		
		foreach (GameObject soul in souls)
		{
			soul.SetActive(false);
		}
		
		if (soulDoorSoul)
			soulDoorSoul.oldMan.keyholeSoul.SetActive(false);
		
		if (soulDoorSoul)
			Instantiate(soulDoorSoul.oldMan.soulDoorExplosionPrefab, soulDoorSoul.oldMan.keyholeSoul.transform.position, Quaternion.identity);
		
		// Only the statue path destroys the group here; the door path removes it in OpenDoor
		// instead.
		if (statue)
		{
			hero.soulGroups.Remove((SoulGroup)GetComponent(typeof(SoulGroup)));
			Destroy(gameObject);
		}
	}


	/// <summary>
	/// The Invoke delays of 0.25, 0.75 and 0.95 seconds stagger the old man's jump, his facing the
	/// hero again and his line, all after the door starts rising.
	/// </summary>
	public virtual void OpenDoor() {
		soulDoorSoul.oldMan.door.MoveDoorUpForOldMan();
		soulDoorSoul.oldMan.Invoke("Jump", 0.25f);
		((ObjectAlwaysFacesHero)soulDoorSoul.oldMan.GetComponent(typeof(ObjectAlwaysFacesHero))).Invoke("EnableComponent", 0.75f);
		soulDoorSoul.oldMan.Invoke("SayWellDone", 0.95f);
		hero.soulGroups.Remove((SoulGroup)GetComponent(typeof(SoulGroup)));
		Destroy(gameObject);
	}
}
