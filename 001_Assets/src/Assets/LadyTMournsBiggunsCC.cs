/*
 * Plays a five-step cutscene after Lady T is freed. GetTotalSequences fetches the hero and creates
 * a camera anchor in the current level. BeginNextSequence advances sequence through her lines,
 * healing the heroes on the first step and making her jump away on the last. EndTheCutscene,
 * invoked 1.5 seconds after step 4, records the event, sets the home town flags, advances past the
 * last step to end the scene, and may send the TallowmereRescued achievement message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class LadyTMournsBiggunsCC : CutsceneController
{
	public QuestGiver ladyT;

	public LadyTMournsBiggunsCC()
	{
	}

	public override int GetTotalSequences()
	{
		this.hero = Hero.GetHero();
		this.anchor = new GameObject();
		this.hero.levelCreator.AddToCurrentLevel(this.anchor);
		// The returned 5 matches steps 0 to 4 below; the call after step 4 makes sequence 5 and
		// ends the scene.
		return 5;
	}

	public override void BeginNextSequence()
	{
		this.sequence++;
		if (this.sequence <= this.totalSequences - 1)
		{
			int num = this.sequence;
			if (num == 0)
			{
				this.anchor.transform.position = this.ladyT.transform.position;
				this.cutscene.PanToTarget(this.anchor, 5.5f, 1f);
				this.cutscene.SetTalkingPoint(this.ladyT.talkingPoint);
				this.subtitle = "Thank you, hero...  Poor Mr Bigguns...";
				Hero hero = null;
				// Heals each hero to full unless the final punishment forbids it, and adds the
				// missing health to stats. For example, 80 of 100 adds 20 to healthRecovered.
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
				this.subtitle = "He doesn't usually have an allergic reaction like that, honest!";
				this.UpdateCutscene();
			}
			else if (num == 2)
			{
				this.subtitle = "Cats have multiple lives so he's bound to come back, right?";
				this.UpdateCutscene();
			}
			else if (num == 3)
			{
				this.subtitle = "...  I'm returning to town now.  Visit me if you need some comfort.";
				this.UpdateCutscene();
			}
			else if (num == 4)
			{
				this.subtitle = string.Empty;
				this.cutscene.SetTalkingPoint((TalkingPoint)null);
				this.cutscene.rigidbodyJumper.SetRigidbody((Rigidbody2D)null);
				// Launches her toward a point 6 units to her right, plays her jump sound, stops
				// her from auto-facing the hero and turns her toward x + 50, the same direction.
				this.ladyT.rigidbody2D.velocity = (Vector2)BaseballGrenade.GetDesiredVelocity(this.ladyT.transform.position, this.ladyT.transform.position + new Vector3(6f, 0f, 0f), 0.75f);
				this.hero.ui.vm.PlaySoundEffect(this.ladyT.jumpSound);
				((ObjectAlwaysFacesHero)this.ladyT.GetComponent(typeof(ObjectAlwaysFacesHero))).enabled = false;
				((ObjectIsFlipping)this.ladyT.GetComponent(typeof(ObjectIsFlipping))).FlipTowardsX(this.ladyT.transform.position.x + 50);
				// isPlayingEvent is set here and cleared by EndTheCutscene, which then advances
				// the scene.
				this.Invoke("EndTheCutscene", 1.5f);
				this.cutscene.isPlayingEvent = true;
				this.UpdateCutscene();
			}
		}
		else
		{
			this.EndScene();
		}
	}

	public virtual void EndTheCutscene()
	{
		// eventsCompleted rises by one each time this runs.
		this.hero.eventsCompleted = this.hero.eventsCompleted + 1;
		this.cutscene.isPlayingEvent = false;
		this.hero.ui.homeTownManager.ladyTHasReturnedHomeFromCage = true;
		this.hero.ui.homeTownManager.showLadyT = true;
		// With sequence at 4, this call makes it 5 and runs EndScene, and the achievement check
		// below still runs afterwards. The message is sent only if a mobile button area or
		// steamManager exists, the cheat console lines are inactive, and no kittens were
		// sacrificed.
		this.BeginNextSequence();
		
		// Send achievement messages
		
		if ((bool)(UnityEngine.Object)this.hero.mobileButtonArea || (bool)(UnityEngine.Object)this.hero.ui.steamManager)
			if (!this.hero.ui.devConsole.cheatLines.gameObject.activeSelf && this.hero.kittensSacrificed == 0)
				this.hero.ui.achievementHelper.SendMessage("TallowmereRescued");
	}

	/// <summary>
	/// Destroys Lady T's object when the scene finishes.
	/// </summary>
	public override void Finish()
	{
		UnityEngine.Object.Destroy(this.ladyT.gameObject);
	}
}
