// The hero's other weapons and their parts, as their prefab files would hold them: spiked club, katana, emerald
// dagger, ice wand, rocket launcher, flamethrower (the treasure chests' loot), the health potion's effect, and the
// scene's parts they use (the autoaim red arrows, the hero's blood splash and shield spark prefabs).
// A weapon prefab is saved inactive: it wakes when the chest opens or when the inventory equips it in the hero's arm
// (its Awake looks at its parent and its hero). Reach shapes are disabled colliders: only their radius is read.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static class WeaponPrefabs
	{
		public static void Build(MyUI ui, Hero hero, Prefabs p)
		{
			PrefabMaster pm = ui.prefabMaster;
			GameObject sparks = p.Make<AxeSolidHitSparks>("SolidHitSparks").gameObject;
			sparks.AddComponent<ParticleSystem>();
			hero.shieldBlockSparkPrefab = sparks;
			hero.bloodSplashPrefab = p.Make<BloodSpout>("BloodSplash").gameObject;
			hero.bloodSplashPrefab.AddComponent<ParticleSystem>();
			// The hero's neck bobs; drinking a potion holds it still.
			CreatureNeck neck = hero.neck.AddComponent<CreatureNeck>();
			neck.creature = hero;
			neck.hero = hero;
			neck.duration = 1.2f;

			for (int i = 0; i < 4; i++)	// One autoaim arrow per player.
			{
				SpriteRenderer arrow = Kit.Sprite(Kit.Go("RedArrow" + (i + 1), ui.transform), 20);
				arrow.gameObject.SetActive(false);
				ui.redArrows.Add(arrow);
			}

			CreatureOnFire onFire = p.Make<CreatureOnFire>("CreatureOnFire");
			onFire.ps = onFire.gameObject.AddComponent<ParticleSystem>();
			pm.creatureOnFire = onFire.gameObject;

			HealthPotionEffect effect = p.Make<HealthPotionEffect>("HealthPotionEffect");
			pm.healthPotion.GetComponent<HealthPotion>().healthPotionEffectPrefab = effect.gameObject;

			List<GameObject> loot = pm.treasureChest.GetComponent<TreasureChest>().possibleLoot;
			loot.Add(SpikedClub(p, sparks));
			loot.Add(Katana(p, sparks));
			loot.Add(EmeraldDagger(p, sparks));
			loot.Add(IceWand(p));
			loot.Add(RocketLauncher(p));
			loot.Add(Flamethrower(p));

			// The merchant's wares: every weapon, shield and outfit the game has (the hair is a cosmetic, not gear).
			List<GameObject> wares = pm.wanderingMerchant.GetComponent<Merchant>().possibleItems;
			wares.AddRange(loot.FindAll(item => item.GetComponent<Weapon2>() && !wares.Contains(item)));
			wares.Add(pm.treasureHunterOutfit);
		}

		static T Weapon<T>(Prefabs p, string tag, string itemName, string flavour, params string[] names) where T : Weapon2
		{
			GameObject go = p.Make(tag, tag);
			Kit.Sprite(go, 12);
			T weapon = go.AddComponent<T>();
			weapon.baseDamage = 1;
			weapon.armToUse = ArmToUse.Right;
			weapon.flavourString = flavour;
			MassiveGuiPanelItemVars vars = go.AddComponent<MassiveGuiPanelItemVars>();
			vars.itemName = itemName;
			vars.itemType = "Weapon";
			RarityNames rarityNames = go.AddComponent<RarityNames>();
			rarityNames.flavourString = flavour;
			rarityNames.names1 = new List<string> { "Old " + names[0] };
			rarityNames.names2 = new List<string> { names[0] };
			rarityNames.names3 = new List<string> { "Fine " + names[0] };
			rarityNames.names4 = new List<string> { names[1] };
			rarityNames.names5 = new List<string> { "Heroic " + names[0] };
			rarityNames.names6 = new List<string> { "Legendary " + names[0] };
			rarityNames.names7 = new List<string> { "Mythical " + names[0] };
			go.SetActive(false);
			return weapon;
		}

		static CircleCollider2D Reach(Transform parent, string name, float x, float y, float radius)
		{
			CircleCollider2D circle = Kit.Circle(Kit.Go(name, parent, null, x, y), radius, true);
			circle.enabled = false;
			return circle;
		}

		// Raised on Attack (the hero hops), slammed down on release: the ball's circles hit what they reach.
		static GameObject SpikedClub(Prefabs p, GameObject sparks)
		{
			SpikedClub club = Weapon<SpikedClub>(p, "SpikedClub", "Spiked Club", "Heavy and spiky.", "Spiked Club", "Morning Star");
			club.localPosition = new Vector3(-0.141f, -0.592f, 0);
			club.transform.localScale = new Vector3(0.25f, 0.25f, 1);
			club.point = Kit.Go("Point", club.transform, null, 0, 8);
			club.circles.Add(Reach(club.transform, "Circle1", 0, 8, 4));
			club.circles.Add(Reach(club.transform, "Circle2", 0, 5, 3));
			club.smallCircle = Reach(club.transform, "SmallCircle", 0, 9.5f, 1.2f);
			club.circles.Add(club.smallCircle);
			club.heroJumpAmount = 9;
			club.maxKnockbackAmount = 8;
			club.resetDelay = 0.35f;
			club.physicsMaterials = new List<PhysicsMaterial2D>();
			for (int i = 0; i < 10; i++)	// bouncier the more hurt the monster is
				club.physicsMaterials.Add(new PhysicsMaterial2D { bounciness = 0.1f * (10 - i), friction = 0.4f });
			club.solidHitSparksPrefab = sparks;
			club.sparksPoint = club.point;
			return club.gameObject;
		}

		// A slash along the blade; on a fresh attack it first teleports the hero beside a monster near him.
		static GameObject Katana(Prefabs p, GameObject sparks)
		{
			Katana katana = Weapon<Katana>(p, "Katana", "Katana", "Swift and sharp.", "Katana", "Wakizashi");
			katana.gameObject.AddComponent<AudioSource>();
			katana.localPosition = new Vector3(0.2f, 0.55f, 0);
			katana.pointA = Kit.Go("PointA", katana.transform);
			katana.pointB = Kit.Go("PointB", katana.transform, null, 14, 12.3f);	// mid-swing: from the shoulder forward to the waist
			katana.smokePrefab = p.Make("KatanaSmoke");
			katana.smokePrefab.AddComponent<ParticleSystem>();
			katana.solidHitSparksPrefab = sparks;
			katana.sparksPoint = katana.pointB;
			return katana.gameObject;
		}

		// A quick stab; still, the hero fades into stealth, and a stab in a monster's back slays it.
		static GameObject EmeraldDagger(Prefabs p, GameObject sparks)
		{
			EmeraldDagger dagger = Weapon<EmeraldDagger>(p, "EmeraldDagger", "Emerald Dagger", "Strike from the shadows.", "Emerald Dagger", "Emerald Stiletto");
			dagger.gameObject.AddComponent<AudioSource>();
			dagger.localPosition = new Vector3(0.1f, -0.5f, 0);
			dagger.point = Reach(dagger.transform, "Point", 0, 5, 0.9f).gameObject;
			dagger.armZ1 = 115;
			dagger.armZ2 = 130;
			dagger.armDuration = 0.8f;
			dagger.solidHitSparksPrefab = sparks;
			dagger.sparksPoint = dagger.point;
			return dagger.gameObject;
		}

		// Aims at the nearest monster in front while the hero stands still; its bolt chills what it reaches.
		static GameObject IceWand(Prefabs p)
		{
			IceWand wand = Weapon<IceWand>(p, "IceWand", "Ice Wand", "Cold to the touch.", "Ice Wand", "Frost Rod");
			wand.enabled = false;	// Init enables it.
			wand.localPosition = new Vector3(0.1f, -0.6f, 0);
			wand.boltSpawnPoint = Kit.Go("BoltSpawnPoint", wand.transform, null, 0, 6);
			IceWandBolt bolt = p.Make<IceWandBolt>("IceWandBolt");
			Kit.Sprite(bolt.gameObject, 15);
			bolt.movementSpeed = 24;
			bolt.distanceThreshold = 0.3f;
			bolt.particleTrail = Kit.Child<ParticleSystem>(bolt.transform, "ParticleTrail");
			wand.boltPrefab = bolt.gameObject;
			return wand.gameObject;
		}

		// A rocket sits loaded at the tip; launched, it flies after its carrot and explodes on what it hits.
		static GameObject RocketLauncher(Prefabs p)
		{
			RocketLauncher launcher = Weapon<RocketLauncher>(p, "RocketLauncher", "Rocket Launcher", "Handle with care.", "Rocket Launcher", "Bazooka");
			launcher.localPosition = new Vector3(0, -0.5f, 0);
			launcher.transform.localScale = new Vector3(0.35f, 0.4f, 1);
			launcher.tip = Kit.Go("Tip", launcher.transform, null, 3, 0);
			launcher.smokeFront = Kit.Child<ParticleSystem>(launcher.transform, "SmokeFront", 3, 0);
			launcher.smokeBack = Kit.Child<ParticleSystem>(launcher.transform, "SmokeBack", -3, 0);
			launcher.launchSound = launcher.gameObject.AddComponent<AudioSource>();

			RocketLauncherRocket rocket = p.Make<RocketLauncherRocket>("RocketLauncherRocket", "RocketLauncherRocket");
			rocket.enabled = false;	// Flies once launched.
			Kit.Sprite(rocket.gameObject, 12);
			Rigidbody2D body = rocket.gameObject.AddComponent<Rigidbody2D>();
			body.isKinematic = true;
			body.gravityScale = 0;
			body.fixedAngle = true;
			Kit.Box(rocket.gameObject, 2, 1.2f).enabled = false;
			rocket.carrot = Kit.Go("Carrot", rocket.transform, null, 100, 0);
			rocket.flame = Kit.Child<ParticleSystem>(rocket.transform, "Flame", -1.5f, 0);
			rocket.flame.gameObject.SetActive(false);
			RocketLauncherExplosion explosion = p.Make<RocketLauncherExplosion>("RocketLauncherExplosion");
			explosion.gameObject.AddComponent<AudioSource>();
			explosion.circleGradient = Kit.Sprite(Kit.Go("CircleGradient", explosion.transform), 14);
			rocket.explosionPrefab = explosion.gameObject;
			launcher.rocketPrefab = rocket.gameObject;
			launcher.smokeFrontPrefab = Smoke(p, "RocketLauncherSmokeFront");
			launcher.smokeBackPrefab = Smoke(p, "RocketLauncherSmokeBack");
			return launcher.gameObject;
		}

		static GameObject Smoke(Prefabs p, string name)
		{
			RocketLauncherSmoke smoke = p.Make<RocketLauncherSmoke>(name);
			smoke.gameObject.AddComponent<ParticleSystem>();
			smoke.gameObject.SetActive(false);	// Init shows it.
			return smoke.gameObject;
		}

		// While Attack is held the flame grows in front of the hero; what enters it is burnt and set on fire.
		static GameObject Flamethrower(Prefabs p)
		{
			Flamethrower flamethrower = Weapon<Flamethrower>(p, "Flamethrower", "Flamethrower", "Things will get heated.", "Flamethrower", "Dragon's Breath");
			flamethrower.enabled = false;	// Init enables it.
			flamethrower.tip = Kit.Go("Tip", flamethrower.transform, null, 2, 0);
			flamethrower.flameInactive = Kit.Child<ParticleSystem>(flamethrower.transform, "FlameInactive", 2, 0);
			flamethrower.flameActive = Kit.Child<ParticleSystem>(flamethrower.transform, "FlameActive", 2, 0);
			flamethrower.flameActive.enableEmission = false;
			flamethrower.throwingSound = flamethrower.gameObject.AddComponent<AudioSource>();
			flamethrower.clipTimeMin = 0.3f;
			flamethrower.clipTimeMax = 0.5f;
			FlamethrowerTrigger trigger = flamethrower.gameObject.AddComponent<FlamethrowerTrigger>();
			trigger.enabled = false;	// Enlarge and Shrink run it.
			FlamethrowerTriggerCollider triggerCollider = Kit.Child<FlamethrowerTriggerCollider>(flamethrower.transform, "TriggerCollider", 5.172916f, 0);
			triggerCollider.flamethrower = flamethrower;
			trigger.triggerCollider = Kit.Box(triggerCollider.gameObject, 10, 6, true);
			trigger.triggerCollider.enabled = false;
			triggerCollider.transform.localScale = new Vector3(1, 0, 1);
			flamethrower.trigger = trigger;
			flamethrower.triggerCollider = triggerCollider;
			return flamethrower.gameObject;
		}
	}
}
