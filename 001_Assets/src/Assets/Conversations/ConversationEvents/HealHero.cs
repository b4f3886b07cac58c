/*
 * Sentence event that drops a super heart on the commanding hero when anyone is injured, then
 * resumes the conversation 0.35 s later. For an apparition, it first disables the apparition's
 * colliders, marks it as talked to, lets it float away and plays its fade sound.
 */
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
		if (this.hero.ui.gameInfo.SomeoneIsInjured())
		{
			HealHero.GiveSuperHeart(this.hero);
		}
		this.Invoke("Finish", 0.35f);
	}

	/// <summary>
	/// Sends HealPlease when the hero has exactly 1 health, the cheat console is hidden, and there
	/// is a mobile button area or a steam manager. The pooled heart is taken at a far position,
	/// then moved onto the hero.
	/// </summary>
	public static void GiveSuperHeart(Hero newHero)
	{
		Hero hero = newHero;
		if (hero.mobileButtonArea || hero.ui.steamManager)
		{
			if (!hero.ui.devConsole.cheatLines.gameObject.activeSelf && hero.health == 1)
			{
				hero.ui.achievementHelper.SendMessage("HealPlease");
			}
		}
		Heart heart = hero.ui.poolManager.PutHeartAtPosition(new Vector3(-1000f, -1000f, 0f));
		heart.physicalCircleCollider.enabled = false;
		heart.isSuperHeart = true;
		heart.transform.position = hero.transform.position;
	}

	public virtual void Finish()
	{
		bool isForApparition = this.isForApparition;
		if (isForApparition)
		{
			((CircleCollider2D)this.transform.parent.GetComponent(typeof(CircleCollider2D))).enabled = false;
			((QuestGiverApparition)this.transform.parent.parent.GetComponent(typeof(QuestGiverApparition))).hasBeenTalkedTo = true;
			// Negative gravity makes the apparition drift upward.
			this.transform.parent.parent.rigidbody2D.gravityScale = -0.4f;
			((BoxCollider2D)this.transform.parent.parent.GetComponent(typeof(BoxCollider2D))).enabled = false;
			this.hero.ui.vm.PlaySoundEffect(((QuestGiverApparition)this.transform.parent.parent.GetComponent(typeof(QuestGiverApparition))).fadeSound);
		}
		Conversation conversation;
		// Falls back to the parent's Conversation when the hero has no current one.
		if (this.hero && this.hero.currentConversation)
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
