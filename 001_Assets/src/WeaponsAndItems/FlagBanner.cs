/*
 * Makes the flag a carryable weapon. Its sprite waves by easing its x rotation between -2.5 and
 * 2.5 degrees over random 1.8 to 2.2 s cycles, swapping the endpoints at the end of each cycle.
 * Equipping makes it kinematic on layer 19 and hides the pickup trigger. The first equip also
 * plays the return speech and respawns monsters at the level's GibContainer points. Unequipping
 * removes it from the inventory, hands it back to the level as a physics object and tosses it the
 * way the hero faces. Init must run before Update, because it sets ssh and the two wave rotations.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class FlagBanner : Weapon2 {
	public SpriteRenderer flagSpriteRenderer;
	public SmoothStepHelper ssh;
	public Quaternion qA;
	public Quaternion qB;
	public Hero hero;
	public BoxCollider2D interactionTrigger;
	public bool hasBeenPickedUpBefore;
	public AudioClip returnSpeech;
	/// <summary>
	/// Once set, a dropped flag no longer re-enables its pickup trigger.
	/// </summary>
	public bool hasBeenTurnedIn;
	
	/// <summary>
	/// Counts equips; only the first one calls RespawnMobs.
	/// </summary>
	public int respawnsTriggered;

	public FlagBanner() {}

	public override void Init(Hero newHero) {
		base.name = "Flag";
		hero = newHero;

		// Sets the x Euler angle to -2.5 and then to 2.5, storing each as a quaternion endpoint;
		// the sprite is left at 2.5 until Update runs.
		float z = -2.5f;
		var e1 = flagSpriteRenderer.transform.localEulerAngles;
		e1.x = z;
		flagSpriteRenderer.transform.localEulerAngles = e1;
		qA = flagSpriteRenderer.transform.localRotation;

		z = 2.5f;
		e1 = flagSpriteRenderer.transform.localEulerAngles;
		e1.x = z;
		flagSpriteRenderer.transform.localEulerAngles = e1;

		qB = flagSpriteRenderer.transform.localRotation;

		SetSSH();

		gameObject.SetActive(true);
	}
	
	public override void Update() {
		flagSpriteRenderer.transform.localRotation =
			Quaternion.Lerp(qA, qB, Mathf.SmoothStep(0, 1, ssh.GetPercentage()));

		// Swapping the endpoints makes the next cycle ease back the other way, which gives the
		// back-and-forth wave.
		if (Time.time >= ssh.endTime) {
			var temp = qB;
			qB = qA;
			qA = temp;

			SetSSH();
		}
	}

	public override void LateUpdate() {
		// While the flag is on layer 19 (set on equip) and the game isn't paused, this pins it to
		// the localPosition field after all other Update calls have run.
		if (gameObject.layer == 19 && Time.timeScale > 0) {
			transform.localPosition = localPosition;
		}
	}

	public override void SetSSH() {
		ssh = SmoothStepHelper.CreateWithDuration(Random.Range(1.8f, 2.2f));
	}

	public static GameObject GetRandomMonsterPrefabFromLevelCreator(LevelCreator lc) {
		// The integer Random.Range excludes its upper bound, so every index of monsterPrefabs can
		// be chosen.
		return lc.monsterPrefabs[Random.Range(0, lc.monsterPrefabs.Count)];
	}

	public static void RespawnMobs(Hero hero) {
		var lc = hero.levelCreator;
		var spawnpoints = lc.currentLevelContainer.transform.GetComponentsInChildren(typeof(GibContainer));
		var ui = hero.ui;

		var count = 0;
		// A positive monstersToSpawn wins; otherwise the limit is roomsCreated.Count +
		// roomsClearedInPreviousGame - 1. For example, 5 rooms and 2 cleared gives 6.
		var limit = hero.ui.devConsole.monstersToSpawn <= 0 ?
			hero.levelCreator.roomsCreated.Count + hero.levelCreator.roomsClearedInPreviousGame - 1 :
			hero.ui.devConsole.monstersToSpawn;

		foreach (Component spawnpoint in spawnpoints) {
			var prefab = GetRandomMonsterPrefabFromLevelCreator(lc);
			// Pinwheel prefabs are skipped, but they still count toward the limit because count
			// increases outside this block.
			if (!prefab.GetComponent(typeof(Pinwheel))) {
				var newMonster = (GameObject)Instantiate(
					prefab,
					spawnpoint.transform.position,
					Quaternion.identity
				);

				Monster.InitMonster(
					((Monster)newMonster.GetComponent(typeof(Monster))),
					hero,
					false
				);

				lc.AddToCurrentLevel(newMonster);

				ui.monsterRespawnSmoke.transform.position = spawnpoint.transform.position;
				ui.monsterRespawnSmoke.Emit(Random.Range(35, 46));
			}

			count++;

			// The check comes after processing, so at least one spawn point is always handled even
			// when limit is 0 or less.
			if (count >= limit) {
				break;
			}
		}
	}

	public override void EquipInit() {
		var renderers = transform.GetComponentsInChildren(typeof(SpriteRenderer));
		foreach (Component c in renderers) {
			// Children named "Shadow" keep their sorting layer; all other sprites move to sorting
			// layer 15.
			if (c.gameObject.name != "Shadow") {
				((SpriteRenderer)c.gameObject.GetComponent(typeof(SpriteRenderer))).sortingLayerID = 15;
			}
		}

		// Kinematic with its polygon collider off while held, so physics does not move it.
		rigidbody2D.isKinematic = true;
		((PolygonCollider2D)GetComponent(typeof(PolygonCollider2D))).enabled = false;
		gameObject.layer = 19;

		interactionTrigger.enabled = false;

		if (!hasBeenPickedUpBefore) {
			hasBeenPickedUpBefore = true;
			// The speech is delayed 0.7 s and is called by name through Invoke.
			Invoke("PlayReturnSpeech", 0.7f);
		}

		if (respawnsTriggered == 0) {
			respawnsTriggered = 1;
			RespawnMobs(hero);
		}
		else {
			respawnsTriggered++;
		}

		transform.localScale = new Vector3(0.5f, 0.5f, 1);

		ResetHeroArmPositions();
	}

	public override void UnequipInit() {
		var inventory = (Inventory)hero.GetComponent(typeof(Inventory));
		// Removes this flag from the hero's inventory before handing it back to the level.
		inventory.items.Remove((InventoryItem)GetComponent(typeof(FlagBanner)));

		hero.levelCreator.AddToCurrentLevel(gameObject);

		var renderers = transform.GetComponentsInChildren(typeof(SpriteRenderer));
		foreach (Component c in renderers) {
			if (c.gameObject.name != "Shadow") {
				((SpriteRenderer)c.gameObject.GetComponent(typeof(SpriteRenderer))).sortingLayerID = 9;
			}
		}

		transform.rotation = Quaternion.identity;
		transform.localScale = new Vector3(0.5f, 0.5f, 1);

		rigidbody2D.isKinematic = false;
		((PolygonCollider2D)GetComponent(typeof(PolygonCollider2D))).enabled = true;
		gameObject.layer = 12;

		if (!hasBeenTurnedIn) {
			interactionTrigger.enabled = true;
		}

		// Tosses the flag the way the hero faces, using the sign of localScale.x: a negative scale
		// gives -100 to -200 horizontally; the upward force is 50 to 150.
		rigidbody2D.AddForce(new Vector2(hero.transform.localScale.x < 0 ?
			Random.Range(-100f, -200f) :
			Random.Range(100f, 200f), Random.Range(50f, 150f)));

		var v3 = transform.localPosition;
		v3.z = -1;
		transform.localPosition = v3;
	}

	public override void ResetHeroArmPositions() {
		// Falls back to Hero.GetHero when no hero is assigned.
		if (!hero) hero = Hero.GetHero();

		float z = 90;
		var e1 = hero.rightArm.transform.localEulerAngles;
		e1.z = z;
		hero.rightArm.transform.localEulerAngles = e1;

		z = 150.6191f;
		e1 = hero.leftArm.transform.localEulerAngles;
		e1.z = z;
		hero.leftArm.transform.localEulerAngles = e1;

		z = -90;
		e1 = transform.localEulerAngles;
		e1.z = z;
		transform.localEulerAngles = e1;

		int heroArmScale = 1;
		var e2 = hero.leftArm.transform.localScale;
		e2.y = heroArmScale;
		hero.leftArm.transform.localScale = e2;

		transform.localPosition = localPosition;
	}

	public override void PlayReturnSpeech() {
		// Plays at 10% of the sfxLevel volume through the current room's speech source.
		var lc = !hero ? Hero.GetHero().levelCreator : hero.levelCreator;
		((LevelCreatorRoom)lc.currentLevelContainer.GetComponent(typeof(LevelCreatorRoom))).speechSource.PlayOneShot(
			returnSpeech, hero.ui.vm.sfxLevel * 0.1f
		);
	}
}
