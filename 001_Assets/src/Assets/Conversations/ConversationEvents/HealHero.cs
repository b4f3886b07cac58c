using System;
using UnityEngine;

[Serializable]
public class HealHero : ConversationEvent
{
	public Hero hero;

	public bool isForApparition;

	public override void ExecuteEvent(Hero commandingHero)
	{
		this.hero = commandingHero;
		bool flag = this.hero.ui.gameInfo.SomeoneIsInjured();
		if (flag)
		{
			HealHero.GiveSuperHeart(this.hero);
		}
		this.Invoke("Finish", 0.35f);
	}

	public static void GiveSuperHeart(Hero newHero)
	{
		Hero hero = newHero;
		bool flag = hero.mobileButtonArea || hero.ui.steamManager;
		if (flag)
		{
			bool flag3 = !hero.ui.devConsole.cheatLines.gameObject.activeSelf && hero.health == 1;
			if (flag3)
			{
				hero.ui.achievementHelper.SendMessage("HealPlease");
			}
		}
		Heart heart = hero.ui.poolManager.PutHeartAtPosition(new Vector3(-1000f, -1000f, 0f));
		bool enabled = heart.physicalCircleCollider.enabled = false;
		heart.isSuperHeart = true;
		heart.transform.position = hero.transform.position;
	}

	public virtual void Finish()
	{
		bool isForApparition = this.isForApparition;
		if (isForApparition)
		{
			bool enabled = ((CircleCollider2D)this.transform.parent.GetComponent(typeof(CircleCollider2D))).enabled = false;
			bool hasBeenTalkedTo = ((QuestGiverApparition)this.transform.parent.parent.GetComponent(typeof(QuestGiverApparition))).hasBeenTalkedTo = true;
			this.transform.parent.parent.rigidbody2D.gravityScale = -0.4f;
			bool flag = ((BoxCollider2D)this.transform.parent.parent.GetComponent(typeof(BoxCollider2D))).enabled = false;
			this.hero.ui.vm.PlaySoundEffect(((QuestGiverApparition)this.transform.parent.parent.GetComponent(typeof(QuestGiverApparition))).fadeSound);
		}
		Conversation conversation;
		bool flag2 = this.hero && this.hero.currentConversation;
		if (flag2)
		{
			conversation = this.hero.currentConversation;
		}
		else
		{
			conversation = (Conversation)this.transform.parent.GetComponent(typeof(Conversation));
		}
		conversation.eventBeingExecuted = null;
		conversation.Advance();
	}
}
