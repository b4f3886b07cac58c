/*
 * Sentence event in which the old man hands the hero an item in phases. ExecuteEvent sets the
 * hometown flag, adds a cutscene object and runs phase 0, which spawns the item at the old man,
 * invisible and kinematic, and starts a 0.5 s ease. Update grows and lifts the item, then disables
 * itself, and 0.5 s later phase 1 throws it at the hero's itemGet. HaveHeroCatchLaxative then
 * poses the hero, starts the scene and resumes the conversation.
 */
using System;
using UnityEngine;

[Serializable]
public class GiveLaxativeToHero : ConversationEvent
{
	public Hero hero;

	public OldMan1 oldMan;

	public Laxative laxative;

	/// <summary>
	/// 0 grows the item and 1 throws it; other values do nothing.
	/// </summary>
	public int phase;

	public SmoothStepHelper ssh;

	public HeroGotLaxativeCC heroGotLaxativeCC;

	public override void ExecuteEvent(Hero commandingHero)
	{
		this.hero = commandingHero;
		this.hero.ui.homeTownManager.heroHasLaxativeForBigguns = true;
		this.heroGotLaxativeCC = (HeroGotLaxativeCC)UnityEngine.Object.Instantiate<GameObject>(this.hero.ui.prefabMaster.heroGotLaxativeCC.gameObject).GetComponent(typeof(HeroGotLaxativeCC));
		this.hero.levelCreator.AddToCurrentLevel(this.heroGotLaxativeCC.gameObject);
		this.DoPhase();
	}

	public virtual void DoPhase()
	{
		int num = this.phase;
		switch (num)
		{
		case 0:
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.hero.ui.prefabMaster.laxative, this.oldMan.transform.position, Quaternion.identity);
			this.laxative = (Laxative)gameObject.GetComponent(typeof(Laxative));
			this.hero.ui.vm.PlaySoundEffect(this.laxative.spawnSound);
			this.laxative.rigidbody2D.isKinematic = true;
			this.laxative.transform.localScale = Vector3.zero;
			this.heroGotLaxativeCC.laxative = this.laxative;
			this.ssh = SmoothStepHelper.CreateWithDuration(0.5f);
			// After the item joins the level, this component is enabled so that Update drives the
			// grow.
			this.hero.levelCreator.AddToCurrentLevel(this.laxative.gameObject);
			((GiveLaxativeToHero)base.GetComponent(typeof(GiveLaxativeToHero))).enabled = true;
			break;
		}
		case 1:
		{
			this.laxative.rigidbody2D.isKinematic = false;
			float time = 0.75f;
			this.laxative.rigidbody2D.velocity = BaseballGrenade.GetDesiredVelocity(this.laxative.transform.position, this.hero.itemGet.transform.position, time);
			this.hero.ui.vm.PlaySoundEffect(this.laxative.throwSound);
			// The catch is scheduled for the flight time, so the item is caught as it arrives.
			this.Invoke("HaveHeroCatchLaxative", time);
			break;
		}
		case 2:
			break;
		default:
			return;
		}
	}

	public virtual void HaveHeroCatchLaxative()
	{
		// Removing the rigidbody stops physics from moving the caught item.
		UnityEngine.Object.Destroy(this.laxative.rigidbody2D);
		this.laxative.transform.position = this.hero.itemGet.transform.position;
		this.hero.itemGet.DoGetPose();
		this.heroGotLaxativeCC.StartScene(this.hero);
		this.oldMan.conversation.eventBeingExecuted = null;
		this.oldMan.conversation.Advance();
	}

	public virtual void IncreaseAndDoNextPhase()
	{
		this.phase++;
		this.DoPhase();
	}

	public virtual void Update()
	{
		float percentage = this.ssh.GetPercentage();
		float t = Mathf.SmoothStep(0f, 1f, percentage);
		int num = this.phase;
		switch (num)
		{
		case 0:
			this.laxative.transform.position = Vector3.Lerp(this.oldMan.transform.position, this.oldMan.laxativeSpawnPoint.transform.position, t);
			// At percentage 0.5, smoothstep gives 0.5, and the scale is 0.125 × 0.125.
			this.laxative.transform.localScale = Vector3.Lerp(Vector3.zero, new Vector3(0.25f, 0.25f, 1f), t);
			if (this.ssh.IsDone())
			{
				// Update is disabled right after this, so the next phase is scheduled only once.
				this.Invoke("IncreaseAndDoNextPhase", 0.5f);
				((GiveLaxativeToHero)base.GetComponent(typeof(GiveLaxativeToHero))).enabled = false;
			}
			break;
		case 1:
			break;
		case 2:
			break;
		}
	}
}
