/*
 * Scripts a ten-step cutscene in which a spawned leaper walks up to Lady T, snatches her and
 * carries her off, and Mr Bigguns then leaps after it. GetTotalSequences builds the leaper and its
 * walk target before any step runs. BeginNextSequence advances sequence and runs the matching
 * step, which sets the subtitle, camera pan, talking point and jumping rigidbody before calling
 * UpdateCutscene. Steps 1, 5 and 9 set isPlayingEvent, and steps 5 and 9 continue through Invoke
 * callbacks that clear it and call BeginNextSequence again. Finish destroys the spawned actors,
 * marks Lady T as caged and cancels pending invokes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Kidnapping : CutsceneController
{
	public float duration;

	public KidnappingTrigger trigger;

	public NPC ladyT;

	public Leaper leaper;

	public TalkingPoint leaperTalkingPoint;

	public Vector3 leaperSpawnPoint;

	public RhinoCat mrBigguns;

	public SmoothStepHelper ssh;

	public Kidnapping()
	{
	}

	/// <summary>
	/// Besides returning the step count of 10 (indices 0 to 9), this builds the scene, and each
	/// call instantiates another leaper and walk target.
	/// </summary>
	public override int GetTotalSequences()
	{
		PrefabMaster prefabMaster = this.hero.ui.prefabMaster;
		// The leaper appears 13 units to the right of the trigger, and step 5 sends it back to
		// this same point.
		this.leaperSpawnPoint = this.trigger.transform.position + new Vector3(13f, 0f, 0f);
		UnityEngine.Object @object = UnityEngine.Object.Instantiate(prefabMaster.leaper, this.leaperSpawnPoint, Quaternion.identity);
		this.leaper = (Leaper)((GameObject)@object).GetComponent(typeof(Leaper));
		this.leaper.cutsceneController = (CutsceneController)this.GetComponent(typeof(CutsceneController));
		// The leaper's own script and Monster component are switched off and its patrol component
		// is destroyed, so only the walk components enabled in steps 1 and 5 move it.
		this.leaper.enabled = false;
		this.leaper.GetComponent<Monster>().enabled = false;
		UnityEngine.Object.Destroy(this.leaper.GetComponent<MonsterIsPatrolling>());
		GameObject gameObject = this.leaper.gameObject;
		gameObject.layer = 10;
		Vector3 localScale = this.leaper.transform.localScale;
		// A negative x scale mirrors the leaper's sprite.
		localScale.x = -1f;
		this.leaper.transform.localScale = localScale;
		// Triples the base move speed (for example, 2 becomes 6) for the approach and escape
		// walks.
		this.leaper.GetComponent<Monster>().baseMoveSpeed = this.leaper.GetComponent<Monster>().baseMoveSpeed * 3;
		this.hero.levelCreator.AddToCurrentLevel(this.leaper.gameObject);
		// An empty object 2 units to the right of Lady T serves as the walk target, and it is
		// added to the current level. Step 5 moves this same object to the spawn point instead of
		// creating a new one.
		GameObject gameObject2 = new GameObject();
		gameObject2.transform.position = this.ladyT.transform.position + new Vector3(2f, 0f, 0f);
		this.hero.levelCreator.AddToCurrentLevel(gameObject2);
		this.leaper.monsterIsWalkingToTarget.target = gameObject2;
		this.leaper.monsterIsWalkingToTarget.startSpot = this.leaper.transform.position;
		// The walk component gets this controller, but walking stays disabled until step 1 enables
		// it.
		this.leaper.monsterIsWalkingToTarget.cutsceneController = this.leaper.cutsceneController;
		this.leaper.GetComponent<MonsterIsWalking>().enabled = false;
		// Caches the leaper's child TalkingPoint so step 2 can place its subtitle there.
		Component component = ((Transform)this.leaper.transform.Find("TalkingPoint")).GetComponent(typeof(TalkingPoint));
		this.leaperTalkingPoint = (TalkingPoint)component;
		return 10;
	}

	public override void BeginNextSequence()
	{
		this.sequence++;
		// Once sequence passes totalSequences - 1, the scene ends instead. With 10 steps, the call
		// after step 9 makes sequence 10 and runs EndScene.
		if (this.sequence <= this.totalSequences - 1)
		{
			int num = this.sequence;
			if (num == 0)
			{
				Hero hero = null;
				// Heals every hero to full unless the final punishment forbids it, and adds the
				// missing amount to stats. For example, max 100 and health 35 adds 65 to
				// healthRecovered.
				if (!this.hero.ui.punisher.finalPunishments.NoHealingFromLadyTallowmere())
				{
					IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.hero.ui.gameInfo.heroes);
					while (enumerator.MoveNext())
					{
						object current = enumerator.Current;
						if (!(current is Hero))
						{
							current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Hero));
						}
						hero = (Hero)current;
						hero.stats.healthRecovered = hero.stats.healthRecovered + (hero.maxHealth - hero.health);
						UnityRuntimeServices.Update(enumerator, hero);
						hero.health = hero.maxHealth;
						UnityRuntimeServices.Update(enumerator, hero);
					}
				}
				// The anchor is parented to Lady T, 0.4 units up, so the camera pan follows her.
				this.anchor.transform.parent = this.ladyT.transform;
				this.anchor.transform.localPosition = new Vector3(0f, 0.4f, 0f);
				this.cutscene.PanToTarget(this.anchor, 6f, 1f);
				this.cutscene.SetTalkingPoint(((QuestGiver)this.ladyT.GetComponent(typeof(QuestGiver))).talkingPoint);
				this.subtitle = "Hello, hero!  I'm taking Mr Bigguns for a walk.";
				this.cutscene.rigidbodyJumper.SetRigidbody(this.ladyT.rigidbody2D);
				// Turns each hero to face Lady T.
				IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(this.hero.ui.gameInfo.heroes);
				while (enumerator2.MoveNext())
				{
					object current2 = enumerator2.Current;
					if (!(current2 is Hero))
					{
						current2 = Boo.Lang.Runtime.RuntimeServices.Coerce(current2, typeof(Hero));
					}
					hero = (Hero)current2;
					((ObjectIsFlipping)hero.GetComponent(typeof(ObjectIsFlipping))).FlipTowardsX(this.ladyT.transform.position.x);
					UnityRuntimeServices.Update(enumerator2, hero);
				}
				this.UpdateCutscene();
			}
			else if (num == 1)
			{
				// A random upward force of 125 to 135 makes Lady T hop, and she then turns toward
				// the leaper.
				this.ladyT.rigidbody2D.AddForce(new Vector2(0f, UnityEngine.Random.Range(125f, 135f)));
				this.subtitle = "Um...";
				this.cutscene.rigidbodyJumper.SetRigidbody(this.ladyT.rigidbody2D);
				((ObjectAlwaysFacesHero)this.ladyT.GetComponent(typeof(ObjectAlwaysFacesHero))).enabled = false;
				((ObjectIsFlipping)this.ladyT.GetComponent(typeof(ObjectIsFlipping))).FlipTowardsX(this.leaper.transform.position.x);
				// Mr Bigguns turns toward the leaper one second later through FlipKitty.
				this.Invoke("FlipKitty", 1f);
				// Starts the leaper walking to the target beside Lady T and sets isPlayingEvent.
				// This step schedules no continuation of its own.
				this.leaper.monsterIsWalkingToTarget.enabled = true;
				this.cutscene.isPlayingEvent = true;
				this.leaper.GetComponent<MonsterIsWalking>().enabled = true;
				this.UpdateCutscene();
			}
			else if (num == 2)
			{
				// The anchor moves onto the leaper, centred horizontally on it, so the camera now
				// follows the attacker.
				this.anchor.transform.parent = this.leaper.transform;
				Vector3 localPosition = this.anchor.transform.localPosition;
				localPosition.x = 0f;
				this.anchor.transform.localPosition = localPosition;
				this.cutscene.PanToTarget(this.anchor, 5.5f, 0.7f);
				this.cutscene.rigidbodyJumper.SetRigidbody(this.leaper.rigidbody2D);
				this.subtitle = "Ah, Lady Tallowmere!  Come here, my pretty.";
				this.cutscene.SetTalkingPoint(this.leaperTalkingPoint);
				this.UpdateCutscene();
			}
			else if (num == 3)
			{
				// Lady T's Rigidbody2D is destroyed and she is parented to the leaper, so physics
				// no longer moves her and she travels with it.
				UnityEngine.Object.Destroy(this.ladyT.GetComponent<Rigidbody2D>());
				this.ladyT.transform.parent = this.leaper.transform;
				// KidnappingSnatching is added disabled so it cannot update before Init records
				// its poses, and Init enables it.
				KidnappingSnatching kidnappingSnatching = (KidnappingSnatching)this.gameObject.AddComponent(typeof(KidnappingSnatching));
				kidnappingSnatching.enabled = false;
				kidnappingSnatching.cutsceneController = (Kidnapping)this.GetComponent(typeof(Kidnapping));
				kidnappingSnatching.Init();
				((KidnappingThrashing)this.ladyT.GetComponent(typeof(KidnappingThrashing))).Init();
				// The leaper script and its arms are disabled so the fixed arm angles below hold.
				// On the sorting layer set below, order -1 draws the arms over the left blade
				// (-2), which is drawn over the right blade (-3).
				this.leaper.enabled = false;
				this.leaper.leftArm.enabled = false;
				this.leaper.rightArm.enabled = false;
				Vector3 localEulerAngles = this.leaper.leftArm.transform.localEulerAngles;
				localEulerAngles.z = 113.6f;
				this.leaper.leftArm.transform.localEulerAngles = localEulerAngles;
				Vector3 localEulerAngles2 = this.leaper.rightArm.transform.localEulerAngles;
				localEulerAngles2.z = 281.0863f;
				this.leaper.rightArm.transform.localEulerAngles = localEulerAngles2;
				((SpriteRenderer)this.leaper.leftArm.GetComponent(typeof(SpriteRenderer))).sortingLayerID = 23;
				((SpriteRenderer)this.leaper.leftArm.GetComponent(typeof(SpriteRenderer))).sortingOrder = -1;
				((SpriteRenderer)this.leaper.rightArm.GetComponent(typeof(SpriteRenderer))).sortingLayerID = 23;
				((SpriteRenderer)this.leaper.rightArm.GetComponent(typeof(SpriteRenderer))).sortingOrder = -1;
				((SpriteRenderer)this.leaper.leftBlade.GetComponent(typeof(SpriteRenderer))).sortingLayerID = 23;
				((SpriteRenderer)this.leaper.leftBlade.GetComponent(typeof(SpriteRenderer))).sortingOrder = -2;
				((SpriteRenderer)this.leaper.rightBlade.GetComponent(typeof(SpriteRenderer))).sortingLayerID = 23;
				((SpriteRenderer)this.leaper.rightBlade.GetComponent(typeof(SpriteRenderer))).sortingOrder = -3;
				this.cutscene.PanToTarget(this.anchor, 5f, 0.7f);
				this.cutscene.rigidbodyJumper.SetRigidbody(this.leaper.rigidbody2D);
				this.subtitle = "Ha ha ha!  Feel the wrath of the immobilising cutscene!";
				this.UpdateCutscene();
			}
			else if (num == 4)
			{
				// The anchor stays parented to the leaper but is moved onto Lady T, so the camera
				// keeps following the pair.
				this.anchor.transform.position = this.ladyT.transform.position;
				this.cutscene.PanToTarget(this.anchor, 4.75f, 0.6f);
				this.cutscene.SetTalkingPoint(((QuestGiver)this.ladyT.GetComponent(typeof(QuestGiver))).talkingPoint);
				this.subtitle = "Help!  Help me, hero!";
				// No rigidbody is given to the jumper for this line, because Lady T's rigidbody
				// was destroyed in step 3.
				this.cutscene.rigidbodyJumper.SetRigidbody((Rigidbody2D)null);
				this.UpdateCutscene();
			}
			else if (num == 5)
			{
				this.subtitle = string.Empty;
				this.cutscene.isPlayingEvent = true;
				((ObjectIsFlipping)this.leaper.GetComponent(typeof(ObjectIsFlipping))).FlipTowardsX(this.leaperSpawnPoint.x);
				// The step 1 walk target is reused for the escape: it is moved to the spawn point,
				// and startSpot is reset to where the leaper stands now.
				this.leaper.monsterIsWalkingToTarget.target.transform.position = this.leaperSpawnPoint;
				this.leaper.monsterIsWalkingToTarget.startSpot = this.leaper.transform.position;
				this.leaper.monsterIsWalkingToTarget.enabled = true;
				this.leaper.GetComponent<MonsterIsWalking>().enabled = true;
				this.cutscene.rigidbodyJumper.SetRigidbody((Rigidbody2D)null);
				// The walk component loses its controller reference for the escape. Progress comes
				// from the LeaperHasEscaped invoke 1.5 seconds later instead.
				this.leaper.monsterIsWalkingToTarget.cutsceneController = null;
				this.Invoke("LeaperHasEscaped", 1.5f);
				this.UpdateCutscene();
			}
			else if (num == 6)
			{
				// The talking point, jumping rigidbody and anchor all switch to Mr Bigguns.
				Component component = ((Transform)this.mrBigguns.transform.Find("TalkingPoint")).GetComponent(typeof(TalkingPoint));
				TalkingPoint talkingPoint = (TalkingPoint)component;
				this.cutscene.SetTalkingPoint(talkingPoint);
				this.subtitle = "Meow...?";
				this.cutscene.rigidbodyJumper.SetRigidbody(this.mrBigguns.rigidbody2D);
				this.anchor.transform.parent = this.mrBigguns.transform;
				Vector3 localPosition2 = this.anchor.transform.localPosition;
				localPosition2.x = 0f;
				this.anchor.transform.localPosition = localPosition2;
				this.cutscene.PanToTarget(this.anchor, 4.66f, 0.5f);
				this.UpdateCutscene();
			}
			else if (num == 7)
			{
				this.subtitle = "Meow?!";
				this.cutscene.rigidbodyJumper.SetRigidbody(this.mrBigguns.rigidbody2D);
				((ObjectIsFlipping)this.mrBigguns.GetComponent(typeof(ObjectIsFlipping))).FlipTowardsX(this.mrBigguns.transform.position.x - 10);
				// Steps 7 and 8 flip Mr Bigguns toward a point 10 units left and then 10 units
				// right, while the pan's second argument steps down from 4.66 to 4.33 to 4.
				this.cutscene.PanToTarget(this.anchor, 4.33f, 0.5f);
				this.UpdateCutscene();
			}
			else if (num == 8)
			{
				this.subtitle = "MEOW!!!";
				this.cutscene.rigidbodyJumper.SetRigidbody(this.mrBigguns.rigidbody2D);
				((ObjectIsFlipping)this.mrBigguns.GetComponent(typeof(ObjectIsFlipping))).FlipTowardsX(this.mrBigguns.transform.position.x + 10);
				this.cutscene.PanToTarget(this.anchor, 4f, 0.5f);
				this.UpdateCutscene();
			}
			else if (num == 9)
			{
				this.subtitle = string.Empty;
				this.cutscene.rigidbodyJumper.SetRigidbody((Rigidbody2D)null);
				this.cutscene.isPlayingEvent = true;
				// Launches Mr Bigguns toward the leaper's spawn point, where it escaped to, using
				// BaseballGrenade.GetDesiredVelocity, and plays his jump sound with 30 particles.
				// BiggunsHasLanded continues the scene one second later.
				this.mrBigguns.rigidbody2D.velocity = (Vector2)BaseballGrenade.GetDesiredVelocity(this.mrBigguns.transform.position, this.leaperSpawnPoint, 0.75f);
				this.hero = Hero.GetHero();
				this.hero.ui.vm.PlaySoundEffect(this.mrBigguns.jumpSound);
				this.mrBigguns.jumpParticles.Emit(30);
				this.Invoke("BiggunsHasLanded", 1f);
				this.UpdateCutscene();
			}
		}
		else
		{
			this.EndScene();
		}
	}

	/// <summary>
	/// Clears the isPlayingEvent flag set by step 5, then advances to step 6.
	/// </summary>
	public virtual void LeaperHasEscaped()
	{
		this.cutscene.isPlayingEvent = false;
		this.BeginNextSequence();
	}

	/// <summary>
	/// Clears the isPlayingEvent flag set by step 9, then advances, which ends the scene.
	/// </summary>
	public virtual void BiggunsHasLanded()
	{
		this.cutscene.isPlayingEvent = false;
		this.BeginNextSequence();
	}

	/// <summary>
	/// Stops Mr Bigguns from auto-facing the hero, then turns him toward the leaper's current x.
	/// </summary>
	public virtual void FlipKitty()
	{
		((ObjectAlwaysFacesHero)this.mrBigguns.GetComponent(typeof(ObjectAlwaysFacesHero))).enabled = false;
		((ObjectIsFlipping)this.mrBigguns.GetComponent(typeof(ObjectIsFlipping))).FlipTowardsX(this.leaper.transform.position.x);
	}

	/// <summary>
	/// CancelInvoke drops any pending FlipKitty, LeaperHasEscaped or BiggunsHasLanded call, so none
	/// of them fires after the leaper and Mr Bigguns are destroyed.
	/// </summary>
	public override void Finish()
	{
		UnityEngine.Object.Destroy(this.leaper.gameObject);
		UnityEngine.Object.Destroy(this.mrBigguns.gameObject);
		this.cutscene.rigidbodyJumper.SetRigidbody((Rigidbody2D)null);
		// Tells the home town manager that Lady T is now caged.
		MyUI.GetUI().homeTownManager.ladyTIsCaged = true;
		this.CancelInvoke();
	}
}
