// The prefabs of the home town's trade and story, and the parts of the people's prefabs that their
// conversations use: souls and soul groups, the statue's souls, the old man's vials, the merchant's and
// Lady Tallowmere's conversation endings and events, the laxative, the flag and its room, the coin's pick-up;
// the story's cutscene controllers and rooms (kidnapping, Mr Bigguns' laxative, finale).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static class StoryPrefabs
	{
		public static void Build(MyUI ui, LevelCreator lc, Prefabs p, Hero hero)
		{
			PrefabMaster pm = ui.prefabMaster;
			GameObject explosion = SoulDoorExplosion(p);

			// A soul flies to the hero; at max souls a soul group follows the hero and the level-up explosion shows.
			Soul soul = ui.poolManager.soulPrefab.GetComponent<Soul>();
			soul.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;
			SoulLevelUpExplosion levelUp = p.Make<SoulLevelUpExplosion>("SoulLevelUpExplosion");
			levelUp.gameObject.AddComponent<AudioSource>();
			levelUp.circleA = Kit.Sprite(Kit.Go("CircleA", levelUp.transform), 20);
			levelUp.circleB = Kit.Sprite(Kit.Go("CircleB", levelUp.transform), 21);
			soul.levelUpExplosionPrefab = levelUp.gameObject;
			SoulGroup group = p.Make<SoulGroup>("SoulGroup");
			for (int i = 0; i < 5; i++)
			{
				GameObject groupSoul = Kit.Go("Soul" + (i + 1), group.transform, null, Mathf.Cos(i * 1.2566f) * 0.4f, Mathf.Sin(i * 1.2566f) * 0.4f);
				groupSoul.AddComponent<SoulGroupSoul>();
				Kit.Sprite(groupSoul, 15);
				group.souls.Add(groupSoul);
			}
			pm.soulGroup = group.gameObject;
			hero.soulGroupPoint.AddComponent<SoulGroupPoint>().hero = hero;
			ui.heroCollectablesInstructions.hero = hero;
			hero.soulsAreMaxedOutAudio = hero.gameObject.AddComponent<AudioSource>();
			hero.soulsAreMaxedOutAudio.clip = AudioClip.Create("SoulsAreMaxedOut", 88200, 1, 44100, false);
			Kit.Circle(ui.levelUpSoulExplosion.gameObject, 8, true);	// Slays the monsters it reaches.
			hero.passives.passiveTypes = new List<PassiveType>
			{
				PassiveType.CritChance, PassiveType.ExtraCoins, PassiveType.ExtraHealthDropChance, PassiveType.ExtraSouls,
				PassiveType.ReducedStunDuration, PassiveType.FireResistance, PassiveType.LightningResistance, PassiveType.PhysicalResistance,
				PassiveType.HealthOnHit, PassiveType.HealthRegen, PassiveType.ResistAll, PassiveType.AcidResistance, PassiveType.HealthOnKill,
			};

			// A sacrificed kitten bursts into gibs.
			GameObject kittenGibs = p.Make("KittenGibs");
			for (int i = 0; i < 3; i++)
			{
				GameObject gib = Kit.Go("Gib" + (i + 1), kittenGibs.transform, null, i * 0.2f - 0.2f, 0);
				Kit.Sprite(gib, 7);
				gib.AddComponent<Rigidbody2D>().gravityScale = 4;
				Kit.Circle(gib, 0.1f);
			}
			pm.pixelKittenBasket.GetComponent<PixelKittenBasket>().kittenPrefab.GetComponent<PixelKitten>().gibsPrefab = kittenGibs;

			// The demon statue sends red, green and purple souls: max health, attack power, a passive.
			LevelUpStatue statue = pm.levelUpStatue.GetComponent<LevelUpStatue>();
			statue.soulDoorExplosionPrefab = explosion;
			statue.redSoulPrefab = StatueSoul(p, "RedSoul", 1);
			statue.greenSoulPrefab = StatueSoul(p, "GreenSoul", 2);
			statue.purpleSoulPrefab = StatueSoul(p, "PurpleSoul", 3);

			// Old Man Mazaar's vials (red, green, purple) stand beside him; he gives the laxative from his conversation.
			// He keeps the way RoomCreator turns him, and his vials with him, until his soul door opens (SoulGroup.OpenDoor
			// then lets him face the hero).
			OldMan1 oldMan = lc.oldMan1Prefab.GetComponent<OldMan1>();
			oldMan.GetComponent<ObjectAlwaysFacesHero>().enabled = false;
			oldMan.soulDoorExplosionPrefab = explosion;
			pm.levelUpVial = Vial(p, statue);
			LevelUpVialType[] types = { LevelUpVialType.MaxHealth, LevelUpVialType.AttackPower, LevelUpVialType.Mystery };
			for (int i = 0; i < types.Length; i++)
			{
				GameObject vial = Vial(p, statue);
				vial.name = "LevelUpVial " + types[i];
				vial.transform.parent = oldMan.transform;
				vial.transform.localPosition = new Vector3(i == 0 ? 3.5f : -2 - i, 0, 0);	// Beyond the reach of his conversation.
				vial.GetComponent<LevelUpVial>().vialType = types[i];
				vial.GetComponent<LevelUpVial>().oldMan = oldMan;
				oldMan.vialsSpawned.Add(vial.GetComponent<LevelUpVial>());
			}
			GiveLaxativeToHero giveLaxative = oldMan.conversation.gameObject.AddComponent<GiveLaxativeToHero>();
			giveLaxative.oldMan = oldMan;
			giveLaxative.enabled = false;
			Laxative laxative = p.Make<Laxative>("Laxative");
			Kit.Sprite(laxative.gameObject, 16);
			laxative.gameObject.AddComponent<Rigidbody2D>().gravityScale = 4;
			pm.laxative = laxative.gameObject;
			HeroGotLaxativeCC gotLaxative = p.Make<HeroGotLaxativeCC>("HeroGotLaxativeCC");
			gotLaxative.anchor = Kit.Go("Anchor", gotLaxative.transform);
			gotLaxative.enabled = false;
			pm.heroGotLaxativeCC = gotLaxative.gameObject;
			HeroItemGet itemGet = hero.itemGet;
			itemGet.neck = hero.neck.AddComponent<CreatureNeck>();
			itemGet.neck.hero = hero;
			itemGet.rightArm = hero.rightArm;
			itemGet.leftArm = hero.leftArm;

			// The merchant shows his wares when the talk ends.
			Merchant merchant = pm.wanderingMerchant.GetComponent<Merchant>();
			ShowMerchantInventory showInventory = Kit.Child<ShowMerchantInventory>(merchant.conversation.transform, "ShowMerchantInventory");
			showInventory.merchant = merchant;
			merchant.conversation.ending = showInventory;

			// Lady Tallowmere heals, and rewards a turned-in flag with souls and a key.
			QuestGiver ladyT = pm.questGiver.GetComponent<QuestGiver>();
			Kit.Child<HealHero>(ladyT.conversation.transform, "HealHero");
			AwardSouls award = Kit.Child<AwardSouls>(ladyT.conversation.transform, "AwardSouls");
			award.soulsToAward = 10;
			award.soulPrefab = ui.poolManager.soulPrefab;

			// The coin is picked up by its trigger and sparkles.
			GameObject coin = ui.poolManager.coinPrefab;
			Kit.Circle(coin, 0.6f, true);
			CoinPickupSparkles sparkles = p.Make<CoinPickupSparkles>("CoinPickupSparkles");
			sparkles.circleGradient = Kit.Sprite(sparkles.gameObject, 9);
			coin.GetComponent<Coin>().pickupSparklesPrefab = sparkles.gameObject;

			pm.ctfRoom = CtfRoom(p, Flag(p));

			// The story's cutscenes play in the UI's cutscene; the speaker jumps as it talks.
			ui.cutscene.rigidbodyJumper = ui.cutscene.gameObject.AddComponent<CutsceneRigidbodyJumper>();

			// The kidnapping: walking up to Lady Tallowmere and Mr Bigguns in the dungeon, a leaper snatches her away.
			Kidnapping kidnapping = p.Make<Kidnapping>("KidnappingCutsceneController");
			kidnapping.anchor = Kit.Go("Anchor", kidnapping.transform);
			kidnapping.trigger = Kit.Child<KidnappingTrigger>(kidnapping.transform, "KidnappingTrigger");
			kidnapping.trigger.cutsceneController = kidnapping;
			Kit.Circle(kidnapping.trigger.gameObject, 6, true);
			kidnapping.enabled = false;
			pm.kidnappingCutsceneController = kidnapping.gameObject;
			pm.kidnappingRoom = StoryRoom(p, "KidnappingRoom", LevelCreatorRoomPrefab.KidnappingRoom, "KidnappingScene");
			QuestGiver ladyTPrefab = pm.questGiver.GetComponent<QuestGiver>();
			GameObject shoulders = Kit.Go("Shoulders", ladyTPrefab.transform, null, 0, 0.3f);
			KidnappingThrashing thrashing = ladyTPrefab.gameObject.AddComponent<KidnappingThrashing>();
			thrashing.leftArm = Kit.Go("LeftArm", shoulders.transform, null, -0.3f, 0).transform;
			thrashing.rightArm = Kit.Go("RightArm", shoulders.transform, null, 0.3f, 0).transform;
			thrashing.enabled = false;
			foreach (LeaperBlade blade in pm.leaper.GetComponentsInChildren<LeaperBlade>(true))
				if (!blade.GetComponent<SpriteRenderer>()) Kit.Sprite(blade.gameObject, 6);	// the cutscene sorts the blades' sprites
			if (!pm.leaper.transform.Find("TalkingPoint"))
			{
				TalkingPoint leaperTalkingPoint = Kit.Child<TalkingPoint>(pm.leaper.transform, "TalkingPoint", 0, 1.5f);
				leaperTalkingPoint.character = pm.leaper;
				leaperTalkingPoint.vocalSource = leaperTalkingPoint.gameObject.AddComponent<AudioSource>();
			}

			// Lady Tallowmere's triggers: the cage's lock, and the finale's "Investigate".
			foreach (GameObject ladyTTrigger in new[] { ladyTPrefab.cageUnlockTrigger, ladyTPrefab.finaleTrigger })
			{
				ladyTTrigger.tag = ladyTTrigger.name;
				ladyTTrigger.layer = Kit.InteractionLayer;
				Kit.Box(ladyTTrigger, 3, 3, true);
			}

			// The finale: Lady Tallowmere and Old Man Mazaar at the top of the finale room; investigating her starts
			// the last cutscene, then the waves of monsters.
			FinaleCC finale = p.Make<FinaleCC>("FinaleCutsceneController", "FinaleCC");
			finale.anchor = Kit.Go("Anchor", finale.transform);
			finale.enabled = false;
			pm.finaleCutsceneController = finale.gameObject;
			FinaleManager finaleManager = p.Make<FinaleManager>("FinaleManager", "FinaleManager");
			for (int i = 0; i < 6; i++) finaleManager.monsterPrefabs.Add(lc.monsterPrefabs[i % lc.monsterPrefabs.Count]);
			pm.finaleManager = finaleManager.gameObject;
			pm.finaleRoom = StoryRoom(p, "FinaleRoom", LevelCreatorRoomPrefab.Finale, "FinaleRoom");

			// After the kidnapping: Lady Tallowmere in a cage high in the boss room, Mr Bigguns below it with the
			// leaper's remains; investigating Mr Bigguns starts the cutscene that sends the hero home for a laxative.
			GameObject cage = p.Make("HumanCage");
			GameObject theCage = Kit.Go("TheCage", cage.transform, "Block", 0, -2);	// hangs below the ceiling; no body: she jumps out of it
			Kit.Sprite(theCage, 3);
			pm.humanCage = cage;
			GoGetLaxativeFromTownCC goGetLaxative = p.Make<GoGetLaxativeFromTownCC>("GoGetLaxativeFromTownCC", "GoGetLaxativeFromTownCC");
			goGetLaxative.anchor = Kit.Go("Anchor", goGetLaxative.transform);
			GameObject trigger = Kit.Go("Trigger", goGetLaxative.transform, "MrBigguns");
			trigger.layer = Kit.InteractionLayer;
			goGetLaxative.trigger = Kit.Box(trigger, 4, 3, true);
			trigger.AddComponent<GoGetLaxativeFromTownCCTrigger>();
			goGetLaxative.enabled = false;
			pm.goGetLaxativeFromTownCC = goGetLaxative.gameObject;
			// Back with the laxative: Mr Bigguns' bobbing head, once seen, readies the cutscene of giving it to him.
			RhinoCat bigguns = pm.rhinoCat.GetComponent<RhinoCat>();
			bigguns.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;	// leaps in the cutscenes
			RhinoCatHead head = Kit.Child<RhinoCatHead>(bigguns.transform, "Head", 0.3f, 1.2f);
			Kit.Sprite(head.gameObject, 7);
			head.mrBigguns = bigguns;
			head.duration = 0.6f;
			head.yUp = 1.3f;
			head.yDown = 1.2f;
			bigguns.head = head.gameObject;
			GiveLaxativeToBiggunsCC giveToBigguns = p.Make<GiveLaxativeToBiggunsCC>("GiveLaxativeToBiggunsCC");
			giveToBigguns.anchor = Kit.Go("Anchor", giveToBigguns.transform);
			giveToBigguns.enabled = false;
			pm.giveLaxativeToBiggunsCC = giveToBigguns.gameObject;
			pm.kidnappingBossRoom = StoryRoom(p, "KidnappingBossRoom", LevelCreatorRoomPrefab.KidnappingBoss, "KidnappingBossRoom");
		}

		// Capture the flag: a room of the dungeon where Lady Tallowmere's flag lies.
		static GameObject CtfRoom(Prefabs p, GameObject flag)
		{
			LevelCreatorRoom room = Room(p, "CtfRoom", LevelCreatorRoomPrefab.CTF);
			room.monstersToSpawn = new Vector2(1, 1);
			room.requiredObjects.Add(flag);
			return room.gameObject;
		}

		// A room of the story: its set piece placed by the room creator from a placeholder of that tag, before the
		// passages, so that the exit lands at the far end of what the set piece builds.
		static GameObject StoryRoom(Prefabs p, string name, LevelCreatorRoomPrefab prefab, string tag)
		{
			LevelCreatorRoom room = Room(p, name, prefab);
			room.requiredObjects.Insert(0, p.Make(tag + "Placeholder", tag));
			return room.gameObject;
		}

		// A drunken-walk room entered from the left and left by the right.
		static LevelCreatorRoom Room(Prefabs p, string name, LevelCreatorRoomPrefab prefab)
		{
			GameObject go = p.Make(name);
			AudioSource music = go.AddComponent<AudioSource>();
			music.loop = true;
			LevelCreatorRoom room = go.AddComponent<LevelCreatorRoom>();
			room.prefab = prefab;
			room.roomType = LevelCreatorRoomType.DrunkenWalk;
			room.roomName = "";
			room.speechSource = music;
			room.subtitleTextColor = Color.white;
			room.subtitleBackgroundColor = new Color(0, 0, 0, 0.5f);
			foreach (LevelCreatorPassageSide side in new[] { LevelCreatorPassageSide.Left, LevelCreatorPassageSide.Right })
			{
				LevelCreatorPassage passage = p.Make<LevelCreatorPassage>("Passage " + side, "Passage");
				passage.side = side;
				passage.createSisterPassageFromPreviousRoom = side == LevelCreatorPassageSide.Left;
				room.requiredObjects.Add(passage.gameObject);
			}
			return room;
		}

		static GameObject SoulDoorExplosion(Prefabs p)
		{
			SoulDoorExplosion explosion = p.Make<SoulDoorExplosion>("SoulDoorExplosion");
			explosion.gameObject.AddComponent<AudioSource>();
			explosion.circleA = Kit.Sprite(Kit.Go("CircleA", explosion.transform), 20);
			explosion.circleB = Kit.Sprite(Kit.Go("CircleB", explosion.transform), 21);
			return explosion.gameObject;
		}

		static GameObject StatueSoul(Prefabs p, string name, int soulType)
		{
			LevelUpStatueSoul soul = p.Make<LevelUpStatueSoul>(name);
			soul.soulType = soulType;
			soul.speed = 2;
			soul.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;
			return soul.gameObject;
		}

		// A vial on a stand: the hero drinks it through a straw.
		static GameObject Vial(Prefabs p, LevelUpStatue statue)
		{
			LevelUpVial vial = p.Make<LevelUpVial>("LevelUpVial", "LevelUpVial", Kit.InteractionLayer);
			Kit.Sprite(vial.gameObject, 4);
			Kit.Box(vial.gameObject, 1, 3, true);
			vial.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
			vial.state = LevelUpVialState.Idle;
			vial.vialType = LevelUpVialType.MaxHealth;
			vial.cork = Kit.Go("Cork", vial.transform, null, 0, 0.7f);
			Kit.Sprite(vial.cork, 5);
			vial.cork.AddComponent<LevelUpVialCork>();
			vial.straw = Kit.Go("Straw", vial.transform, null, 0, 1.2f);
			Kit.Sprite(vial.straw, 6);
			vial.straw.SetActive(false);
			vial.strawTopPoint = Kit.Go("StrawTopPoint", vial.straw.transform, null, 0, 0.6f);
			vial.strawTop = Kit.Go("StrawTop", vial.transform, null, 0, 1.8f);
			Kit.Sprite(vial.strawTop, 6);
			vial.strawTop.SetActive(false);
			vial.strawInsertionPoint = Kit.Go("StrawInsertionPoint", vial.transform, null, 0, 1.5f);
			vial.liquidHearts = Liquid(vial, "LiquidHearts");
			vial.liquidAttackPower = Liquid(vial, "LiquidAttackPower");
			vial.liquidMystery = Liquid(vial, "LiquidMystery");
			vial.heartBubbles = Bubbles(vial, "HeartBubbles");
			vial.attackPowerBubbles = Bubbles(vial, "AttackPowerBubbles");
			vial.mysteryBubbles = Bubbles(vial, "MysteryBubbles");
			vial.redSoulPrefab = statue.redSoulPrefab;
			vial.greenSoulPrefab = statue.greenSoulPrefab;
			vial.purpleSoulPrefab = statue.purpleSoulPrefab;
			return vial.gameObject;
		}

		static GameObject Liquid(LevelUpVial vial, string name)
		{
			GameObject liquid = Kit.Go(name, vial.transform);
			Kit.Sprite(liquid, 5);
			liquid.SetActive(false);
			return liquid;
		}

		static ParticleSystem Bubbles(LevelUpVial vial, string name)
		{
			ParticleSystem bubbles = Kit.Child<ParticleSystem>(vial.transform, name, 0, 0.5f);
			bubbles.gameObject.SetActive(false);
			return bubbles;
		}

		// Lady Tallowmere's flag: lies on the floor (layer 12) with an interaction trigger until a hero carries it.
		static GameObject Flag(Prefabs p)
		{
			FlagBanner flag = p.Make<FlagBanner>("FlagBanner", "FlagBanner", 12);
			flag.gameObject.AddComponent<Rigidbody2D>().gravityScale = 4;
			PolygonCollider2D body = flag.gameObject.AddComponent<PolygonCollider2D>();
			body.points = new[] { new Vector2(-0.3f, -1.2f), new Vector2(0.3f, -1.2f), new Vector2(0.3f, 1.2f), new Vector2(-0.3f, 1.2f) };
			flag.flagSpriteRenderer = Kit.Sprite(Kit.Go("Flag", flag.transform, null, 0, 0.8f), 12);
			Kit.Sprite(Kit.Go("Shadow", flag.transform), 11);
			GameObject trigger = Kit.Go("InteractionTrigger", flag.transform, "FlagBanner");
			trigger.layer = Kit.InteractionLayer;
			flag.interactionTrigger = Kit.Box(trigger, 2, 3, true);
			flag.localPosition = new Vector3(0.2f, 0.55f, 0);
			flag.armToUse = ArmToUse.Right;
			flag.gameObject.AddComponent<MassiveGuiPanelItemVars>().itemName = "Lady Tallowmere's Flag";
			return flag.gameObject;
		}
	}
}
