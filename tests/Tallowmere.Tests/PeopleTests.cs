using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Tallowmere.Tests
{
	// The home town's people, trade and story: conversations, the merchant, souls and the demon statue, vials,
	// kittens, the flag, coins, chests, punishments, and the rules they rest on.
	public class PeopleTests : World
	{
		// The hero walks up to something of the home town (by its prefab's name) and presses E.
		static void Interact(Hero hero, string name)
		{
			StandAt(hero, GameObject.Find(name + "(Clone)").transform.position);
			Press(KeyCode.E);
		}

		/// <summary>
		/// A few frames let the interaction trigger see the hero before a key is pressed.
		/// </summary>
		static void StandAt(Hero hero, Vector3 position)
		{
			hero.transform.position = position;
			Frames(3);
		}

		// Reads each speech bubble once it is typed out and presses a key for the next, to the conversation's end.
		static List<string> Listen(Hero hero)
		{
			List<string> heard = new List<string>();
			// At most 20 bubbles, so a talk that never ends cannot hang the test. 90 frames let
			// each bubble finish typing.
			for (int i = 0; i < 20 && hero.currentConversation; i++)
			{
				Frames(90);
				if (hero.cutsceneController) break;	// an event of the talk started a cutscene
				SpeechBubble bubble = Object.FindObjectOfType<SpeechBubble>();
				if (bubble) heard.Add(bubble.text.text);
				Press(KeyCode.Space);
			}
			// Frames for the last sentence's event to run before the caller checks it.
			Frames(30);
			return heard;
		}

		static List<string> MenuItems(Hero hero)
		{
			return hero.ui.massiveGui.currentCategory.items.Select(i => i.text.text).ToList();
		}

		static int Potions(Hero hero)
		{
			return hero.inventory.items.OfType<HealthPotion>().Sum(p => p.quantity);
		}

		// J28: the hero talks to Lady Tallowmere: her words type out, a key brings the next, her healing event runs.
		[Fact]
		public void TalkingToLadyTallowmereTypesHerWordsAndHealsTheHero()
		{
			Hero hero = Home();
			hero.health = 40;
			Interact(hero, "LadyTallowmere");
			Frames(2);
			SpeechBubble bubble = Object.FindObjectOfType<SpeechBubble>();
			// Two frames after the press only the first letters are typed. A length of 1 to 10
			// proves the words type out rather than appear whole.
			Assert.InRange(bubble.text.text.Length, 1, 10);
			Assert.StartsWith(bubble.text.text, "Hello, hero!  I am Lady Tallowmere.");
			List<string> heard = Listen(hero);
			Assert.Equal(new[] { "Hello, hero!  I am Lady Tallowmere.", "The dungeon below is a dangerous place.", "Come back to me whenever you are hurt, and I shall heal you.", "You look hurt.", "Let me heal your wounds." }, heard);
			// The healing event restores health from 40 to the full 100.
			Assert.Equal(100, hero.health);
			Assert.Contains(Log(hero), e => e.StartsWith("You were healed by"));
			Assert.Null(hero.currentConversation);
		}

		// J29: the merchant's talk ends in his menu; a potion bought for 100 coins, one sold back for 40.
		[Fact]
		public void TheMerchantSellsAPotionAndBuysOneBackForFortyPercent()
		{
			Hero hero = Home();
			hero.GiveCoins(1000);
			int potions = Potions(hero);
			Interact(hero, "WanderingMerchant");
			Assert.Equal(new[] { "Care to see my wares?", "Only the finest goods." }, Listen(hero));
			MassiveGui gui = hero.ui.massiveGui;
			Assert.True(gui.gameObject.activeSelf);
			// Item texts may carry white colour tags. They are stripped so only the words are
			// compared.
			Assert.Equal(new[] { "Buy...", "Sell...", "Leave" }, MenuItems(hero).Select(t => t.Replace("<color=#ffffff>", "").Replace("</color>", "")));
			Press(KeyCode.Return);
			Frames(10);
			Assert.Contains("Health Potion", MenuItems(hero)[0]);
			Assert.Contains("Purchase for 100 Coins", gui.rightPanel.text.text);
			Press(KeyCode.Return);
			Frames(10);
			Assert.Equal("Purchase complete.", gui.alert.text.text);
			// 1000 - 100 = 900 coins and one more potion.
			Assert.Equal((900, potions + 1), (hero.coins, Potions(hero)));
			Press(KeyCode.Escape);
			Press(KeyCode.S);
			Press(KeyCode.Return);
			Frames(10);
			Assert.Contains(MenuItems(hero), t => t.Contains("Treasure Hunter Outfit"));
			Press(KeyCode.W);	// up from the first item: the last, the potions
			Assert.Contains("Sell one for 40 Coins", gui.rightPanel.text.text);
			Press(KeyCode.Return);
			Frames(10);
			Assert.Equal("Transaction complete.", gui.alert.text.text);
			// 40 is 40% of the 100 paid, so 900 + 40 = 940, with the potion count back where it
			// started.
			Assert.Equal((940, potions), (hero.coins, Potions(hero)));
		}

		// J32; with all nine sacrificed the basket offers no more, in this run and in the resumed one.
		[Fact]
		public void SacrificingAKittenGivesTenMaxHealthAndIsCounted()
		{
			Hero hero = Home();
			PixelKittenBasket basket = GameObject.Find("PixelKittenBasket(Clone)").GetComponent<PixelKittenBasket>();
			Assert.Equal(9, basket.topRowKittens.Count + basket.bottomRowKittens.Count);
			Interact(hero, "PixelKittenBasket");
			Frames(150);
			Assert.Equal(8, basket.topRowKittens.Count + basket.bottomRowKittens.Count);
			// 100 + 10 max health. Health rises with it to 110.
			Assert.Equal((110, 110, 1), (hero.maxHealth, hero.health, hero.kittensSacrificed));
			Assert.Contains("You sacrificed a kitten and gained +10 maximum health.", Log(hero));
			for (int i = 0; i < 20 && hero.kittensSacrificed < 9; i++) { Press(KeyCode.E); Frames(30); }
			// Nine kittens: 100 + 9 * 10 = 190.
			Assert.Equal((190, 9), (hero.maxHealth, hero.kittensSacrificed));
			// With the basket empty, no interaction is offered.
			Assert.False(hero.interactionText.gameObject.activeSelf);
			EnterPassage(hero, LevelCreatorPassageSide.Right);
			EnterPassage(hero, LevelCreatorPassageSide.Right);	// the run is saved

			// A new run resumed from the save. The sacrifices and their max health must carry
			// over.
			hero = Home();
			Interact(hero, "PixelKittenBasket");
			Assert.False(hero.interactionText.gameObject.activeSelf);
			Assert.Equal((190, 9), (hero.maxHealth, hero.kittensSacrificed));
		}

		// J30: the souls of a full bar level the hero up into a soul group; the statue turns it into max health,
		// attack power and a passive.
		[Fact]
		public void SoulsLevelTheHeroUpAndTheStatueTurnsTheSoulGroupIntoStats()
		{
			Hero hero = Home();
			hero.health = 50;
			int maxSouls = hero.maxSouls;
			Monster leaper = Spawn(hero, "Leaper", -2);	// the level-up's blast slays it; its soul comes to the hero
			// maxSouls souls fill the bar exactly. They are placed 0.1 apart beside the hero so
			// each is collected.
			for (int i = 0; i < maxSouls; i++) hero.ui.poolManager.PutSoulAtPosition(hero.transform.position + new Vector3(2 + i * 0.1f, 1, 0), hero);
			Frames(120);
			// The leaper's soul arrives after the level-up, so one soul is left. The level-up also
			// brought health from 50 to 100.
			Assert.Equal((2, 1, maxSouls + Hero.maxSoulsIncrement, 100, 1), (hero.level, hero.souls, hero.maxSouls, hero.health, hero.soulGroups.Count));
			Assert.False(leaper);
			Assert.Contains("You have earned enough souls to level up!  Find a demon statue to activate.", Log(hero));
			int maxHealth = hero.maxHealth, damage = hero.baseDamage;
			Interact(hero, "LevelUpStatue");
			Frames(900);
			Assert.Empty(hero.soulGroups);
			// The statue's max health gain lies between 3 and 10.
			Assert.InRange(hero.maxHealth - maxHealth, 3, 10);
			Assert.InRange(hero.baseDamage - damage, 3, 6);
			Assert.Contains(Log(hero), e => e.StartsWith("You gained +") && e.Contains("Max Health"));
			Assert.Contains(Log(hero), e => e.StartsWith("You gained +1 Base Damage"));
			Assert.Equal(1, hero.soulGroupsTurnedIn);
		}

		// J31: the hero walks from the red vial past Old Man Mazaar to the green one and drinks it: attack power raised.
		[Fact]
		public void TheHeroWalksFromTheRedVialToTheGreenOneAndDrinksIt()
		{
			Hero hero = Home();
			LevelUpVial red = Object.FindObjectsOfType<LevelUpVial>().First(v => v.vialType == LevelUpVialType.MaxHealth);
			LevelUpVial green = Object.FindObjectsOfType<LevelUpVial>().First(v => v.vialType == LevelUpVialType.AttackPower);
			float x = green.transform.position.x;
			StandAt(hero, red.transform.position);
			// At the red vial the hero is offered that vial first. Only after the walk is the
			// green one in reach.
			Assert.EndsWith("Consume", hero.interactionText.guiText.text);
			Engine.Press(KeyCode.D);
			// Checked every frame and stopped 0.3 short of the green vial, at most 120 frames. D
			// stays held from Engine.Press to Engine.Release.
			for (int i = 0; i < 120 && hero.transform.position.x < x - 0.3f; i++) Frames(1);
			Engine.Release(KeyCode.D);
			Frames(3);
			int damage = hero.baseDamage;
			Press(KeyCode.E);
			Frames(400);
			Assert.True(green.hasBeenConsumed);
			// A green vial gives +1 to +3 attack power.
			Assert.InRange(hero.baseDamage, damage + 1, damage + 3);
			Assert.Contains("You gained +" + (hero.baseDamage - damage) + " attack power!", Log(hero));
		}

		// J33: the flag found in its room of the dungeon, picked up and carried home (by the waypoint of the room
		// before) to Lady Tallowmere: she awards souls and a key.
		[Fact]
		public void TheFlagTurnedInToLadyTallowmereEarnsSoulsAndAKey()
		{
			Hero hero = WalkToRoom("CTFRoomSequence", LevelCreatorRoomPrefab.CTF);
			FlagBanner flag = hero.levelCreator.currentLevelContainer.GetComponentInChildren<FlagBanner>();
			StandAt(hero, flag.transform.position);
			Assert.EndsWith("Pick up Lady Tallowmere's flag", hero.interactionText.guiText.text);
			Press(KeyCode.E);
			Frames(10);
			Assert.Same(flag, hero.inventory.equippedItem);
			EnterPassage(hero, LevelCreatorPassageSide.Left);
			StandAt(hero, hero.levelCreator.currentLevelContainer.GetComponentInChildren<Waypoint>().transform.position);
			for (int i = 0; i < 30 && !hero.GetComponent<HeroIsWaypointing>().enabled; i++) Press(KeyCode.E);	// again while a monster's hit makes him flinch
			Frames(240);	// the waypoint's journey
			int souls = hero.souls;
			Interact(hero, "LadyTallowmere");
			Assert.Equal(new[] { "My flag!  You found it!", "Please, take these souls as thanks.", "And a key, for your troubles.  Good luck!" }, Listen(hero));
			Frames(200);
			// The flag's reward is 10 souls and one small key.
			Assert.Equal((souls + 10, 1, 1), (hero.souls, hero.smallKeys, hero.flagsTurnedIn));
			Assert.True(flag.hasBeenTurnedIn);
		}

		// J34
		[Fact]
		public void CoinsTouchedAreGainedAndCounted()
		{
			Hero hero = Home();
			hero.ui.poolManager.PutCoinAtPosition(hero.transform.position + new Vector3(0, 1, 0), 5);
			Frames(30);
			Assert.Equal(5, hero.coins);
			Assert.Equal("You picked up <color=#fbd85a>5 Coins</color>.", Log(hero).Last());
			hero.ui.poolManager.PutCoinAtPosition(hero.transform.position + new Vector3(0, 1, 0), 1);
			Frames(30);
			Assert.Equal(6, hero.coins);
			// The logged number is the hero's coin total, not the pickup. After 5 coins, a 1-coin
			// pickup logs "6 Coins".
			Assert.Equal("You picked up <color=#fbd85a>6 Coins</color>.", Log(hero).Last());
		}

		// J35: the hero walks right to a chest that is not locked, holding a weapon, and opens it: the weapon shown in it lies
		// inert (its script off: nothing throws without a hero); taken into the inventory and equipped, it attacks and its
		// attributes are summed into the gear passives.
		[Fact]
		public void AChestOpensAndItsLootGoesToTheHero()
		{
			Hero hero = Home();
			TreasureChest chest = WalkRightTo(hero, room => room.GetComponentsInChildren<TreasureChest>().FirstOrDefault(c => !c.lockedByElite && !c.lockedByBoss && c.loot && c.loot.GetComponent<Weapon2>()));
			GameObject loot = chest.loot;
			EquipmentAttributes attributes = loot.GetComponent<EquipmentAttributes>();
			// The engine's stderr is swapped for a buffer. The finally block puts it back even
			// when an assert fails, and the buffer is read only after that.
			System.IO.TextWriter stderr = Console.Error;
			System.IO.StringWriter errors = new System.IO.StringWriter();
			Console.SetError(errors);	// the engine prints exceptions thrown in messages here
			try
			{
				StandAt(hero, chest.transform.position + new Vector3(0, 1.25f, 0));
				Assert.EndsWith("Open", hero.interactionText.guiText.text);
				Press(KeyCode.E);
				Frames(30);
				Assert.Equal(TreasureChestState.Open, chest.state);
				Assert.True(loot.activeInHierarchy && !loot.GetComponent<Weapon2>().enabled);	// shown in the open chest, inert
				Assert.Contains(attributes.equipmentName, hero.interactionText.guiText.text);	// "Take …", or "Equip …" when it is an upgrade
				Press(KeyCode.E);
				Frames(30);
				// With the loot taken the chest closes and holds nothing.
				Assert.Equal(TreasureChestState.Closed, chest.state);
				Assert.Null(chest.loot);
				Assert.Contains(Log(hero), e => e.Contains(attributes.equipmentName));
				Assert.Contains(loot.GetComponent<Weapon2>(), hero.inventory.items);
				hero.inventory.Equip(loot, true);
				// Gear without EquipmentAttributes reads as null and is dropped. The shield's base
				// damage counts with the weapon's.
				int sum = new[] { hero.shield.gameObject, hero.inventory.equippedItem.gameObject }.Select(g => g.GetComponent<EquipmentAttributes>()).Where(a => a)
					.SelectMany(a => a.attributes).Where(a => a.attributeType == EquipmentAttributeType.BaseDamage).Sum(a => a.amount);
				Assert.True(sum > 0);
				Assert.Equal(sum, hero.passives.gear_baseDamage);
				int attacks = hero.stats.attacksPerformed;
				Hold(KeyCode.Mouse0, 20);
				Frames(20);
				Assert.True(hero.stats.attacksPerformed > attacks);
			}
			finally { Console.SetError(stderr); }
			// Checked after stderr is restored, over everything the engine printed during the
			// test.
			Assert.DoesNotContain("Exception", errors.ToString());
		}

		// J38: a punishment toggled in the Punisher's menu is kept and its rule applies.
		[Fact]
		public void APunishmentChosenAtThePunisherApplies()
		{
			Hero hero = Home();
			Interact(hero, "Punisher");
			Assert.Equal(new[] { "Seeking a greater challenge, mortal?", "Choose your punishments before you descend." }, Listen(hero));
			// Her talk ends with the punishments menu open.
			Assert.Equal("Category_Punishments", hero.ui.massiveGui.currentCategory.name);
			Assert.Contains("No healing potions", MenuItems(hero)[0]);
			Press(KeyCode.Return);
			Frames(10);
			Assert.Equal("Punishment ACTIVATED.", hero.ui.massiveGui.alert.text.text);
			Assert.Contains("✓", MenuItems(hero)[0]);
			Assert.True(hero.ui.punisher.finalPunishments.NoHealingPotions());
			// The choice is kept in the prefs under this key. A later run reads it back from
			// there.
			Assert.Equal(1, PlayerPrefs.GetInt("Punishment_NoHealingPotions"));
		}
	
		// Conversation steps: what Lady Tallowmere says, and which event she runs, follow the hero's state and the punishments.
		[Fact]
		public void LadyTallowmereSaysWhatTheHeroNeeds()
		{
			Hero hero = Home();
			QuestGiver ladyT = hero.ui.homeTownManager.ladyT;
			// PrepFor… rewrites the sentences, so they are read fresh on every call.
			Func<string[]> words = () => ladyT.conversation.sentences.Select(x => x.words).ToArray();
			ladyT.PrepForHealing();
			Assert.Equal(new[] { "You look perfectly healthy to me!", "Take care down there." }, words());
			Assert.All(ladyT.conversation.sentences, x => Assert.Null(x.@event));
			hero.health = 10;
			ladyT.PrepForHealing();
			Assert.Equal(new[] { "You look hurt.", "Let me heal your wounds." }, words());
			Assert.IsType<HealHero>(ladyT.conversation.sentences[1].@event);
			ladyT.PrepForFlagTurnIn();
			// The flag turn-in has three sentences, with the souls awarded on the second.
			Assert.Equal(3, words().Length);
			Assert.IsType<AwardSouls>(ladyT.conversation.sentences[1].@event);
			Punishment forbidden = hero.ui.punisher.punishments.Find(x => x.type == PunishmentType.NoHealingFromLadyTallowmere);
			forbidden.isEnabled = true;
			hero.ui.punisher.finalPunishments.TogglePunishment(forbidden);
			ladyT.PrepForHealing();
			Assert.Equal(new[] { "I'm sorry, hero...", "The Punisher forbids me from healing you." }, words());
		}

		// Merchant prices: potions 100, anti-stun potions dearer with each room, equipment by rarity and attribute points
		// (+100 for weapons), half price at the jailed merchant.
		[Fact]
		public void MerchantPricesFollowRarityAndAttributePoints()
		{
			Hero hero = Home();
			PrefabMaster pm = hero.ui.prefabMaster;
			LevelCreator lc = hero.levelCreator;
			Assert.Equal(100, Merchant.GetPurchasePriceOfObject(pm.healthPotion, MerchantType.Home));
			// 120 for the first room, plus 20 for each room after it, counting rooms cleared in
			// the previous game. Three rooms in all give 120 + 2 * 20 = 160.
			Assert.Equal(120 + (lc.roomsCreated.Count + lc.roomsClearedInPreviousGame - 1) * 20, Merchant.GetPurchasePriceOfObject(pm.antiStunPotion, MerchantType.Home));
			Func<GameObject, GameObject> rarity3 = prefab =>
			{
				GameObject item = Object.Instantiate(prefab);
				EquipmentAttributes ea = item.AddComponent<EquipmentAttributes>();
				ea.rarity = 3;
				foreach (int amount in new[] { 3, 4, 5 }) ea.attributes.Add(new EquipmentAttribute { attributeType = EquipmentAttributeType.CritChance, amount = amount });
				return item;
			};
			// 3 + 4 + 5 = 12 attribute points at 20 each. The whole sum comes to 650 for a
			// rarity-3 shield.
			Assert.Equal(50 * 2 + 12 * 20 + 100 + 4 * 70 - 70, Merchant.GetPurchasePriceOfObject(rarity3(pm.defaultShield), MerchantType.Home));
			// The same attributes on an axe: 650 + 100 for a weapon = 750.
			Assert.Equal(750, Merchant.GetPurchasePriceOfObject(rarity3(pm.axe), MerchantType.Home));
			// The jailed merchant asks half: 750 / 2 = 375.
			Assert.Equal(375, Merchant.GetPurchasePriceOfObject(rarity3(pm.axe), MerchantType.Jail));
		}

		// Merchant stock: potions first, then priced equipment; punishments take out potions and force basic rarity.
		[Fact]
		public void MerchantStockFollowsThePunishments()
		{
			Hero hero = Home();
			Merchant merchant = hero.homeTownMerchant;
			// Unity's null check drops entries that are destroyed or unset. The indices below then
			// count only real stock.
			List<GameObject> stock = merchant.itemsForSale.FindAll(item => item);
			Assert.True(stock[0].GetComponent<HealthPotion>() && stock[1].GetComponent<AntiStunPotion>());
			Assert.All(stock.Skip(2), item => Assert.True(item.GetComponent<EquipmentAttributes>() && item.GetComponent<MerchantValue>()));
			foreach (PunishmentType type in new[] { PunishmentType.NoHealingPotions, PunishmentType.NoAntiStunPotions, PunishmentType.ItemRaritiesForcedToBasic })
			{
				Punishment punishment = hero.ui.punisher.punishments.Find(x => x.type == type);
				punishment.isEnabled = true;
				hero.ui.punisher.finalPunishments.TogglePunishment(punishment);
			}
			// The stock is rebuilt under the punishments just toggled.
			merchant.InitWithType(MerchantType.Home, hero);
			Frames(1);
			stock = merchant.itemsForSale.FindAll(item => item);
			Assert.NotEmpty(stock);
			// Every entry must carry EquipmentAttributes or this throws. So the check also proves
			// the potions were taken out of the stock.
			Assert.All(stock, item => Assert.Equal(1, item.GetComponent<EquipmentAttributes>().rarity));
		}

		// J36: random equipment of a rarity: that many attributes of distinct types, each worth rarity to twice the rarity,
		// a name of that rarity and its stars; a basic weapon gets +1 base damage.
		[Fact]
		public void RandomEquipmentHasTheAttributesNameAndStarsOfItsRarity()
		{
			Hero hero = Home();
			RarityNames names = hero.ui.prefabMaster.defaultShield.GetComponent<RarityNames>();
			// Index 0 is unused, so rarity 1 to 6 indexes these arrays directly.
			List<string>[] namesByRarity = { null, names.names1, names.names2, names.names3, names.names4, names.names5, names.names6 };
			string[] rarityNames = { null, "Basic", "Uncommon", "Fabled", "Rare", "Legendary", "Mythical" };
			for (int rarity = 1; rarity <= 6; rarity++)
			{
				EquipmentAttributes ea = Object.Instantiate(hero.ui.prefabMaster.defaultShield).AddComponent<EquipmentAttributes>();
				ea.AssignRandomAttributes(rarity, hero);
				Assert.Equal(rarity, ea.rarity);
				Assert.Equal(rarity, ea.attributes.Select(a => a.attributeType).Distinct().Count());
				// Each amount lies in rarity to twice the rarity; rarity 3 gives 3 to 6.
				Assert.All(ea.attributes, a => Assert.InRange(a.amount, rarity, 2 * rarity));
				Assert.DoesNotContain(ea.attributes, a => a.attributeType == EquipmentAttributeType.MaxHealth);	// not before the second room
				Assert.Contains(ea.equipmentName, namesByRarity[rarity]);
				Assert.Contains(">" + new string('★', rarity) + "<", ea.detailedDescription);
				Assert.Contains(rarityNames[rarity], ea.detailedDescription);
				// The condensed description has one line per attribute.
				Assert.Equal(rarity, ea.condensedDescription.Split('\n').Length);
			}
			EquipmentAttributes axe = Object.Instantiate(hero.ui.prefabMaster.axe).AddComponent<EquipmentAttributes>();
			axe.AssignRandomAttributes(1, hero);
			// A basic weapon's one attribute is this fixed +1 Base Damage.
			Assert.Equal("+1 Base Damage", axe.condensedDescription);
			Assert.Contains(axe.equipmentName, hero.ui.prefabMaster.axe.GetComponent<RarityNames>().names1);
		}

		// Loot to the hero by its kind: potions stack in the inventory, weapons join it, shields and outfits the equipment
		// (equipped when taken as an upgrade).
		[Fact]
		public void LootGoesToTheInventoryOrTheEquipmentByItsKind()
		{
			Hero hero = Home();
			PrefabMaster pm = hero.ui.prefabMaster;
			int potions = Potions(hero);
			TreasureChest.InitLootForHero(null, Object.Instantiate(pm.healthPotion), hero, false);
			Assert.Equal(potions + 1, Potions(hero));
			GameObject axe = Object.Instantiate(pm.axe);
			axe.AddComponent<EquipmentAttributes>().AssignRandomAttributes(2, hero);
			TreasureChest.InitLootForHero(null, axe, hero, false);
			Assert.Contains(axe.GetComponent<Weapon2>(), hero.inventory.items);
			Assert.NotSame(axe.GetComponent<Weapon2>(), hero.inventory.equippedItem);
			// Not equipped, the axe waits in the inventory inactive.
			Assert.False(axe.activeSelf);
			GameObject shield = Object.Instantiate(pm.defaultShield);
			shield.AddComponent<EquipmentAttributes>().AssignRandomAttributes(2, hero);
			TreasureChest.InitLootForHero(null, shield, hero, false);
			Assert.Contains(shield.GetComponent<Shield>(), hero.em.shields);
			Assert.NotSame(shield.GetComponent<Shield>(), hero.shield);
			GameObject outfit = Object.Instantiate(pm.treasureHunterOutfit);
			// Taken as an upgrade, the outfit is equipped at once.
			TreasureChest.InitLootForHero(null, outfit, hero, true);
			Assert.Same(outfit.GetComponent<Outfit>(), hero.outfit);
		}

		// The punishments chosen in an earlier visit are read back from the prefs; their rules answer the game's questions.
		[Fact]
		public void PunishmentsKeptInThePrefsRuleTheRun()
		{
			// Set before Home() so the run reads them as it starts.
			PlayerPrefs.SetInt("Punishment_NoRedLevelUpVials", 1);
			PlayerPrefs.SetInt("Punishment_EnemiesDealDoubleDamage", 1);
			Hero hero = Home();
			Punishments rules = hero.ui.punisher.finalPunishments;
			Assert.Equal(2, rules.activeCount);
			Assert.True(rules.NoRedLevelUpVials() && rules.EnemiesDealDoubleDamage());
			Assert.False(rules.NoHealingPotions() || rules.NoGreenLevelUpVials());
			// Two of the seventeen punishments are active.
			Assert.Equal("Punishments (2/17)", hero.ui.punisher.punishmentsCat.breadcrumbName);
			LevelUpVial red = Object.FindObjectsOfType<LevelUpVial>().First(v => v.vialType == LevelUpVialType.MaxHealth);
			StandAt(hero, red.transform.position);
			Assert.EndsWith("(Red vials not allowed)", hero.interactionText.guiText.text);
			Press(KeyCode.E);
			Frames(60);
			// The refused vial stays idle and max health stays at 100.
			Assert.Equal(LevelUpVialState.Idle, red.state);
			Assert.Equal(100, hero.maxHealth);
		}
	
		// Reads a cutscene's lines as a player does: a key finishes the typing, the next key brings the next line.
		static List<(string line, float cameraSize)> Watch(Hero hero)
		{
			CutsceneController controller = hero.cutsceneController;
			Cutscene cutscene = hero.ui.cutscene;
			List<(string, float)> lines = new List<(string, float)>();
			// -1 matches no sequence, so the first line is always read.
			int seen = -1;
			// At most 300 * 10 = 3000 frames.
			for (int i = 0; i < 300 && controller.isRunning; i++)
			{
				Frames(10);
				if (cutscene.isWritingDialogue)
				{
					// A key is pressed only after more than three letters have been typed.
					if (cutscene.substringPosition > 3) Press(KeyCode.Space);
				}
				else if (controller.sequence != seen)
				{
					seen = controller.sequence;
					// Empty black colour tags are stripped. A line left empty is not recorded.
					string line = cutscene.dialogue.text.Replace("<color=black></color>", "");
					if (line.Length > 0) lines.Add((line, cutscene.targetCameraSize));	// the size the camera zooms to
				}
				else if (!cutscene.isPlayingEvent) Press(KeyCode.Space);
			}
			Frames(150);	// the black screen, then the objective
			return lines;
		}

		// J37: the story after the kidnapping. In the boss room Mr Bigguns is investigated: Lady Tallowmere, caged, sends
		// the hero home for a laxative; Old Man Mazaar gives it; back in the boss room Mr Bigguns drinks it and turns boss.
		// J50: Mr Bigguns shoots his spikes at the hero; hits on his body hurt him and his death opens the chests, drops two
		// keys and marks him dead for the town. J37: with a key the hero unlocks the cage: Lady Tallowmere jumps down to the
		// floor and, talked to, mourns Mr Bigguns.
		[Fact]
		public void MrBiggunsSendsTheHeroHomeForALaxativeThenFightsAndHisDeathFreesLadyTallowmere()
		{
			Hero hero = WalkToRoom("KidnappingRoomSequence", LevelCreatorRoomPrefab.KidnappingBoss);
			HomeTownManager story = hero.ui.homeTownManager;
			GameObject bossRoom = hero.levelCreator.currentLevelContainer;
			GoGetLaxativeFromTownCC investigation = Object.FindObjectOfType<GoGetLaxativeFromTownCC>();
			Vector3 mrBiggunsSpot = investigation.trigger.transform.position;
			// From the room's entrance the hero heads for Mr Bigguns as a player does, hopping while below him: along
			// the corridor, up the shaft into the chamber; the exit lies beyond it.
			for (int i = 0; i < 200 && !(hero.interactionText.gameObject.activeSelf && hero.interactionText.guiText.text.EndsWith("Investigate")); i++)
			{
				KeyCode toward = hero.transform.position.x < mrBiggunsSpot.x ? KeyCode.D : KeyCode.A;
				Engine.Press(toward);
				// A hop every third step while he is below Mr Bigguns.
				if (hero.transform.position.y < mrBiggunsSpot.y && i % 3 == 0) Press(KeyCode.Space);
				Frames(5);
				Engine.Release(toward);
			}
			Assert.Same(bossRoom, hero.levelCreator.currentLevelContainer);
			// Mr Bigguns lies before the room's right exit, so he is reached without leaving the
			// room.
			Assert.True(mrBiggunsSpot.x < Passage(hero, LevelCreatorPassageSide.Right).fadeToBlack.transform.position.x);
			Assert.EndsWith("Investigate", hero.interactionText.guiText.text);
			Press(KeyCode.E);
			var lines = Watch(hero);
			Assert.Equal(8, lines.Count);
			Assert.Equal(("Meow?", 6f), lines[0]);
			Assert.Equal(("Could you ask Ol' Mazaar if he has a laxative we could try?", 7f), lines[6]);
			Assert.True(story.biggunsNeedsLaxative);
			Assert.Equal("Return home and talk to Old Man Mazaar.", hero.ui.collectablesText.instructionsText.text);
			// After the cutscene the camera follows the hero again.
			Assert.Same(hero.transform, hero.ui.cameraContainer.target.transform.parent);

			// Home by the waypoint of the room before, and back.
			EnterPassage(hero, LevelCreatorPassageSide.Left);
			Waypoint far = hero.levelCreator.currentLevelContainer.GetComponentInChildren<Waypoint>();
			StandAt(hero, far.transform.position);
			Press(KeyCode.E);
			Frames(240);	// the waypoint's journey
			Assert.False(story.ladyT.gameObject.activeSelf || story.mrBigguns.gameObject.activeSelf);	// kidnapped: the town shows neither
			Interact(hero, "OldMan1");
			Assert.Equal(new[] { "...  Mr Bigguns needs a laxative?", "Again?", "What's he eaten this time?", "...  Oh bother, nevermind.", "Give this elixir to him; usually does the trick." }, Listen(hero));
			Assert.Equal(new[] { "You got the laxative!", "Hopefully this will help Mr Bigguns." }, Watch(hero).Select(l => l.line));
			Assert.True(story.heroHasLaxativeForBigguns);
			Assert.Equal("Give the laxative to Mr Bigguns.", hero.ui.collectablesText.instructionsText.text);

			// The home town's waypoint, which leads back to the room left.
			StandAt(hero, hero.ui.waypointManager.waypointA.transform.position);
			Press(KeyCode.E);
			Frames(240);	// the waypoint's journey
			Assert.Same(far.transform.parent.gameObject, hero.levelCreator.currentLevelContainer);
			EnterPassage(hero, LevelCreatorPassageSide.Right);
			Assert.Same(bossRoom, hero.levelCreator.currentLevelContainer);
			RhinoCat bigguns = hero.levelCreator.currentLevelContainer.GetComponentsInChildren<RhinoCat>().First();
			StandAt(hero, bigguns.conversation.transform.position);
			Frames(60);	// the camera shows him
			Assert.EndsWith("Administer laxative", hero.interactionText.guiText.text);
			Press(KeyCode.E);
			lines = Watch(hero);
			Assert.Equal(7, lines.Count);
			Assert.Equal("Oh no, not again...", lines[6].line);
			RhinoCatBoss boss = hero.levelCreator.currentLevelContainer.GetComponentInChildren<RhinoCatBoss>();	// the boss fight begins
			Assert.False(story.biggunsNeedsLaxative || story.heroHasLaxativeForBigguns);
			QuestGiver ladyT = investigation.ladyT;
			Assert.Equal("Mr Bigguns, no!  Be a good kitty!", ladyT.conversation.sentences[0].words);
			Frames(60);
			Assert.Equal(hero.levelCreator.biggunsStats.health, boss.maxHealth);

			// He picks a leap or his spikes at random, and answers each raised shield with his next pick.
			for (int i = 0; i < 20 && !Logged(hero, "Mr Bigguns' Pointy Spike</color> thwacked you"); i++) { Press(KeyCode.RightArrow); Frames(28); }
			Assert.True(Logged(hero, "Mr Bigguns' Pointy Spike</color> thwacked you"));
			TreasureChest chest = boss.treasureChests.First();
			// The body takes all but 1 health, so the chest stays locked until the head's hit of 5
			// kills him.
			boss.body.GetComponent<RhinoCatBossBody>().DealDamageAndStuff(boss.maxHealth - 1, boss.body.transform.position, true, false);
			Assert.True(boss.health == 1 && chest.lockedByBoss);
			boss.head.GetComponent<RhinoCatBossBody>().DealDamageAndStuff(5, boss.head.transform.position, true, false);
			Frames(2);
			Assert.False(boss.isAlive || chest.lockedByBoss);
			Assert.True(story.biggunsIsDead && story.ladyTIsCaged && ladyT.cageUnlockTrigger.activeSelf);
			Assert.Contains("Mr Bigguns has been slain!", Log(hero));
			Frames(120);	// his two keys fly and land
			int keys = hero.smallKeys;
			foreach (SmallKey key in Object.FindObjectsOfType<SmallKey>())
			{
				// 2 units left of the key and 0.6 up, so walking right meets it.
				StandAt(hero, key.transform.position + new Vector3(-2, 0.6f, 0));
				Hold(KeyCode.D, 20);	// the hero walks into it
			}
			// Both of his keys are gained.
			Assert.Equal(keys + 2, hero.smallKeys);
			StandAt(hero, ladyT.cageUnlockTrigger.transform.position + new Vector3(1.2f, 0, 0));	// jumping up beside the cage
			Assert.EndsWith("Unlock", hero.interactionText.guiText.text);
			Press(KeyCode.E);
			Frames(150);
			// Unlocking the cage spends one of the two.
			Assert.Equal(keys + 1, hero.smallKeys);
			Assert.True(story.ladyTHasEscapedFromCage && !story.ladyTIsCaged);
			Assert.InRange(ladyT.transform.position.x - ladyT.cageEscapeLandingPosition.x, -0.5f, 0.5f);
			// She may land up to 2 below the landing spot but not more than 0.5 above it.
			Assert.InRange(ladyT.transform.position.y - ladyT.cageEscapeLandingPosition.y, -2f, 0.5f);
			// Compared to two decimal places.
			Assert.Equal(0f, ladyT.GetComponent<Rigidbody2D>().velocity.y, 2);	// she stands on the floor
			StandAt(hero, ladyT.conversation.transform.position);
			Press(KeyCode.E);
			Assert.Equal(("Thank you, hero...  Poor Mr Bigguns...", 5.5f), Watch(hero)[0]);
			Assert.True(story.ladyTHasReturnedHomeFromCage && story.showLadyT);
		}
	
		// J37: the kidnapping. Walking up to Lady Tallowmere on her walk with Mr Bigguns, a leaper snatches her: the
		// cutscene's lines and camera zooms, she heals the hero first; afterwards she is caged and both are gone.
		[Fact]
		public void ALeaperKidnapsLadyTallowmere()
		{
			Hero hero = WalkToRoom("KidnappingRoomSequence", LevelCreatorRoomPrefab.KidnappingRoom);
			HomeTownManager story = hero.ui.homeTownManager;
			hero.health = 50;
			Assert.False(story.showLadyT || story.showMrBigguns);
			Kidnapping kidnapping = Object.FindObjectOfType<Kidnapping>();
			// 3 units left of the trigger, where the kidnapping starts.
			StandAt(hero, kidnapping.trigger.transform.position + new Vector3(-3, 0, 0));
			Assert.True(kidnapping.isRunning);
			var lines = Watch(hero);
			Assert.Equal(8, lines.Count);
			Assert.Equal(("Hello, hero!  I'm taking Mr Bigguns for a walk.", 6f), lines[0]);
			Assert.Equal(("Help!  Help me, hero!", 4.75f), lines[4]);
			// She heals the hero from 50 to 100 during the cutscene.
			Assert.Equal(100, hero.health);
			Assert.True(story.ladyTIsCaged);
			Assert.False(kidnapping.leaper || kidnapping.mrBigguns);
			Assert.Same(hero.transform, hero.ui.cameraContainer.target.transform.parent);
		}
	
		// J37: the finale. Investigating Lady Tallowmere at the top of the finale room: she and Old Man Mazaar quarrel,
		// then the first wave of the finale's monsters comes.
		[Fact]
		public void TheFinaleCutsceneBringsTheFinalWaves()
		{
			Hero hero = WalkToRoom("KidnappingRoomSequence", LevelCreatorRoomPrefab.Finale);
			FinaleCC finale = Object.FindObjectOfType<FinaleCC>();
			StandAt(hero, finale.ladyT.finaleTrigger.transform.position);
			Assert.EndsWith("Investigate", hero.interactionText.guiText.text);
			Press(KeyCode.E);
			var lines = Watch(hero);
			Assert.Equal(14, lines.Count);
			Assert.Equal(("Lady Tallowmere, you must reconsider...", 7f), lines[0]);
			Assert.Equal(("Enjoy your last breath.", 4.5f), lines[13]);
			Frames(60);
			// The finale's first wave is six monsters.
			Assert.Equal(6, hero.levelCreator.currentLevelContainer.GetComponentsInChildren<Monster>().Count(m => m.isForFinale));
		}
	}
}
