using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tallowmere.Tests
{
	// Monsters, traps, bosses, the hero's hurt and death, and the feedback of a hit (J46-J50, J52).
	public class MonsterTests : World
	{
		/// <summary>
		/// Drops are measured as the difference between two counts of live objects, taken before
		/// and after.
		/// </summary>
		static int Count<T>() where T : Component { return UnityEngine.Object.FindObjectsOfType<T>().Length; }

		// J48: each kind of monster sees the hero and hurts them in its own way (flail, bottle, flame ball, blades,
		// buzzsaw, lightning), each with its line in the combat log.
		[Theory]
		[InlineData("FlailKnight", "Flail Knight's Flail")]
		[InlineData("Ogre", "Ogre's Stun Bottle")]
		[InlineData("FireMage", "Fire Mage's Flame Ball</color> blasted you")]
		[InlineData("Leaper", "Leaper's Blades")]
		[InlineData("Zaerie", "Zaerie's Buzzsaw")]
		[InlineData("Conductor", "Conductor's Lightning</color> blasted you")]
		public void EachMonsterSeesTheHeroAndAttacksInItsOwnWay(string name, string attack)
		{
			Hero hero = Home();
			Hold(KeyCode.D, 55);	// past Mr Bigguns and Versionia, whose bodies would block a monster's sight
			Monster monster = Spawn(hero, name, 3);
			Assert.True(monster.health > 0 && monster.health == monster.maxHealth);
			// Polls every 10 frames for up to 10 s until the first hit.
			for (int i = 0; i < 60 && hero.health == hero.maxHealth; i++) Frames(10);
			Assert.True(hero.health < hero.maxHealth, name + " never hurt the hero");
			Assert.Contains(Log(hero), e => e.Contains(attack));
		}

		// J48: hit, a monster bleeds and flinches; slain, it falls apart and drops souls and coins, and counts.
		[Fact]
		public void ASlainMonsterFallsApartAndDropsItsLoot()
		{
			Hero hero = Home();
			Monster knight = Spawn(hero, "FlailKnight", 8);
			Sprite unhurt = knight.spriteRenderer.sprite;
			int coins = Count<Coin>(), souls = Count<Soul>();
			// Half health leaves it alive and flinching, with a different sprite.
			knight.DealDamage(knight.maxHealth / 2, DamageImpactType.Melee, hero.gameObject, false, hero);
			Assert.True(knight.isFlinching && knight.isAlive);
			Assert.NotSame(unhurt, knight.spriteRenderer.sprite);
			// Its flinch is over within half a second.
			Frames(30);
			Assert.False(knight.isFlinching);

			// A full maxHealth hit on a knight at half health always kills it.
			knight.DealDamage(knight.maxHealth, DamageImpactType.Melee, hero.gameObject, false, hero);
			Frames(2);
			// A destroyed Unity object compares false.
			Assert.False(knight);
			Assert.Equal(1, hero.stats.enemiesSlain);
			Assert.Contains(Log(hero), e => e.Contains("has been slain."));
			Assert.True(Count<Coin>() - coins >= 1 && Count<Coin>() - coins <= 3);
			Assert.Equal(1, Count<Soul>() - souls);
			Assert.Single(UnityEngine.Object.FindObjectsOfType<GibContainer>(), g => g.name.StartsWith("FlailKnightGibs"));
		}

		// J48: out of the hero's sight a monster patrols, turning round at a wall and at a ledge.
		[Fact]
		public void AMonsterPatrolsTurningAtWallsAndLedges()
		{
			Hero hero = Home();
			EnterPassage(hero, LevelCreatorPassageSide.Right);
			EnterPassage(hero, LevelCreatorPassageSide.Right);	// the second forest room: a block right of the hero hides a shelf ending in a ledge
			Monster knight = Spawn(hero, "FlailKnight", 12);
			// Blocks are looked for by tag within a 0.05 radius of a point.
			Func<Vector3, bool> block = p => Physics2D.OverlapCircleAll(p, 0.05f).Any(c => c.tag == "Block");
			int walls = 0, ledges = 0;
			float facing = Mathf.Sign(knight.transform.localScale.x);
			// 900 frames is 15 s of patrolling.
			for (int i = 0; i < 900; i++)
			{
				Frames(1);
				// Only the frames where its facing flips are looked at.
				if (Mathf.Sign(knight.transform.localScale.x) == facing) continue;
				Vector3 ahead = knight.transform.position + new Vector3(facing * 1.2f, 0, 0);	// half its width and a half on where it went
				if (block(ahead)) walls++;
				else if (!block(ahead + new Vector3(0, -1.6f, 0))) ledges++;	// the floor below its feet
				facing = -facing;
			}
			// Both kinds of turn must have happened at least once.
			Assert.True(walls >= 1 && ledges >= 1, walls + " walls, " + ledges + " ledges");
			Assert.False(Logged(hero, "Flail Knight's Flail"));	// it never saw the hero (the room's own leaper may)
		}

		// J48: an elite (one monster of a room in twenty) glows with its eyes lit, and its death unlocks the chest the
		// room creator locked by it.
		[Fact]
		public void AnElitesDeathUnlocksItsChest()
		{
			UnityEngine.Random.seed = 5;	// a run with an elite in its second room
			Hero hero = Home();
			Monster monster = WalkRightTo(hero, room => room.GetComponentsInChildren<Monster>().FirstOrDefault(m => m.isElite));
			EliteMonster elite = monster.GetComponent<EliteMonster>();
			Assert.True(elite.glow.gameObject.activeSelf && elite.eyes.All(e => e.gameObject.activeSelf));
			TreasureChest chest = monster.eliteChest;
			Assert.True(chest.lockedByElite);
			monster.DealDamage(monster.maxHealth, DamageImpactType.Melee, hero.gameObject, false, hero);
			// The chest unlocks during DealDamage itself, with no frame passing.
			Assert.False(chest.lockedByElite);
			Assert.True(chest.unbossedGlow.activeSelf);
		}

		// The loot the punishments allow, and the health drop chance the heroes' passives raise.
		[Fact]
		public void PunishmentsWithholdLootAndPassivesRaiseTheHealthDropChance()
		{
			Hero hero = Home();
			Punishments punishments = hero.ui.punisher.finalPunishments;
			punishments.activeTypes.Add(PunishmentType.NoCoinsFromSlainEnemies);
			hero.passives.extraHealthDropChance = 90;	// with the base 10: always
			int coins = Count<Coin>(), health = Count<Heart>() + Count<HealthGlobe>();
			for (int i = 0; i < 4; i++)
			{
				Spawn(hero, "Ogre", 8).Slay(DamageImpactType.Melee);
				Frames(2);
			}
			Assert.Equal(coins, Count<Coin>());
			// Each of the four kills drops exactly one heart or globe, and none drops a coin.
			Assert.Equal(4, Count<Heart>() + Count<HealthGlobe>() - health);

			punishments.activeTypes.Add(PunishmentType.NoHeartsFromSlainEnemies);
			punishments.activeTypes.Add(PunishmentType.NoHealthGlobesFromSlainEnemies);
			health = Count<Heart>() + Count<HealthGlobe>();
			Spawn(hero, "Ogre", 8).Slay(DamageImpactType.Melee);
			Frames(2);
			Assert.Equal(health, Count<Heart>() + Count<HealthGlobe>());
			// Four kills and then one more: withheld loot still leaves every kill counted.
			Assert.Equal(5, hero.stats.enemiesSlain);
		}

		// J46: a hit takes health and the hero flinches; health regenerates only once 3 s have passed since the last hit.
		[Fact]
		public void TheHeroIsHurtFlinchesAndRegeneratesAfterThreeSeconds()
		{
			Hero hero = Home();
			hero.passives.healthRegen = 2;
			// A second passes first so the hero is at full health before the hit.
			Frames(60);
			Assert.Equal(hero.maxHealth, hero.health);
			// DealDamage returns the damage actually taken.
			Assert.Equal(10, hero.DealDamage(10, ElementType.Physical));
			Assert.Equal(90, hero.health);
			Assert.True(hero.isFlinching && !hero.CanDoStuff());
			Frames(30);
			Assert.False(hero.isFlinching);
			Frames(120);
			Assert.Equal(90, hero.health);	// 2.5 s after the hit
			Frames(120);	// a tick a second once 3 s have passed
			// By 4.5 s at least one tick of 2 has landed.
			Assert.True(hero.health >= 92);
			Assert.Contains(Log(hero), e => e.Contains("You regenerated"));
		}

		// Resistances take half their points off a hit (at least 1 is taken), a hit takes at most a quarter of the
		// hero's health; punishments double the damage and null the resistances.
		[Fact]
		public void ResistancesAndTheCapLimitTheDamageTaken()
		{
			Hero hero = Home();
			hero.passives.physicalResistance = 6;
			hero.passives.gear_resistAll = 4;
			Assert.Equal(15, hero.DealDamage(20, ElementType.Physical));	// 20 - (6 + 4) / 2
			Assert.Equal(18, hero.DealDamage(20, ElementType.Fire));	// 20 - 4 / 2
			// 3 less 5 would be -2, so the floor of 1 is taken.
			Assert.Equal(1, hero.DealDamage(3, ElementType.Physical));
			// 90 less its resistances is still above the cap of 25.
			Assert.Equal(25, hero.DealDamage(90, ElementType.Acid));	// a quarter of 100
			hero.ui.punisher.finalPunishments.activeTypes.Add(PunishmentType.ResistancesAreNulled);
			hero.ui.punisher.finalPunishments.activeTypes.Add(PunishmentType.EnemiesDealDoubleDamage);
			// The earlier hits took 15 + 18 + 1 + 25 = 59, so health is reset before the
			// punishments are checked.
			hero.health = hero.maxHealth;
			// With nulled resistances and doubled damage, 6 × 2 = 12, which is under the cap.
			Assert.Equal(12, hero.DealDamage(6, ElementType.Physical));
			Assert.Equal(88, hero.health);
		}

		// J46: a stun stops the hero for its duration, shortened by the stun-reduction passive.
		[Fact]
		public void AStunStopsTheHeroForItsReducedDuration()
		{
			Hero hero = Home();
			HeroIsStunned stun = hero.GetComponent<HeroIsStunned>();
			hero.passives.reducedStunDuration = 50;
			// 50% off turns 2 s into 1 s, or 60 frames: he is checked still stunned at 55 and free
			// at 65.
			stun.Stun(2f);
			Assert.True(hero.isStunned && !hero.CanDoStuff());
			Assert.True(hero.ui.stunOverlay.gameObject.activeSelf);
			Frames(55);
			Assert.True(hero.isStunned);
			Frames(10);
			Assert.False(hero.isStunned);
			Assert.True(hero.CanDoStuff());
			Assert.Contains("Your stun wore off.", Log(hero));
		}

		// J52: sneaking up for a stealth kill zooms the camera in; it zooms back out to the view it started from.
		[Fact]
		public void TheStealthKillZoomNarrowsAndWidensTheView()
		{
			Hero hero = Home();
			StealthKillZoom zoom = hero.ui.cameraContainer.stealthKillZoom;
			Camera camera = hero.ui.cameraContainer.cameras[0];
			Assert.Equal(12, camera.orthographicSize);	// the view the game returns to
			zoom.Zoom(true);
			// 95 frames let the zoom finish; the component disables itself once it gets there.
			Frames(95);
			Assert.Equal(zoom.zoomedInCameraSize, camera.orthographicSize, 2);
			Assert.False(zoom.enabled);
			zoom.Zoom(false);
			Frames(155);
			Assert.Equal(12, camera.orthographicSize, 2);
		}

		// J47: in co-op a fallen hero shows a revive trigger; the partner holds Interact on it and revives them
		// with a third of their health.
		[Fact]
		public void APartnerRevivesAFallenHeroWithAThirdOfTheirHealth()
		{
			Engine.LoadScene("LocalCoopSetup");
			Frames(2);
			Press(KeyCode.Return);	// two players
			foreach (string name in new[] { "ann", "bob" })
			{
				// Each letter is typed as its KeyCode, parsed ignoring case: 'a' gives KeyCode.A.
				foreach (char c in name) Press((KeyCode)Enum.Parse(typeof(KeyCode), c.ToString(), true));
				Press(KeyCode.Return);
			}
			Press(KeyCode.Return);	// ann: Xbox gamepad
			Press(KeyCode.UpArrow);	// bob: keyboard
			Press(KeyCode.Return);
			Frames(3);
			List<Hero> heroes = MyUI.GetUI().gameInfo.heroes;
			Hero ann = heroes[0], bob = heroes[1];
			// Waits up to 400 frames for ann's punisher to exist, then half a second more.
			for (int i = 0; i < 40 && !ann.ui.punisher; i++) Frames(10);
			Frames(30);

			while (ann.isAlive) ann.DealDamage(ann.maxHealth, ElementType.Physical);
			Assert.True(ann.reviveTrigger.activeSelf);
			// While she can be revived, no death screen shows.
			Assert.False(ann.ui.youHaveDied.gameObject.activeSelf);
			bob.transform.position = ann.transform.position;
			Frames(10);
			// E is held down, not tapped, for the whole revive.
			Engine.Press(KeyCode.E);
			Frames(30);
			Assert.True(bob.revivingAHero.enabled && ann.reviveBar.gameObject.activeSelf);
			Frames(200);
			Engine.Release(KeyCode.E);
			Frames(2);
			Assert.True(ann.isAlive);
			Assert.Equal(34, ann.health);	// a third of 100, rounded up
			Assert.False(ann.reviveTrigger.activeSelf);
		}

		// J49: spikes on a room's block hurt a hero touching them at most every 0.75 s, with the spike trap's damage.
		[Fact]
		public void SpikesHurtAtMostEveryThreeQuarterSeconds()
		{
			Hero hero = Home();
			Spikes spikes = WalkRightTo(hero, room => room.GetComponentInChildren<Spikes>());
			Assert.Equal(hero.levelCreator.spikeTrapStats.damage, spikes.damage);
			int health = hero.health;
			for (int i = 0; i < 100; i++) { hero.transform.position = spikes.transform.position; Frames(1); }	// 1.67 s on the spikes: hit at once, after 0.75 s and after 1.5 s
			Assert.Equal(3, Log(hero).Count(e => e.Contains("Spike Trap</color> punctured you")));
			// Each of the three hits takes the trap's full damage.
			Assert.Equal(health - 3 * spikes.damage, hero.health);
		}

		// J49: a pinwheel, one of the monsters a room of the dungeon may hold, sweeps its row or column and strikes a
		// hero in its way at most once a second, with the pinwheel trap's damage.
		[Fact]
		public void APinwheelStrikesAHeroInItsWayAtMostOnceASecond()
		{
			Hero hero = Home();
			Pinwheel pinwheel = WalkRightTo(hero, room => room.GetComponentInChildren<Pinwheel>());
			Assert.Equal(hero.levelCreator.pinwheelStats.damage, pinwheel.damage);
			Func<int> strikes = () => Log(hero).Count(e => e.Contains("Pinwheel</color> struck you for"));
			// The hero is kept on the pinwheel every frame, for up to 2 s, until the first strike.
			for (int i = 0; i < 120 && strikes() == 0; i++) { hero.transform.position = pinwheel.transform.position; Frames(1); }
			Assert.Equal(1, strikes());
			for (int i = 0; i < 90; i++) { hero.transform.position = pinwheel.transform.position; Frames(1); }	// 1.5 s more in its way
			Assert.Equal(2, strikes());
		}

		// J52: a hit shows "-N Health" floating up and fading, reddens the screen's edges and updates the health text.
		[Fact]
		public void AHitFloatsItsDamageAndUpdatesTheHealthText()
		{
			Hero hero = Home();
			GUIText healthText = GameObject.Find("HeroHealthText").guiText;
			// The six leading spaces are part of the text.
			Assert.Equal("      100 / 100", healthText.text);
			Monster zaerie = Spawn(hero, "Zaerie", 3);
			for (int i = 0; i < 300 && hero.health == hero.maxHealth; i++) Frames(1);
			string damage = "-" + (hero.maxHealth - hero.health) + " Health";
			// Exactly one floating text shows this damage.
			FloatingText text = UnityEngine.Object.FindObjectsOfType<FloatingText>().Single(t => t.text.text == damage);
			Assert.True(hero.ui.damageIndicator.gameObject.activeSelf);
			// The health text updates one frame after the hit.
			Frames(1);
			Assert.Equal("      " + hero.health + " / 100", healthText.text);
			float y = text.anchor.transform.position.y;
			Frames(20);
			Assert.True(text.anchor.transform.position.y > y);
			Frames(30);
			Assert.True(text.fadingOut && text.text.color.a < 1);
			Frames(30);
			Assert.False(text.gameObject.activeSelf);	// back in the pool
		}

		// J49: a poison trap on a room's block lets out a cloud that hurts a hero inside it at most every 0.75 s.
		[Fact]
		public void APoisonTrapsCloudHurtsAtItsRate()
		{
			Hero hero = Home();
			PoisonTrap trap = WalkRightTo(hero, room =>
			{
				PoisonTrap[] traps = room.GetComponentsInChildren<PoisonTrap>();	// one whose cloud no other trap's cloud reaches
				// Traps more than 9 units apart count as out of each other's cloud.
				return traps.FirstOrDefault(t => traps.All(o => o == t || Vector3.Distance(o.transform.position, t.transform.position) > 9));
			});
			Assert.Equal(hero.levelCreator.poisonTrapStats.damage, trap.damage);
			Func<int> hurt = () => Log(hero).Count(e => e.Contains("Poison Trap</color> poisoned you for " + trap.damage + " damage"));
			// Zeroing the velocity keeps him from falling away between frames.
			Action stay = () => { hero.transform.position = trap.transform.position - trap.transform.rotation * Vector3.up * 2; hero.rigidbody2D.velocity = Vector2.zero; Frames(1); };	// in front of it
			// Waits up to 10 s for the cloud's first hit.
			for (int i = 0; i < 600 && hurt() == 0; i++) stay();
			Assert.True(trap.cloud);
			int health = hero.health;
			for (int i = 0; i < 40; i++) stay();	// 0.67 s: not yet
			Assert.Equal(1, hurt());
			// 40 + 10 = 50 frames passes the 45 frames (0.75 s) since the first hit.
			for (int i = 0; i < 10; i++) stay();
			Assert.Equal(2, hurt());
			// Health was read after the first hit, so only the second hit counts.
			Assert.Equal(health - trap.damage, hero.health);
		}

		// J50: in Jazza's lair, reached through the passages, Jazza floats between his waypoints casting glowballs at
		// the hero at its entrance; hits on his body hurt him, halfway he drops a health globe, and his death opens the
		// chest he locks and drops his loot.
		[Fact]
		public void JazzaAttacksIsHurtThroughHisBodyAndHisDeathOpensTheChest()
		{
			Hero hero = WalkToRoom("JazzaRoomSequence", LevelCreatorRoomPrefab.JazzaLair);
			Jazza jazza = hero.levelCreator.currentLevelContainer.GetComponentInChildren<Jazza>();
			TreasureChest chest = Assert.Single(jazza.treasureChests);
			for (int i = 0; i < 100 && !Log(hero).Any(e => e.Contains("Jazza's Glowball</color> jazzed you")); i++) Frames(10);
			Assert.Contains(Log(hero), e => e.Contains("Jazza's Glowball</color> jazzed you"));

			int globes = Count<HealthGlobe>(), coins = Count<Coin>();
			// Half plus one crosses the halfway mark: at 100 health, 51 is taken, 49 is left, and
			// one globe drops.
			jazza.frontBall.DealDamageAndStuff(jazza.maxHealth / 2 + 1, jazza.frontBall.transform.position, true, false);
			Assert.Equal(jazza.maxHealth - jazza.maxHealth / 2 - 1, jazza.health);
			Assert.Equal(globes + 1, Count<HealthGlobe>());
			Assert.True(chest.lockedByBoss);
			// A full maxHealth hit on the head always kills him.
			jazza.head.DealDamageAndStuff(jazza.maxHealth, jazza.head.transform.position, true, true);
			Frames(2);
			Assert.False(jazza.isAlive);
			Assert.False(chest.lockedByBoss);
			Assert.True(chest.unbossedGlow.activeSelf);
			Assert.Equal(1, hero.stats.enemiesSlain);
			Assert.True(Count<Coin>() > coins);
			Assert.Contains(UnityEngine.Object.FindObjectsOfType<SmallKey>(), k => k.name.StartsWith("SmallKey"));
		}

		// J50: in the Hydra lair, reached through the passages, its three hydras vomit at the hero by the chest they lock;
		// hits on their necks and heads hurt them, and only the last one's death opens the chest and drops the loot.
		[Fact]
		public void TheHydrasVomitAndTheLastOnesDeathOpensTheChest()
		{
			Hero hero = WalkToRoom("HydraRoomSequence", LevelCreatorRoomPrefab.HydraLair);
			HydraManager manager = hero.levelCreator.currentLevelContainer.GetComponentInChildren<HydraManager>();
			TreasureChest chest = Assert.Single(manager.hydras[0].treasureChests);
			hero.transform.position = chest.transform.position + new Vector3(0, 1.25f, 0);
			for (int i = 0; i < 60 && !Log(hero).Any(e => e.Contains("Hydra's Vomit</color> singed you")); i++) Frames(10);
			Assert.Contains(Log(hero), e => e.Contains("Hydra's Vomit</color> singed you"));

			Hydra first = manager.hydras[0], last = manager.hydras[2];
			// This body hit takes half the first hydra's health.
			first.GetComponentsInChildren<HydraBody>().First(b => b.part == HydraBodyPart.Body).DealDamageAndStuff(first.maxHealth / 2, first.transform.position, true, false);
			Assert.Equal(first.maxHealth - first.maxHealth / 2, first.health);
			foreach (Hydra hydra in new[] { first, manager.hydras[1] })
				hydra.head.GetComponent<HydraBody>().DealDamageAndStuff(hydra.maxHealth, hydra.head.transform.position, true, false);
			// Two of the three are dead: the chest stays locked, but both count as slain.
			Assert.True(manager.HydrasAreAlive() && chest.lockedByBoss);
			Assert.Equal(2, hero.stats.enemiesSlain);
			int keys = Count<SmallKey>();
			// Only the third death unlocks the chest and drops one small key.
			last.head.GetComponent<HydraBody>().DealDamageAndStuff(last.maxHealth, last.head.transform.position, true, false);
			Frames(2);
			Assert.False(manager.HydrasAreAlive());
			Assert.False(chest.lockedByBoss);
			Assert.Equal(keys + 1, Count<SmallKey>());
			Assert.True(manager.fanfareA.isPlaying || manager.fanfareB.isPlaying);
		}
	}
}
