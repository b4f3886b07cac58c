// The monsters', traps' and bosses' prefabs, as their prefab files would hold them: each monster is a Monster (its
// monsterType names its own script) on a walking, patrolling, flipping body, tag "Monster" on layer 8, with its
// blood sprites, gibs, elite glow and eyes; its health and damage come from the LevelCreator's MonsterStats in Init.
// The bosses (Jazza, Mr Bigguns, the Hydra lair's hydras) are hurt through their bodies (tag "BossBody", layer 30).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Builds the six regular monster prefabs and the two block traps and adds them to the
	/// LevelCreator's lists, then has BossPrefabs build the bosses. Every monster starts from Body,
	/// and each builder returns the root GameObject that goes into a list.
	/// </summary>
	public static class MonsterPrefabs
	{
		/// <summary>
		/// Body passes this to p.Make, so every regular monster root sits on this layer. The
		/// Zaerie's hand saw is the one child that is moved off it.
		/// </summary>
		public const int MonsterLayer = 8;

		/// <summary>
		/// Adds to the lists in a fixed order: FlailKnight, Ogre, FireMage, Leaper, Zaerie,
		/// Conductor, then Spikes and PoisonTrap. Anything that picks from these lists by index
		/// depends on that order.
		/// </summary>
		public static void Build(PrefabMaster pm, LevelCreator lc, Prefabs p)
		{
			lc.monsterPrefabs.Add(FlailKnightPrefab(p));
			lc.monsterPrefabs.Add(OgrePrefab(p));
			lc.monsterPrefabs.Add(FireMagePrefab(p));
			// The Leaper is kept in pm.leaper and also added to the monster list, so both hold the
			// same prefab object rather than two builds.
			pm.leaper = LeaperPrefab(p);
			lc.monsterPrefabs.Add(pm.leaper);
			lc.monsterPrefabs.Add(ZaeriePrefab(p));
			lc.monsterPrefabs.Add(ConductorPrefab(p));
			// Traps go in a separate list from the monsters, so the level code can place them on
			// their own.
			lc.blockTrapPrefabs.Add(SpikesPrefab(p));
			lc.blockTrapPrefabs.Add(PoisonTrapPrefab(p));
			// Runs last, and the Hydra lair reads lc.wallPrefab and lc.fadeToBlackPrefab. Those
			// must already be set on the LevelCreator when this Build is called.
			BossPrefabs.Build(pm, lc, p);
		}

		// The body every monster shares. Bodies fall at the engine's plain gravity: the leaps are worked out with it.
		static Monster Body(Prefabs p, string name, MonsterType type, float width, float height, float moveSpeed, bool walks = true)
		{
			// p.Make takes the tag and layer here, so every monster built through Body gets tag
			// "Monster" on MonsterLayer.
			GameObject go = p.Make(name, "Monster", MonsterLayer);
			Rigidbody2D body = go.AddComponent<Rigidbody2D>();
			// fixedAngle stops the physics engine from rotating the body, so monsters stay upright
			// on slopes and in collisions. Zaerie turns this back off.
			body.fixedAngle = true;
			Kit.Box(go, width, height);
			Monster monster = go.AddComponent<Monster>();
			monster.monsterType = type;
			// Sorting order 6 puts the body above the elite glow (5) and below the eye and arms
			// (7) and the icicle (8).
			monster.spriteRenderer = Kit.Sprite(go, 6);
			for (int i = 0; i < 4; i++)	// unhurt, hurt, badly hurt, nearly dead
				monster.bloodSprites.Add(Sprite.Create(new Texture2D(32, 32), new Rect(0, 0, 32, 32), new Vector2(0.5f, 0.5f), 32f));
			monster.baseMoveSpeed = moveSpeed;
			// Placed half the height plus 0.4 above the root. For the FlailKnight's 2.2 that is
			// 1.5, and the red arrow below sits at 1.9.
			monster.floatingTextSpawnPoint = Kit.Go("FloatingTextSpawnPoint", go.transform, null, 0, height * 0.5f + 0.4f);
			monster.redArrowPosition = Kit.Go("RedArrowPosition", go.transform, null, 0, height * 0.5f + 0.8f);
			monster.exclaimSound = go.AddComponent<AudioSource>();
			// Each monster gets its own gib prefab, named after it (for example "OgreGibs"),
			// rather than a shared one.
			monster.gibs = GibsPrefab(p, name + "Gibs");
			// One inactive icicle child at sorting order 8, in front of the body; it is the only
			// entry in monster.icicles.
			SpriteRenderer icicle = Kit.Sprite(Kit.Go("Icicle", go.transform, null, 0, 0.3f), 8);
			icicle.gameObject.SetActive(false);
			monster.icicles.Add(icicle);

			// Added disabled on every body. The Zaerie later fetches this same component with
			// GetComponent instead of adding a second one.
			go.AddComponent<ObjectIsFlipping>().enabled = false;
			// Only the Zaerie passes walks = false, so it is the one monster without the walking
			// and patrolling components.
			if (walks)
			{
				go.AddComponent<MonsterIsWalking>().monster = monster;
				go.AddComponent<MonsterIsPatrolling>();
			}
			MonsterAlwaysFacesHero faces = go.AddComponent<MonsterAlwaysFacesHero>();
			faces.monster = monster;
			// Left disabled, so a fresh monster does not turn to face the hero until something
			// enables it.
			faces.enabled = false;
			// Only the body's main sprite is listed for the hit flash; arms and other child
			// sprites are not.
			go.AddComponent<SpriteHitFlasher>().sprites.Add(monster.spriteRenderer);

			// Every monster carries EliteMonster, with its glow and eye inactive. For the Leaper's
			// height of 1.6, the eye sits at 0.48 up and 0.2 to the side.
			EliteMonster elite = go.AddComponent<EliteMonster>();
			elite.glow = Kit.Sprite(Kit.Go("EliteGlow", go.transform), 5);
			elite.glow.gameObject.SetActive(false);
			SpriteRenderer eye = Kit.Sprite(Kit.Go("EliteEye", go.transform, null, 0.2f, height * 0.3f), 7);
			eye.gameObject.SetActive(false);
			elite.eyes.Add(eye);
			return monster;
		}

		// The body parts left behind: kept inactive until the slain monster sets them going.
		static GameObject GibsPrefab(Prefabs p, string name)
		{
			// Each gib container is its own prefab root with an AudioSource, built from p.Make and
			// not parented to the monster.
			GibContainer gibs = p.Make<GibContainer>(name);
			gibs.gameObject.AddComponent<AudioSource>();
			for (int i = 0; i < 3; i++)
			{
				// Three gibs at x = (i − 1) × 0.3, which is −0.3, 0 and 0.3, named Gib1 to Gib3.
				Gib gib = Kit.Child<Gib>(gibs.transform, "Gib" + (i + 1), (i - 1) * 0.3f, 0);
				Kit.Sprite(gib.gameObject, 7);
				gib.gameObject.layer = ProjectSettings.Gib;
				// A gravity scale of 4 makes gibs fall four times as fast as the monster bodies,
				// which use plain gravity.
				gib.gameObject.AddComponent<Rigidbody2D>().gravityScale = 4;
				Kit.Circle(gib.gameObject, 0.2f);
			}
			// Deactivating the root after building it also keeps all three gibs inactive in the
			// hierarchy until the container is turned on.
			gibs.gameObject.SetActive(false);
			return gibs.gameObject;
		}

		/// <summary>
		/// An arm is just a positioned child with a sprite at order 7, in front of the body. It is
		/// also used for the flail's stick and links and the Zaerie's arm.
		/// </summary>
		static GameObject Arm(Transform parent, string name, float x, float y)
		{
			GameObject arm = Kit.Go(name, parent, null, x, y);
			Kit.Sprite(arm, 7);
			return arm;
		}

		// Swings its flail round when it sees the hero, leaping in.
		static GameObject FlailKnightPrefab(Prefabs p)
		{
			// A 1.2 × 2.2 body moving at 2, the same size as the FireMage but faster.
			Monster monster = Body(p, "FlailKnight", MonsterType.FlailKnight, 1.2f, 2.2f, 2f);
			FlailKnight knight = monster.gameObject.AddComponent<FlailKnight>();
			knight.monster = monster;
			knight.spriteRenderer = monster.spriteRenderer;
			knight.leftArm = Arm(monster.transform, "LeftArm", -0.4f, 0.2f);
			// The stick is parented to the left arm, so turning the arm carries the stick, and
			// with it the spinner and ball below.
			knight.stick = Arm(knight.leftArm.transform, "Stick", 0, 0.5f);
			knight.airDuration = 0.5f;
			knight.jumpSound = monster.gameObject.AddComponent<AudioSource>();

			// The spinner hangs 0.4 up the stick. Its links and ball are its children, so they
			// turn with it.
			FlailKnightBallSpinner spinner = Kit.Child<FlailKnightBallSpinner>(knight.stick.transform, "Spinner", 0, 0.4f);
			spinner.knight = knight;
			spinner.rotationSpeed = 720;
			spinner.duration = 0.4f;
			spinner.distance = 2.5f;
			spinner.spinStartSound = spinner.gameObject.AddComponent<AudioSource>();
			// Starts in IdleIn with the component disabled, so the flail does not spin until the
			// knight enables it.
			spinner.state = FlailKnightBallSpinnerState.IdleIn;
			spinner.enabled = false;
			for (int i = 0; i < 4; i++)
				spinner.links.Add(Arm(spinner.transform, "Link" + (i + 1), 0, 0));
			FlailKnightBall ball = Kit.Child<FlailKnightBall>(spinner.transform, "Ball");
			Kit.Sprite(ball.gameObject, 8);
			// A 0.4-radius circle on the ball. The ball's glow is its own child at sorting order
			// 7, one below the ball's 8.
			Kit.Circle(ball.gameObject, 0.4f, true);
			ball.flailKnight = knight;
			ball.glow = Kit.Sprite(Kit.Go("Glow", ball.transform), 7);
			ball.hitSound = ball.gameObject.AddComponent<AudioSource>();
			ball.wooshSound = ball.gameObject.AddComponent<AudioSource>();
			// The spinner and the ball refer to each other through spinner.ball and
			// ball.flailKnight/knight, so either side can reach the other.
			spinner.ball = ball;
			knight.spinner = spinner;
			return monster.gameObject;
		}

		// Throws stun bottles at the hero it sees.
		static GameObject OgrePrefab(Prefabs p)
		{
			// The largest regular body at 1.6 × 2.6, and one of the slowest at 1.5.
			Monster monster = Body(p, "Ogre", MonsterType.Ogre, 1.6f, 2.6f, 1.5f);
			Ogre ogre = monster.gameObject.AddComponent<Ogre>();
			ogre.monster = monster;
			ogre.spriteRenderer = monster.spriteRenderer;
			// The shoulders are mirrored at x ±0.5 and y 0.5. Each arm is a child of its shoulder,
			// so rotating a shoulder swings its arm.
			ogre.rightShoulder = Kit.Go("RightShoulder", monster.transform, null, 0.5f, 0.5f);
			ogre.leftShoulder = Kit.Go("LeftShoulder", monster.transform, null, -0.5f, 0.5f);
			ogre.rightArm = Arm(ogre.rightShoulder.transform, "RightArm", 0, 0);
			ogre.leftArm = Arm(ogre.leftShoulder.transform, "LeftArm", 0, 0);
			// The spawn point is a child of the right arm, 0.8 along it, so the bottle appears
			// wherever the throwing arm currently points.
			ogre.bottleSpawnPoint = Kit.Go("BottleSpawnPoint", ogre.rightArm.transform, null, 0.8f, 0);
			ogre.bottleThrowSound = monster.gameObject.AddComponent<AudioSource>();
			ogre.bottlePrefab = OgreBottlePrefab(p);
			// The ogre starts in its holding state; the throwing state is added disabled, ready to
			// be switched on.
			monster.gameObject.AddComponent<OgreIsHoldingBottle>().ogre = ogre;
			monster.gameObject.AddComponent<OgreIsThrowingBottle>().enabled = false;
			return monster.gameObject;
		}

		static GameObject OgreBottlePrefab(Prefabs p)
		{
			// The bottle is a standalone prefab; the ogre only keeps a reference to it in
			// bottlePrefab.
			OgreBottle bottle = p.Make<OgreBottle>("OgreBottle");
			Rigidbody2D body = bottle.gameObject.AddComponent<Rigidbody2D>();
			body.gravityScale = 0;	// it homes in on the hero once thrown
			Kit.Circle(bottle.gameObject, 0.3f, true).enabled = false;	// enabled when thrown
			// The bottle's sprite lives on a child container rather than the root, separate from
			// the rigidbody and collider.
			bottle.spritesContainer = Kit.Go("Sprites", bottle.transform);
			Kit.Sprite(bottle.spritesContainer, 8);
			bottle.trail = Kit.Child<ParticleSystem>(bottle.transform, "Trail");
			bottle.rotationSpeed = 360;
			// The explosion is its own prefab root, not a child of the bottle, so it can be
			// spawned after the bottle is gone.
			OgreBottleExplosion explosion = p.Make<OgreBottleExplosion>("OgreBottleExplosion");
			explosion.gameObject.AddComponent<AudioSource>();
			explosion.gradient = Kit.Sprite(Kit.Go("Gradient", explosion.transform), 9);
			bottle.explosionPrefab = explosion.gameObject;
			return bottle.gameObject;
		}

		// Floats, raises its arms and casts flame balls at the hero.
		static GameObject FireMagePrefab(Prefabs p)
		{
			// A 1.2 × 2.2 body moving at 1.5.
			Monster monster = Body(p, "FireMage", MonsterType.FireMage, 1.2f, 2.2f, 1.5f);
			FireMage mage = monster.gameObject.AddComponent<FireMage>();
			mage.monster = monster;
			// Unlike the other monsters, the mage's visible sprite goes on a child container, and
			// mage.spriteRenderer points there instead of at the Body sprite.
			GameObject sprites = Kit.Go("SpriteContainer", monster.transform);
			FireMageBody body = sprites.AddComponent<FireMageBody>();
			body.fireMage = mage;
			mage.spriteRenderer = Kit.Sprite(sprites, 6);
			// FireMageIsFloating is given the container, the sprites' parent, while the rigidbody
			// and collider stay on the root.
			FireMageIsFloating floating = monster.gameObject.AddComponent<FireMageIsFloating>();
			floating.spriteContainer = sprites;
			// Both shoulders are children of the sprite container, so the arms move with the
			// floating sprites.
			mage.leftShoulder = Kit.Go("LeftShoulder", sprites.transform, null, -0.4f, 0.4f);
			mage.rightShoulder = Kit.Go("RightShoulder", sprites.transform, null, 0.4f, 0.4f);
			Arm(mage.leftShoulder.transform, "LeftArm", 0, -0.3f);
			Arm(mage.rightShoulder.transform, "RightArm", 0, -0.3f);
			// Both shoulders share the same raised rotation of 150 around z.
			mage.leftShoulderRaisedLocalEulers = new Vector3(0, 0, 150);
			mage.rightShoulderRaisedLocalEulers = new Vector3(0, 0, 150);
			// The raising and lowering states are both added disabled, and each holds a reference
			// back to the mage.
			mage.isRaisingArms = monster.gameObject.AddComponent<FireMageIsRaisingArms>();
			mage.isRaisingArms.fireMage = mage;
			mage.isRaisingArms.enabled = false;
			mage.isLoweringArms = monster.gameObject.AddComponent<FireMageIsLoweringArms>();
			mage.isLoweringArms.fireMage = mage;
			mage.isLoweringArms.enabled = false;

			// The flame ball flies through the hero's position (its carrot goes along with it) and bursts on a hero.
			FireMageFlameBall ball = p.Make<FireMageFlameBall>("FireMageFlameBall");
			// The flame ball gets a sprite at order 9, in front of the monsters, and a 0.4-radius
			// circle.
			Kit.Sprite(ball.gameObject, 9);
			Kit.Circle(ball.gameObject, 0.4f, true);
			ball.gameObject.AddComponent<AudioSource>();
			ball.carrot = Kit.Go("Carrot", ball.transform);
			ball.particles = Kit.Child<ParticleSystem>(ball.transform, "Particles");
			ball.particles.gameObject.AddComponent<FireMageFlameBallParticles>();
			// The explosion is a separate prefab root that the ball holds only as explosionPrefab.
			FireMageFlameBallExplosion explosion = p.Make<FireMageFlameBallExplosion>("FireMageFlameBallExplosion");
			explosion.gameObject.AddComponent<AudioSource>();
			explosion.circle = Kit.Sprite(Kit.Go("Circle", explosion.transform), 9);
			ball.explosionPrefab = explosion.gameObject;
			mage.flameBallPrefab = ball;
			return monster.gameObject;
		}

		// Leaps at the hero with its blades once it sees them.
		static GameObject LeaperPrefab(Prefabs p)
		{
			// The smallest walking body at 1 × 1.6, moving at 2.
			Monster monster = Body(p, "Leaper", MonsterType.Leaper, 1f, 1.6f, 2f);
			Leaper leaper = monster.gameObject.AddComponent<Leaper>();
			leaper.monster = monster;
			leaper.jumpSound = monster.gameObject.AddComponent<AudioSource>();
			leaper.catchingBreathSound = monster.gameObject.AddComponent<AudioSource>();
			leaper.jumpSparks = Kit.Child<ParticleSystem>(monster.transform, "JumpSparks");
			// A 6-radius circle on a child 3 ahead of the root covers x from −3 to 9 around the
			// leaper, measured before any flipping.
			leaper.heroCheckPoint = Kit.Circle(Kit.Go("HeroCheckPoint", monster.transform, null, 3, 0), 6, true);
			leaper.heroCheckPoint.enabled = false;	// Only its place and radius are read: no query finds it as a monster.
			// The helper builds each arm and hands its blade back through an out parameter
			// straight into leftBlade or rightBlade.
			leaper.leftArm = LeaperArmPrefab(leaper, "LeftArm", -0.4f, out leaper.leftBlade);
			leaper.rightArm = LeaperArmPrefab(leaper, "RightArm", 0.4f, out leaper.rightBlade);
			// Walking to a target starts disabled; Body's MonsterIsWalking and MonsterIsPatrolling
			// are still present alongside it.
			leaper.monsterIsWalkingToTarget = monster.gameObject.AddComponent<MonsterIsWalkingToTarget>();
			leaper.monsterIsWalkingToTarget.enabled = false;
			return monster.gameObject;
		}

		static LeaperArm LeaperArmPrefab(Leaper leaper, string name, float x, out LeaperBlade blade)
		{
			// The arm is placed at the given x and y 0.2 on the leaper. The left arm passes −0.4
			// and the right 0.4.
			LeaperArm arm = Kit.Child<LeaperArm>(leaper.transform, name, x, 0.2f);
			arm.leaper = leaper;
			arm.duration = 0.6f;
			// Two swing times: 0.6 normally and 0.2 for the fast one.
			arm.fastDuration = 0.2f;
			Kit.Sprite(arm.gameObject, 7);
			blade = Kit.Child<LeaperBlade>(arm.transform, "Blade", 0, 0.6f);
			blade.leaper = leaper;
			// PointA and PointB sit 0.5 either side of the blade's centre, marking a segment 1
			// unit long.
			blade.pointA = Kit.Go("PointA", blade.transform, null, -0.5f, 0);
			blade.pointB = Kit.Go("PointB", blade.transform, null, 0.5f, 0);
			// The blade starts disabled.
			blade.enabled = false;
			return arm;
		}

		// Flies at the hero with a spinning hand saw; slain, it falls and explodes.
		static GameObject ZaeriePrefab(Prefabs p)
		{
			// A 0.8 × 0.8 body with speed 0 and walks = false, so Body adds neither walking nor
			// patrolling.
			Monster monster = Body(p, "Zaerie", MonsterType.Zaerie, 0.8f, 0.8f, 0f, false);
			// These overrides undo Body's settings: no gravity, so it stays in the air, and
			// rotation is allowed again.
			monster.rigidbody2D.gravityScale = 0;
			monster.rigidbody2D.fixedAngle = false;
			Zaerie zaerie = monster.gameObject.AddComponent<Zaerie>();
			zaerie.monster = monster;
			// Reuses the disabled ObjectIsFlipping that Body added instead of adding another.
			zaerie.flip = monster.GetComponent<ObjectIsFlipping>();
			zaerie.bodyContainer = Kit.Go("BodyContainer", monster.transform);
			Kit.Sprite(zaerie.bodyContainer, 6);
			zaerie.rightArm = Arm(monster.transform, "RightArm", 0.3f, 0);
			// The saw's spin speed is kept on the Zaerie, not on the saw.
			zaerie.handSawSpinSpeed = 900;
			zaerie.bounceSound = monster.gameObject.AddComponent<AudioSource>();
			zaerie.deathSound = monster.gameObject.AddComponent<AudioSource>();
			zaerie.flame = Kit.Child<ParticleSystem>(monster.transform, "Flame");
			zaerie.healthSmoke = Kit.Child<ParticleSystem>(monster.transform, "HealthSmoke");
			// The saw is a child of the right arm, 0.6 along it, so it moves wherever the arm
			// points.
			ZaerieHandSaw saw = Kit.Child<ZaerieHandSaw>(zaerie.rightArm.transform, "HandSaw", 0.6f, 0);
			saw.gameObject.layer = Kit.DefaultLayer;	// solid against the hero, who walks through monsters
			saw.zaerie = zaerie;
			Kit.Sprite(saw.gameObject, 8);
			Kit.Circle(saw.gameObject, 0.35f);
			saw.gameObject.AddComponent<AudioSource>();
			saw.sparks = Kit.Child<ParticleSystem>(saw.transform, "Sparks");
			zaerie.handSaw = saw;
			return monster.gameObject;
		}

		// Charges up and shoots lightning bolts at the hero it sees.
		static GameObject ConductorPrefab(Prefabs p)
		{
			// A 1.2 × 2.4 body moving at 1.5.
			Monster monster = Body(p, "Conductor", MonsterType.Conductor, 1.2f, 2.4f, 1.5f);
			Conductor conductor = monster.gameObject.AddComponent<Conductor>();
			conductor.monster = monster;
			conductor.spriteRenderer = monster.spriteRenderer;
			// The shoulders are mirrored at x ±0.4 and y 0.5, each with its arm as a child.
			conductor.rightShoulder = Kit.Go("RightShoulder", monster.transform, null, 0.4f, 0.5f);
			conductor.leftShoulder = Kit.Go("LeftShoulder", monster.transform, null, -0.4f, 0.5f);
			conductor.rightArm = Arm(conductor.rightShoulder.transform, "RightArm", 0, 0);
			conductor.leftArm = Arm(conductor.leftShoulder.transform, "LeftArm", 0, 0);
			conductor.lightningSpawnPoint = Kit.Go("LightningSpawnPoint", monster.transform, null, 0.8f, 1.6f);
			conductor.sparksHit = Kit.Child<ParticleSystem>(monster.transform, "SparksHit");
			conductor.earSparks = Kit.Child<ParticleSystem>(monster.transform, "EarSparks");
			conductor.chargingSound = monster.gameObject.AddComponent<AudioSource>();
			// Two visibility points, 1.4 above and 1.2 below the root, listed top then bottom.
			conductor.visibilityPoints.Add(Kit.Go("VisibilityPointTop", monster.transform, null, 0, 1.4f));
			conductor.visibilityPoints.Add(Kit.Go("VisibilityPointBottom", monster.transform, null, 0, -1.2f));
			// The circle gradient sprite is at order 5, behind the body. Both its component and
			// the lowering state start disabled.
			ConductorGradient gradient = monster.gameObject.AddComponent<ConductorGradient>();
			gradient.circleGradient = Kit.Sprite(Kit.Go("CircleGradient", monster.transform), 5);
			gradient.enabled = false;
			ConductorIsLoweringArms lowering = monster.gameObject.AddComponent<ConductorIsLoweringArms>();
			lowering.conductor = conductor;
			lowering.enabled = false;

			// The bolts chain from the conductor towards the hero until one reaches them, then strike around that point.
			LightningBolt bolt = p.Make<LightningBolt>("LightningBolt");
			// The bolt's sprite is at order 9. Its Middle marker sits 1.5 along local x.
			bolt.spriteRenderer = Kit.Sprite(bolt.gameObject, 9);
			bolt.middle = Kit.Go("Middle", bolt.transform, null, 1.5f, 0);
			Kit.Circle(bolt.gameObject, 1f, true).enabled = false;	// only asked whether it reaches the hero
			// The group gets two AudioSources; only the second is kept in lightningAudioSource.
			LightningBoltGroup group = p.Make<LightningBoltGroup>("LightningBoltGroup");
			group.gameObject.AddComponent<AudioSource>();
			group.lightningAudioSource = group.gameObject.AddComponent<AudioSource>();
			group.carrot = Kit.Go("Carrot", group.transform);
			// The bolt is reached only through the group's boltPrefab, and the conductor holds
			// only the group.
			group.boltPrefab = bolt.gameObject;
			conductor.lightningBoltGroupPrefab = group.gameObject;
			return monster.gameObject;
		}

		// A spike block: hurts a hero (and a monster) that touches it, at most every 0.75 s.
		static GameObject SpikesPrefab(Prefabs p)
		{
			// The second argument is the tag "Spikes". The collider is a 3 × 0.5 box with the
			// sprite at order 3.
			Spikes spikes = p.Make<Spikes>("Spikes", "Spikes");
			Kit.Sprite(spikes.gameObject, 3);
			Kit.Box(spikes.gameObject, 3, 0.5f);
			return spikes.gameObject;
		}

		// A ceiling trap that lets out a poison cloud now and then.
		static GameObject PoisonTrapPrefab(Prefabs p)
		{
			// Tagged "PoisonTrap", with its sprite at order 3 and the eye above it at 4.
			PoisonTrap trap = p.Make<PoisonTrap>("PoisonTrap", "PoisonTrap");
			Kit.Sprite(trap.gameObject, 3);
			trap.releaseSound = trap.gameObject.AddComponent<AudioSource>();
			PoisonTrapEye eye = Kit.Child<PoisonTrapEye>(trap.transform, "Eye");
			eye.spriteRenderer = Kit.Sprite(eye.gameObject, 4);
			// The eye component starts disabled.
			eye.enabled = false;

			PoisonCloudColliderResizer cloud = p.Make<PoisonCloudColliderResizer>("PoisonCloud");
			// Scaling the cloud by 3 scales its collider too. The 0.86 circle then reaches about 3
			// × 0.86 = 2.58 units in world space.
			cloud.transform.localScale = new Vector3(3, 3, 1);
			Kit.Sprite(cloud.gameObject, 9);
			cloud.circle = Kit.Circle(cloud.gameObject, 0.86f, true);
			cloud.gameObject.AddComponent<AudioSource>();
			// The cloud is a separate prefab root, and the trap holds it only in
			// poisonCloudPrefab.
			cloud.gameObject.AddComponent<PoisonCloudVolumeAdjuster>();
			trap.poisonCloudPrefab = cloud.gameObject;
			return trap.gameObject;
		}
	}

	// The bosses, as their prefab files would hold them: the Boss with its bodies (tag "BossBody", layer 30) that
	// weapons and explosions hurt, and the room creator places them with their health, damage and chests.
	public static class BossPrefabs
	{
		/// <summary>
		/// Used by Hydra body parts and head, Mr Bigguns' body and head, Jazza's parts and every
		/// boss health-bar span.
		/// </summary>
		public const int BossBodyLayer = 30;

		public static void Build(PrefabMaster pm, LevelCreator lc, Prefabs p)
		{
			// The health bar is made only when the PrefabMaster has none yet, so an existing one
			// is kept.
			if (!pm.creatureHealthBarGuiTexture)
			{
				GUITexture bar = p.Make<GUITexture>("CreatureHealthBar");
				bar.texture = new Texture2D(8, 8);
				bar.color = new Color(0.8f, 0.1f, 0.1f, 1);
				// The 8 × 8 texture is drawn through a pixel inset 60 pixels wide and 6 high, in
				// dark red.
				bar.pixelInset = new Rect(0, 0, 60, 6);
				pm.creatureHealthBarGuiTexture = bar.gameObject;
			}
			// The waypoint is an empty prefab; nothing is added to it here.
			pm.jazzaWaypoint = p.Make("JazzaWaypoint");
			pm.jazza = JazzaPrefab(pm, p);
			pm.rhinoCatBoss = MrBiggunsPrefab(p);
			// The lair is built last, after the Jazza and Mr Bigguns prefabs.
			pm.hydraLairRoom = HydraLairRoomPrefab(lc, p);
		}

		// The Hydra lair: its passages and the lair itself (a pool of acid water that hurts, three hydras rising
		// from it, the chests they lock), laid out by the room creator from these prefabs.
		static GameObject HydraLairRoomPrefab(LevelCreator lc, Prefabs p)
		{
			GameObject go = p.Make("HydraLairRoom");
			// This one looping AudioSource is both the room's music source and its speechSource.
			AudioSource music = go.AddComponent<AudioSource>();
			music.loop = true;
			HydraLairRoom room = go.AddComponent<HydraLairRoom>();
			room.prefab = LevelCreatorRoomPrefab.HydraLair;
			room.roomName = "Hydra Lair";
			room.roomType = LevelCreatorRoomType.DrunkenWalk;
			room.speechSource = music;
			room.subtitleTextColor = Color.white;
			room.subtitleBackgroundColor = new Color(0, 0, 0, 0.5f);
			// Only the left passage asks for a sister passage from the previous room; the right
			// one keeps the default.
			LevelCreatorPassage left = p.Make<LevelCreatorPassage>("HydraLair Passage Left", "Passage");
			left.side = LevelCreatorPassageSide.Left;
			left.createSisterPassageFromPreviousRoom = true;
			// requiredObjects holds, in order, the left passage, a placeholder tagged "HydraLair",
			// and the right passage.
			room.requiredObjects.Add(left.gameObject);
			room.requiredObjects.Add(p.Make("HydraLairPlaceholder", "HydraLair"));
			LevelCreatorPassage right = p.Make<LevelCreatorPassage>("HydraLair Passage Right", "Passage");
			right.side = LevelCreatorPassageSide.Right;
			room.requiredObjects.Add(right.gameObject);

			// The hydra must be built before the water damage trigger further down, which reads
			// its vomit's explosion through this prefab.
			room.hydraPrefab = HydraPrefab(p);
			room.managerPrefab = HydraManagerPrefab(p);
			// These come from the LevelCreator and must already be set there.
			room.wallBlockPrefab = lc.wallPrefab;
			room.fadeToBlackPrefab = lc.fadeToBlackPrefab;
			// Sorting orders layer the decor: grime container at −1 behind everything, grime on
			// blocks at 1, glow at 2, bubbles and surface popping at 3, level with the water
			// tiles.
			room.grimeContainerPrefab = Decor(p, "HydraGrimeContainer", -1);
			room.grimeOnBlocksPrefab = Decor(p, "HydraGrimeOnBlocks", 1);
			room.waterBubblesPrefab = Decor(p, "HydraWaterBubbles", 3);
			room.waterSurfacePoppingPrefab = Decor(p, "HydraWaterSurfacePopping", 3);
			room.waterGlowPrefab = Decor(p, "HydraWaterGlow", 2);

			HydraSplashCreator splash = p.Make<HydraSplashCreator>("HydraSplashCreator");
			// The splash points are 15 apart at y −1.5, the same height as the water tiles.
			splash.pointA = Kit.Go("PointA", splash.transform, null, 0, -1.5f);
			splash.pointB = Kit.Go("PointB", splash.transform, null, 15, -1.5f);
			splash.splashSystem = Kit.Child<ParticleSystem>(splash.transform, "Splash");
			room.splashCreatorPrefab = splash.gameObject;

			// The water's surface: tiles drifting along, the first and last stretching to fill the gap.
			HydraWaterContainer water = p.Make<HydraWaterContainer>("HydraWaterContainer");
			water.speed = 0.5f;
			// Seven tiles at x = i × 2.25, running from 0 to 13.5, all at y −1.5 and sorting order
			// 3.
			for (int i = 0; i < 7; i++) Kit.Sprite(Kit.Go("Water" + (i + 1), water.transform, null, i * 2.25f, -1.5f), 3);
			room.waterContainerPrefab = water.gameObject;

			HydraWaterDamageTrigger damager = p.Make<HydraWaterDamageTrigger>("HydraWaterDamageTrigger");
			// A 1 × 1.5 box scaled by 12 in x covers 12 × 1.5 units once the scale applies.
			damager.transform.localScale = new Vector3(12, 1, 1);
			Kit.Box(damager.gameObject, 1, 1.5f, true);
			// The water uses the same explosion prefab as the hydra's vomit, reached through
			// Hydra, its head and the vomit prefab.
			damager.explosionPrefab = room.hydraPrefab.GetComponent<Hydra>().head.vomitPrefab.GetComponent<HydraVomit>().explosionPrefab;
			room.waterDamageTriggerPrefab = damager.gameObject;
			return go;
		}

		/// <summary>
		/// Adds an AudioSource with a silent mono clip at 44100 Hz, seconds × 44100 samples long.
		/// For 8 s that is 352800 samples; for 32.255 s, 1422445 once the cast drops the fraction.
		/// </summary>
		static AudioSource Music(GameObject go, string name, float seconds)
		{
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
			return source;
		}

		/// <summary>
		/// Each decor prefab is an empty root with one sprite at the given sorting order.
		/// </summary>
		static GameObject Decor(Prefabs p, string name, int sortingOrder)
		{
			GameObject go = p.Make(name);
			Kit.Sprite(go, sortingOrder);
			return go;
		}

		// The Hydra lair's manager (tag "HydraManager"): its three hydras, the lair's music and the fanfare.
		static GameObject HydraManagerPrefab(Prefabs p)
		{
			// Tagged "HydraManager". The hydras array has three slots that are left null here.
			HydraManager manager = p.Make<HydraManager>("HydraManager", "HydraManager");
			manager.hydras = new Hydra[3];
			// Two 8-second music sources and two 32.255-second fanfares, each its own AudioSource
			// on the manager.
			manager.musicA = Music(manager.gameObject, "HydraMusicA", 8);
			manager.musicB = Music(manager.gameObject, "HydraMusicB", 8);
			manager.fanfareA = Music(manager.gameObject, "HydraFanfareA", 32.255f);
			manager.fanfareB = Music(manager.gameObject, "HydraFanfareB", 32.255f);
			// The star position is 6 above the manager.
			manager.starPosition = Kit.Go("StarPosition", manager.transform, null, 0, 6);
			return manager.gameObject;
		}

		/// <summary>
		/// Makes one tagged boss-body circle on layer 30 linked back to its hydra. The head case
		/// gets radius 0.7, but only neck parts are built through this.
		/// </summary>
		static HydraBody HydraPart(Hydra hydra, Transform parent, string name, float x, float y, HydraBodyPart part)
		{
			HydraBody body = Kit.Child<HydraBody>(parent, name, x, y);
			body.gameObject.tag = "BossBody";
			body.gameObject.layer = BossBodyLayer;
			body.boss = hydra;
			body.part = part;
			// Head parts get a 0.7 circle and everything else 0.5.
			Kit.Circle(body.gameObject, part == HydraBodyPart.Head ? 0.7f : 0.5f, true);
			return body;
		}

		// A Hydra rises from the lair's water: a neck of body parts up to its head, which looks at the hero and
		// vomits acid at them.
		static GameObject HydraPrefab(Prefabs p)
		{
			Hydra hydra = p.Make<Hydra>("Hydra");
			GameObject go = hydra.gameObject;
			// The prefab starts alive.
			hydra.isAlive = true;
			hydra.bloodColor = new Color(0.4f, 0.6f, 0.2f, 1);
			hydra.bloodSplash = Kit.Child<ParticleSystem>(go.transform, "BloodSplash");
			hydra.vomitExplosion = Kit.Child<ParticleSystem>(go.transform, "VomitExplosion");
			// Each call makes its own list, so body and head sprites are separate arrays of four.
			hydra.bodySprites = BloodSprites().ToArray();
			hydra.headSprites = BloodSprites().ToArray();
			// One flasher on the root collects the head sprite and all three neck sprites.
			SpriteHitFlasher flasher = go.AddComponent<SpriteHitFlasher>();
			go.AddComponent<HydraBodyBase>();

			// The head starts at 3.2. headSpot is also at 3.2 but is a child of the root, not the
			// head, so it stays put when the head moves.
			HydraHead head = Kit.Child<HydraHead>(go.transform, "HydraHead", 0, 3.2f);
			hydra.head = head;
			head.hydra = hydra;
			head.canVomit = true;
			head.headSpot = Kit.Go("HeadSpot", go.transform, null, 0, 3.2f);
			head.vomitSpawnPoint = Kit.Go("VomitSpawnPoint", head.transform, null, 0.9f, 0);
			head.nosePoint = Kit.Go("NosePoint", head.transform, null, 1, 0.2f);
			head.lookAtHelper = Kit.Go("LookAtHelper", head.transform);
			head.vomitSound = head.gameObject.AddComponent<AudioSource>();
			head.hitSound = head.gameObject.AddComponent<AudioSource>();
			head.deathSound = head.gameObject.AddComponent<AudioSource>();
			Kit.Child<HydraNostril>(head.nosePoint.transform, "Nostril").gameObject.AddComponent<ParticleSystem>();
			// The head is itself a HydraBody, with the same tag, layer and 0.7 circle the helper
			// would give a head.
			HydraBody headBody = head.gameObject.AddComponent<HydraBody>();
			head.gameObject.tag = "BossBody";
			head.gameObject.layer = BossBodyLayer;
			headBody.boss = hydra;
			headBody.part = HydraBodyPart.Head;
			// The head's bodyAbove is itself: it is the top of the chain that the neck parts
			// follow.
			headBody.bodyAbove = headBody;
			Kit.Circle(head.gameObject, 0.7f, true);
			SpriteRenderer headSprite = Kit.Sprite(head.gameObject, 6);
			flasher.sprites.Add(headSprite);
			head.gameObject.AddComponent<HydraHeadFlinch>().head = head;
			// Flinching starts disabled.
			head.GetComponent<HydraHeadFlinch>().enabled = false;
			head.jaw = Kit.Child<HydraJaw>(head.transform, "HydraJaw", 0.3f, -0.3f);
			// The jaw sprite is on its own child at order 7, in front of the head's 6, and Kit.Go
			// is given "BossBody" for it.
			head.jaw.sr = Kit.Sprite(Kit.Go("HydraJawSprite", head.jaw.transform, "BossBody"), 7);
			head.jaw.spitSplash = Kit.Child<ParticleSystem>(head.jaw.transform, "SpitSplash");
			head.jaw.enabled = false;
			List<HydraHeadMover> movers = new List<HydraHeadMover>();
			// Two HydraHeadMovers go on the root, the first for the x axis and the second for y,
			// both driving the same head.
			foreach (bool xAxis in new[] { true, false })
			{
				HydraHeadMover mover = go.AddComponent<HydraHeadMover>();
				mover.xAxis = xAxis;
				mover.head = head;
				movers.Add(mover);
			}
			head.headMovers = movers.ToArray();

			// The neck, from the water up: each part turns towards the one above it.
			List<SpriteRenderer> neckSprites = new List<SpriteRenderer>();
			HydraBody above = headBody;
			// Counting down builds HydraBody3 at 2.4, HydraBody2 at 1.6 and HydraBody1 at 0.8.
			// Each points at the part built before it, so Body3 points to the head and Body1 to
			// Body2.
			for (int i = 3; i >= 1; i--)
			{
				HydraBody neck = HydraPart(hydra, go.transform, "HydraBody" + i, 0, i * 0.8f, HydraBodyPart.Body);
				neck.bodyAbove = above;
				above = neck;
				// Neck sprites are at order 5, behind the head. They are listed from the top down.
				SpriteRenderer sprite = Kit.Sprite(neck.gameObject, 5);
				neckSprites.Add(sprite);
				flasher.sprites.Add(sprite);
			}
			hydra.bodySpriteRenderers = neckSprites.ToArray();
			// The bar is 2 wide at 4.4, above the head's starting height of 3.2.
			hydra.healthBar = HealthBar(hydra, 2, 4.4f);

			// Its vomit homes in on the hero for a while and bursts on what it hits.
			HydraVomit vomit = p.Make<HydraVomit>("HydraVomit");
			// No gravity and no rotation, so the vomit moves only as its script drives it.
			Rigidbody2D body = vomit.gameObject.AddComponent<Rigidbody2D>();
			body.gravityScale = 0;
			body.fixedAngle = true;
			Kit.Circle(vomit.gameObject, 0.3f);
			Kit.Sprite(vomit.gameObject, 8);
			vomit.carrot = Kit.Go("Carrot", vomit.transform);
			vomit.particles = Kit.Child<ParticleSystem>(vomit.transform, "Particles");
			vomit.trailingParticles = Kit.Child<ParticleSystem>(vomit.transform, "TrailingParticles");
			vomit.trailingParticles.gameObject.AddComponent<HydraVomitTrail>();
			// This explosion is also what the lair's water damage trigger spawns.
			HydraVomitExplosion explosion = p.Make<HydraVomitExplosion>("HydraVomitExplosion");
			explosion.gameObject.AddComponent<AudioSource>();
			vomit.explosionPrefab = explosion.gameObject;
			head.vomitPrefab = vomit.gameObject;
			return go;
		}

		/// <summary>
		/// Builds four blank 1 × 1-unit sprites and returns a new list on each call.
		/// </summary>
		static List<Sprite> BloodSprites()
		{
			List<Sprite> sprites = new List<Sprite>();
			for (int i = 0; i < 4; i++)	// unhurt to nearly dead
				sprites.Add(Sprite.Create(new Texture2D(32, 32), new Rect(0, 0, 32, 32), new Vector2(0.5f, 0.5f), 32f));
			return sprites;
		}

		/// <summary>
		/// The span is a child of the creature at height y, a width × 0.2 box on layer 30. Its
		/// collider is disabled and stored in bar.coll.
		/// </summary>
		static CreatureHealthBar HealthBar(Creature creature, float width, float y)
		{
			BoxCollider2D span = Kit.Box(Kit.Go("HealthBarSpan", creature.transform, null, 0, y), width, 0.2f, true);
			span.gameObject.layer = BossBodyLayer;
			span.enabled = false;
			CreatureHealthBar bar = span.gameObject.AddComponent<CreatureHealthBar>();
			bar.coll = span;
			bar.creature = creature;
			return bar;
		}

		// Mr Bigguns turned boss (after his laxative): leaps at the hero and back, turns round and shoots his spikes.
		static GameObject MrBiggunsPrefab(Prefabs p)
		{
			// Tagged "MrBigguns", with a root box of 3 × 2.5.
			GameObject go = p.Make("MrBigguns", "MrBigguns");
			Rigidbody2D rb = go.AddComponent<Rigidbody2D>();
			rb.fixedAngle = true;
			Kit.Box(go, 3, 2.5f);
			go.AddComponent<ObjectIsFlipping>().enabled = false;
			// RhinoCat and RhinoCatBoss share the root, linked through boss.rhinoCat. The head
			// sprite is also handed to the cat as cat.head.
			RhinoCat cat = go.AddComponent<RhinoCat>();
			cat.jumpSound = go.AddComponent<AudioSource>();
			cat.jumpParticles = Kit.Child<ParticleSystem>(go.transform, "CatJumpParticles");
			RhinoCatBoss boss = go.AddComponent<RhinoCatBoss>();
			boss.isAlive = true;
			boss.rhinoCat = cat;
			boss.bloodColor = new Color(0.7f, 0, 0, 1);
			boss.floatingTextSpawnPoint = Kit.Go("FloatingTextSpawnPoint", go.transform, null, 0, 2.2f);
			SpriteHitFlasher flasher = go.AddComponent<SpriteHitFlasher>();

			boss.body = Kit.Sprite(Kit.Go("Body", go.transform), 6);
			boss.head = Kit.Sprite(Kit.Go("Head", go.transform, null, 1.3f, 0.6f), 7);
			cat.head = boss.head.gameObject;
			RhinoCatHead head = boss.head.gameObject.AddComponent<RhinoCatHead>();
			head.mrBigguns = cat;
			head.duration = 0.6f;
			// The head moves between y 0.7 and 0.5 over 0.6.
			head.yUp = 0.7f;
			head.yDown = 0.5f;
			boss.bodySprites = BloodSprites();
			boss.headSprites = BloodSprites();
			// Both the body and the head become tagged boss parts on layer 30, each with its own
			// box and a RhinoCatBossBody pointing to the boss.
			foreach (SpriteRenderer part in new[] { boss.body, boss.head })
			{
				flasher.sprites.Add(part);
				part.gameObject.tag = "BossBody";
				part.gameObject.layer = BossBodyLayer;
				// The body's box matches the root's 3 × 2.5; the head's is 1.2 × 1.2.
				Kit.Box(part.gameObject, part == boss.body ? 3 : 1.2f, part == boss.body ? 2.5f : 1.2f, true);
				part.gameObject.AddComponent<RhinoCatBossBody>().boss = boss;
			}
			// The tail is a child 0.5 further out from a pivot at −1.5, so it starts at x −2.
			// Turning the pivot swings the tail around that point.
			GameObject tailPivot = Kit.Go("TailPivot", go.transform, null, -1.5f, 0.3f);
			boss.tail = Kit.Child<RhinoCatTail>(tailPivot.transform, "Tail", -0.5f, 0);
			boss.tail.duration = 0.5f;
			Kit.Sprite(boss.tail.gameObject, 5);
			boss.tail.gameObject.AddComponent<PolygonCollider2D>().isTrigger = true;
			ObjectAlwaysFacesHero faces = go.AddComponent<ObjectAlwaysFacesHero>();
			// Facing the hero is judged through the body sprite.
			faces.spriteRenderer = boss.body;
			boss.healthBar = HealthBar(boss, 3, 2);

			// Five spikes at x −1, −0.5, 0, 0.5 and 1, all at 1.3, angled 60, 30, 0, −30 and −60
			// degrees: a fan over his back.
			for (int i = 0; i < 5; i++)
			{
				SpriteRenderer spike = Kit.Sprite(Kit.Go("Spike" + (i + 1), go.transform, null, -1 + i * 0.5f, 1.3f), 5);
				spike.transform.localEulerAngles = new Vector3(0, 0, 60 - i * 30);
				boss.spikes.Add(spike);
			}
			// Two floor checkers, 1 either side of centre at −1.35.
			boss.feetFloorCheckers.Add(Kit.Go("LeftFoot", go.transform, null, -1, -1.35f));
			boss.feetFloorCheckers.Add(Kit.Go("RightFoot", go.transform, null, 1, -1.35f));
			boss.shootSpikesSound = go.AddComponent<AudioSource>();
			boss.feetLandingSound = go.AddComponent<AudioSource>();
			boss.squealSound = go.AddComponent<AudioSource>();
			boss.deathSound = go.AddComponent<AudioSource>();
			boss.jumpParticles = Kit.Child<ParticleSystem>(go.transform, "JumpParticles");
			boss.landingParticles = Kit.Child<ParticleSystem>(go.transform, "LandingParticles");
			boss.bloodSplash = Kit.Child<ParticleSystem>(go.transform, "BloodSplash");
			// Three blood splashes under the body and three under the head, besides the one on the
			// root.
			boss.bodyBloodSplash1 = Kit.Child<ParticleSystem>(boss.body.transform, "BloodSplash1");
			boss.bodyBloodSplash2 = Kit.Child<ParticleSystem>(boss.body.transform, "BloodSplash2");
			boss.bodyBloodSplash3 = Kit.Child<ParticleSystem>(boss.body.transform, "BloodSplash3");
			boss.headBloodSplash1 = Kit.Child<ParticleSystem>(boss.head.transform, "BloodSplash1");
			boss.headBloodSplash2 = Kit.Child<ParticleSystem>(boss.head.transform, "BloodSplash2");
			boss.headBloodSplash3 = Kit.Child<ParticleSystem>(boss.head.transform, "BloodSplash3");

			// A spike flies up a little, then homes in on the hero.
			RhinoCatSpikeProjectile projectile = p.Make<RhinoCatSpikeProjectile>("RhinoCatSpikeProjectile");
			// The projectile's sprite is on a child at order 9. Its carrot is a second child.
			projectile.sprite = Kit.Sprite(Kit.Go("Sprite", projectile.transform), 9);
			projectile.carrot = Kit.Go("Carrot", projectile.transform);
			Kit.Circle(projectile.gameObject, 0.3f, true);
			// 4410 samples at 44100 Hz makes a 0.1-second clip.
			projectile.hitSoundClip = AudioClip.Create("SpikeHit", 4410, 1, 44100, false);
			boss.spikeProjectilePrefab = projectile.gameObject;
			return go;
		}

		/// <summary>
		/// Each part is a tagged child on layer 30 with a kinematic rigidbody, so physics does not
		/// push it, and its own circle of the given radius.
		/// </summary>
		static JazzaBossBody JazzaPart(Jazza jazza, Transform parent, string name, float x, float y, float radius)
		{
			JazzaBossBody part = Kit.Child<JazzaBossBody>(parent, name, x, y);
			part.gameObject.tag = "BossBody";
			part.gameObject.layer = BossBodyLayer;
			part.boss = jazza;
			Kit.Sprite(part.gameObject, 6);
			part.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
			Kit.Circle(part.gameObject, radius);
			part.blackParticles = Kit.Child<ParticleSystem>(part.transform, "BlackParticles");
			part.deathExplosionSound = part.gameObject.AddComponent<AudioSource>();
			return part;
		}

		// Jazza floats between his waypoints casting glowballs, mass attacks and swapper orbs at the hero.
		static GameObject JazzaPrefab(PrefabMaster pm, Prefabs p)
		{
			// Tagged "Jazza", with the name set to "Jazza" again on the object.
			Jazza jazza = p.Make<Jazza>("Jazza", "Jazza");
			GameObject go = jazza.gameObject;
			go.name = "Jazza";
			jazza.prefabMaster = pm;
			jazza.attackSpeed = 1;
			jazza.isAlive = true;
			jazza.enabled = false;	// until he comes into view (Init)
			// Jazza's blood colour is purple.
			jazza.bloodColor = new Color(0.6f, 0.2f, 0.8f, 1);
			Kit.Sprite(go, 5);	// his glow: in view, he wakes (OnBecameVisible)
			jazza.floatingTextSpawnPoint = Kit.Go("FloatingTextSpawnPoint", go.transform, null, 0, 2.5f);
			go.AddComponent<ObjectIsFlipping>().enabled = false;
			ObjectAlwaysFacesHero faces = go.AddComponent<ObjectAlwaysFacesHero>();
			// One flasher gathers the head and both balls' sprites, as added in the loop below.
			SpriteHitFlasher flasher = go.AddComponent<SpriteHitFlasher>();

			// The head and both balls are children of Body, so moving or shaking Body carries all
			// three. The shaker starts disabled.
			jazza.body = Kit.Child<JazzaBody>(go.transform, "Body");
			jazza.shaker = jazza.body.gameObject.AddComponent<JazzaShaker>();
			jazza.shaker.enabled = false;
			jazza.head = JazzaPart(jazza, jazza.body.transform, "Head", 0, 1.2f, 1f);
			// The two balls are mirrored at x ±0.8, y −0.4, each with radius 0.7; the head is at
			// 1.2 with radius 1.
			jazza.frontBall = JazzaPart(jazza, jazza.body.transform, "FrontBall", 0.8f, -0.4f, 0.7f);
			jazza.backBall = JazzaPart(jazza, jazza.body.transform, "BackBall", -0.8f, -0.4f, 0.7f);
			// Facing the hero is judged through the head's sprite.
			faces.spriteRenderer = jazza.head.GetComponent<SpriteRenderer>();
			foreach (JazzaBossBody part in new[] { jazza.head, jazza.frontBall, jazza.backBall })
				flasher.sprites.Add(part.GetComponent<SpriteRenderer>());

			// The bar is 2.5 wide at 2.2.
			jazza.healthBar = HealthBar(jazza, 2.5f, 2.2f);

			jazza.swapperOrbSpawnPoint = Kit.Go("SwapperOrbSpawnPoint", go.transform, null, 0, 2.5f);
			jazza.heroKatanaPosition = Kit.Go("HeroKatanaPosition", go.transform, null, -2, 0);
			jazza.launchParticles = Kit.Child<ParticleSystem>(go.transform, "LaunchParticles");
			jazza.swapperOrbExplosion = Kit.Child<ParticleSystem>(go.transform, "SwapperOrbExplosion");
			jazza.bodyHitParticles = Kit.Child<ParticleSystem>(go.transform, "BodyHitParticles");
			// Four bruise particle systems, Bruise1 to Bruise4, under Body so they move with it.
			for (int i = 0; i < 4; i++)
				jazza.bruiseParticles.Add(Kit.Child<ParticleSystem>(jazza.body.transform, "Bruise" + (i + 1)));
			jazza.launchGlowballSound = go.AddComponent<AudioSource>();
			jazza.swapperOrbInitSound = go.AddComponent<AudioSource>();
			jazza.yelpSound = go.AddComponent<AudioSource>();
			jazza.bruiseEnabledSound = go.AddComponent<AudioSource>();
			jazza.fanfare = go.AddComponent<AudioSource>();
			jazza.arrowPrefab = p.Make<JazzaArrow>("JazzaArrow").gameObject;
			// Sorting order 20 is the highest in this file, so the arrow draws over every sprite
			// here.
			Kit.Sprite(jazza.arrowPrefab, 20);

			// The glowball bounces about until it hits the hero or has bounced enough.
			JazzaGlowball glowball = p.Make<JazzaGlowball>("JazzaGlowball");
			Kit.Sprite(glowball.gameObject, 9);
			glowball.gameObject.AddComponent<Rigidbody2D>();
			// With bounciness 1 and no friction, the ball keeps its speed off each bounce. It has
			// a default Rigidbody2D, so gravity still applies.
			Kit.Circle(glowball.gameObject, 0.3f).sharedMaterial = new PhysicsMaterial2D { bounciness = 1, friction = 0 };
			glowball.splashHit = Kit.Child<ParticleSystem>(glowball.transform, "SplashHit");
			glowball.splashHitSound = glowball.gameObject.AddComponent<AudioSource>();
			glowball.destroySound = glowball.gameObject.AddComponent<AudioSource>();
			// 4410 samples at 44100 Hz make a 0.1-second clip.
			glowball.destroySound.clip = AudioClip.Create("GlowballDestroyed", 4410, 1, 44100, false);
			jazza.glowballPrefab = glowball.gameObject;

			// The swapper orb waits by him, then homes in on the hero and swaps their weapon.
			JazzaSwapperOrb orb = p.Make<JazzaSwapperOrb>("JazzaSwapperOrb");
			// The orb gets a sprite and a sound only; no rigidbody or collider is added here.
			Kit.Sprite(orb.gameObject, 9);
			orb.beginMovingSound = orb.gameObject.AddComponent<AudioSource>();
			orb.contactClip = AudioClip.Create("SwapperOrbContact", 4410, 1, 44100, false);
			orb.floatingTextColor = new Color(1, 0.63f, 0.93f, 1);
			// The orb starts disabled, so it does not move until it is switched on.
			orb.enabled = false;
			jazza.swapperOrbPrefab = orb.gameObject;
			return go;
		}
	}
}
