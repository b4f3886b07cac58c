/*
 * Callers reach the scene's one PrefabMaster through GetPrefabMaster, which goes through the UI
 * hub. Blood splats and scorch marks both pass through CreateDecal, which flattens the position
 * onto z = 0, spins the copy and registers it with the level creator and the current room.
 * Explosion code hands the colliders it caught to PushRigidbodiesFromExplosion. That method
 * damages each creature at most once and pushes each rigidbody at most once, and it sends heroes
 * to DealExplosionDamageToHero, which either blocks the blast with the shield or applies the hit
 * and logs it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// The registry of prefabs the game instantiates (the scene wires them), blood splats and scorch marks,
// and the area damage of explosions and lightning.
[Serializable]
public class PrefabMaster : MonoBehaviour
{
	public GameObject antiStunPotion;
	public GameObject attackOfTheZaeriesRoom;
	public GameObject axe;
	public GameObject catLady;
	public GameObject creatureHealthBarGuiTexture;
	public GameObject creatureOnFire;
	public GameObject ctfRoom;
	public GameObject defaultHair;
	public GameObject defaultShield;
	public GameObject elevator;
	public GameObject elevatorDoor;
	public GameObject encampmentRoom;
	public GameObject exclamationMark;
	public GameObject finaleCutsceneController;
	public GameObject finaleManager;
	public GameObject finaleRoom;
	public GameObject forestRoom;
	public GameObject giveLaxativeToBiggunsCC;
	public GameObject goGetLaxativeFromTownCC;
	public GameObject guard;
	public GameObject healthPotion;
	public GameObject heroGotLaxativeCC;
	public GameObject humanCage;
	public GameObject hydraLairRoom;
	public GameObject invisibleCoinWall;
	public GameObject jazza;
	public GameObject jazzaLairBackground;
	public GameObject jazzaLairLights;
	public GameObject jazzaRoom;
	public GameObject jazzaWaypoint;
	public GameObject kidnappingBossRoom;
	public GameObject kidnappingCutsceneController;
	public GameObject kidnappingRoom;
	public GameObject laxative;
	public GameObject leaper;
	public GameObject levelUpStatue;
	public GameObject levelUpVial;
	public GameObject lockedBlock;
	public GameObject mrBigguns;
	public GameObject newsParser;
	public GameObject pixelKittenBasket;
	public GameObject punisher;
	public GameObject questGiver;
	public GameObject rhinoCatBoss;
	public GameObject rhinoCat;
	public GameObject screenShotSaturdayRoom;
	public GameObject smallKey;
	public GameObject soulGroup;
	public GameObject timeFluxRoom;
	public GameObject treasureChest;
	public GameObject treasureHunterOutfit;
	public GameObject treasureShopRoom;
	public GameObject versionChecker;
	public GameObject versionia;
	public GameObject vialsRoom;
	public GameObject vsyncTerminal;
	public GameObject wanderingMerchant;
	public GameObject waypoint;
	/// <summary>
	/// The prefab CreateBloodSplat hands to CreateDecal; scorchMark below plays the same part for
	/// CreateScorchMark.
	/// </summary>
	public GameObject bloodSplat;
	public GameObject scorchMark;
	public List<GibContainer> commonGibContainers = new List<GibContainer>();

	public static PrefabMaster GetPrefabMaster()
	{
		MyUI ui = MyUI.GetUI();
		// Null when GetUI finds no /UI object, so callers must check the result before using it.
		return !ui ? null : ui.prefabMaster;
	}

	public virtual GameObject CreateBloodSplat(Vector3 position)
	{
		return CreateDecal(bloodSplat, position);
	}

	public virtual void CreateScorchMark(Vector3 position)
	{
		// The created decal is not returned here; use CreateDecal directly if the object is
		// needed.
		CreateDecal(scorchMark, position);
	}

	// A decal in the current room; the room fades out the oldest ones beyond the decal limit (LevelCreatorRoom.Update).
	public virtual GameObject CreateDecal(GameObject prefab, Vector3 position)
	{
		// z is forced to 0 so the decal lies on the play plane whatever depth the caller passes,
		// and a random 0–360° spin about z keeps repeated splats from looking identical.
		GameObject go = (GameObject)Instantiate(prefab, new Vector3(position.x, position.y, 0), Quaternion.Euler(0, 0, UnityEngine.Random.Range(0f, 360f)));
		LevelCreator lc = LevelCreator.GetLevelCreator();
		// Without a level creator the decal still exists but is added to no level and to no room's
		// decal list.
		if (lc)
		{
			lc.AddToCurrentLevel(go);
			Decal decal = (Decal)go.GetComponent(typeof(Decal));
			// The current container must carry a LevelCreatorRoom, since room is used without a
			// check; objects lacking a Decal component are added to the level but not to the
			// room's list.
			if (decal && lc.currentLevelContainer)
			{
				LevelCreatorRoom room = (LevelCreatorRoom)lc.currentLevelContainer.GetComponent(typeof(LevelCreatorRoom));
				decal.Init(room);
				// The Contains check keeps a decal from being listed twice in the room.
				if (!room.decals.Contains(decal))
				{
					room.decals.Add(decal);
				}
			}
		}
		return go;
	}

	// Area damage: monsters take it, heroes take it unless their shield blocks it, boss bodies take it through
	// their boss, and every body caught is pushed away from the source.
	public static void PushRigidbodiesFromExplosion(Collider2D[] colliders, GameObject source, int damage, Hero hero, bool armorPierce)
	{
		Vector3 sourcePosition = source.transform.position;
		// damaged records every Monster, Hero or boss already handled and pushed every rigidbody.
		// For example, a monster with two colliders in the array takes damage and a push on the
		// first one; on the second, every branch and the push check fail, so nothing more happens.
		List<Component> damaged = new List<Component>();
		List<Rigidbody2D> pushed = new List<Rigidbody2D>();
		foreach (Collider2D coll in colliders)
		{
			// Skips null entries and the exploding object's own collider.
			if (!coll || coll.gameObject == source)
			{
				continue;
			}
			Monster monster = (Monster)coll.GetComponent(typeof(Monster));
			Hero victim = (Hero)coll.GetComponent(typeof(Hero));
			BossBody bossBody = (BossBody)coll.GetComponent(typeof(BossBody));
			// The checks run in order, so a collider with a Monster is never handled as a hero or
			// boss body; a monster already recorded falls through to the hero and boss checks.
			if (monster && !damaged.Contains(monster))
			{
				damaged.Add(monster);
				// Dead monsters are still recorded and can still be pushed, but they get no text
				// and no damage.
				if (monster.isAlive)
				{
					Vector3 textPosition = monster.floatingTextSpawnPoint ? monster.floatingTextSpawnPoint.transform.position : monster.transform.position;
					// The text shows the damage passed in, not what DealDamage ends up dealing.
					FloatingText.CreateFloatingText(textPosition, FloatingText.FormatDamageForText(damage), Color.white, FloatingText.DamageDealtFontSize, hero);
					monster.DealDamage(damage, DamageImpactType.Explosion, source, armorPierce, hero);
				}
			}
			else if (victim && !damaged.Contains(victim))
			{
				damaged.Add(victim);
				DealExplosionDamageToHero(victim, source, damage);
			}
			else if (bossBody && !damaged.Contains(bossBody.boss))
			{
				// The boss itself is the key, so several body parts of one boss caught by one
				// blast cause only one hit.
				damaged.Add(bossBody.boss);
				bossBody.DealDamageAndStuff(damage, coll.transform.position, true, armorPierce);
			}

			Rigidbody2D body = coll.attachedRigidbody;
			// Kinematic bodies are never pushed; any other body is pushed once even if nothing on
			// it took damage.
			if (body && !body.isKinematic && !pushed.Contains(body))
			{
				pushed.Add(body);
				// The push is fixed: 350 sideways away from the source and 450 up, whatever the
				// distance or damage. For example, a body at x = 3 and a source at x = 5 gets
				// (-350, 450); equal x also goes left.
				body.AddForce(new Vector2(body.transform.position.x <= sourcePosition.x ? -350 : 350, 450));
			}
		}
	}

	/// <summary>
	/// Chooses a combat log name for the source, then either a shield block or a hit; when the hero
	/// can neither block nor take damage, nothing happens.
	/// </summary>
	public static void DealExplosionDamageToHero(Hero victim, GameObject source, int damage)
	{
		bool isLightning = source.GetComponent(typeof(LightningBoltGroup));
		// Rockets are named "Rocket Launcher", others by object name; flame balls and lightning
		// then replace this with their caster's coloured label.
		string sourceName = CombatLog.FormatStringWithColorTag(source.GetComponent(typeof(RocketLauncherRocket)) ? "Rocket Launcher" : source.name);
		if (source.GetComponent(typeof(FireMageFlameBall)))
		{
			sourceName = "<color=" + FireMage.fontColor + ">Fire Mage's Flame Ball</color>";
		}
		else if (isLightning)
		{
			sourceName = "<color=" + Conductor.fontColor + ">Conductor's Lightning</color>";
		}
		// The block check takes the source position, so blocking depends on where the blast came
		// from.
		if (victim.CanBlockExplosion(source.transform.position))
		{
			victim.ShakeScreen();
			victim.stats.shieldBlocks++;
			if (isLightning)
			{
				// Only lightning plays a block sound here.
				victim.ui.vm.PlaySoundEffect(victim.lightningBlockSound);
			}
			FloatingText.CreateFloatingText(victim.transform.position, "Blocked", Color.white, FloatingText.BlockedFontSize, victim);
			victim.ui.combatLog.AddEntryWithTextures("Your <color=" + Shield.fontColor + ">Shield</color> blocked " + sourceName + ".", victim.ui.combatLog.shieldTexture, null, null);
		}
		else if (victim.CanTakeDamage())
		{
			// Lightning is lightning damage, a Zaerie source is physical, and every other source,
			// rockets and flame balls included, is fire.
			ElementType element = isLightning ? ElementType.Lightning : source.GetComponent(typeof(Zaerie)) ? ElementType.Physical : ElementType.Fire;
			if (source.GetComponent(typeof(RocketLauncherRocket)))
			{
				victim.hitByRocketLauncher = true;
			}
			// Unlike the monster path, the text and log show the amount DealDamage returns.
			int dealt = victim.DealDamage(damage, element);
			victim.ui.prefabMaster.CreateBloodSplat(victim.transform.position);
			victim.ui.EmitBloodSplashAtPosition(victim.transform.position);
			Vector3 textPosition = victim.floatingTextSpawnPoint ? victim.floatingTextSpawnPoint.transform.position : victim.transform.position;
			FloatingText.CreateFloatingText(textPosition, FloatingText.FormatDamageForText(dealt), Color.white, FloatingText.HeroTookDamageFontSize, victim);
			victim.ui.combatLog.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor(sourceName + " blasted you for " + dealt + " damage."), victim.ui.combatLog.skullTexture, null, null);
		}
	}
}
