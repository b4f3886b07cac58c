/*
 * Two-stage sentence event for a soul-locked door. On the first run it takes the old man's current
 * requirement as the count, raises that requirement by Hero.maxSoulsIncrement, and sends souls one
 * by one from the hero to the old man's stick tip. On a later run, with souls recorded, it turns
 * the old man and sends the same number of souls to the keyhole. It then explodes the keyhole
 * soul, opens the door, restores facing and resumes the conversation.
 */
using System;
using UnityEngine;

[Serializable]
public class CollectSouls : ConversationEvent
{
	public Hero hero;

	public OldMan1 oldMan;

	public GameObject soulPrefab;

	public int soulsToTransfer;

	/// <summary>
	/// Souls moved in the current stage; a non-zero value makes the next ExecuteEvent run the door
	/// stage.
	/// </summary>
	public int soulsTransferred;

	public GameObject keyhole;

	public bool objectAlwaysFacesHero;

	public override void ExecuteEvent(Hero commandingHero)
	{
		this.hero = commandingHero;
		if (this.soulsTransferred > 0)
		{
			this.TransferSoulsToDoor();
		}
		else
		{
			this.soulsToTransfer = this.oldMan.soulsRequiredToOpenDoor;
			this.oldMan.soulsRequiredToOpenDoor += Hero.maxSoulsIncrement;
			this.CollectSoulFromHero();
		}
	}

	public virtual void CollectSoulFromHero()
	{
		GameObject original = UnityEngine.Object.Instantiate<GameObject>(this.soulPrefab, this.hero.transform.position, Quaternion.identity);
		SoulForOldMan component = (SoulForOldMan)original.GetComponent(typeof(SoulForOldMan));
		component.target = this.oldMan.stickTip;
		this.hero.souls--;
		HeroCollectablesText.UpdateSoulText(this.hero);
		this.soulsToTransfer--;
		this.soulsTransferred++;
		if (this.soulsToTransfer > 0)
		{
			base.Invoke("CollectSoulFromHero", this.GetSeconds() / (float)this.hero.maxSouls);
		}
		else
		{
			this.Invoke("Advance", 0.5f);
		}
	}

	/// <summary>
	/// Total duration spread over maxSouls steps, so each step takes GetSeconds() / maxSouls. For
	/// example, 20 souls give 2 s at 0.1 s each, while 60 souls are capped at 3 s, at 0.05 s each.
	/// </summary>
	public virtual float GetSeconds()
	{
		float num2;
		if (this.hero.maxSouls <= 30)
		{
			float num = 0.1f;
			num2 = num * (float)this.hero.maxSouls;
		}
		else
		{
			num2 = 3f;
		}
		return num2;
	}

	public virtual void TransferSoulsToDoor()
	{
		this.soulsToTransfer = this.soulsTransferred;
		this.soulsTransferred = 0;
		this.objectAlwaysFacesHero = false;
		this.SetObjectAlwaysFacesHero();
		if (this.oldMan.transform.localScale.x >= 0)
		{
			ObjectIsFlipping component = (ObjectIsFlipping)this.oldMan.GetComponent(typeof(ObjectIsFlipping));
			component.FlipToNegative();
			// When the old man faces positive x, the soul stream waits 0.4 s for the flip.
			this.Invoke("TransferSoulToDoor", 0.4f);
		}
		else
		{
			this.TransferSoulToDoor();
		}
	}

	public virtual void TransferSoulToDoor()
	{
		GameObject original = UnityEngine.Object.Instantiate<GameObject>(this.soulPrefab, this.oldMan.stickTip.transform.position, Quaternion.identity);
		SoulForOldMan component = (SoulForOldMan)original.GetComponent(typeof(SoulForOldMan));
		component.target = this.keyhole;
		this.soulsToTransfer--;
		this.soulsTransferred++;
		if (this.soulsToTransfer > 0)
		{
			base.Invoke("TransferSoulToDoor", this.GetSeconds() / (float)this.hero.maxSouls);
		}
		else
		{
			// The explosion comes at 1 s and the door at 2 s; facing is restored and the
			// conversation resumes at 3 s.
			this.objectAlwaysFacesHero = true;
			this.Invoke("ExplodeSouls", 1f);
			this.Invoke("OpenDoor", 2f);
			this.Invoke("SetObjectAlwaysFacesHero", 3f);
			this.Invoke("Advance", 3f);
		}
	}

	public virtual void ExplodeSouls()
	{
		this.oldMan.keyholeSoul.SetActive(false);
		UnityEngine.Object.Instantiate<GameObject>(this.oldMan.soulDoorExplosionPrefab, this.oldMan.keyholeSoul.transform.position, Quaternion.identity);
	}

	public virtual void OpenDoor()
	{
		this.oldMan.door.MoveDoorUpForOldMan();
	}

	public virtual void SetObjectAlwaysFacesHero()
	{
		((ObjectAlwaysFacesHero)this.oldMan.GetComponent(typeof(ObjectAlwaysFacesHero))).enabled = this.objectAlwaysFacesHero;
	}

	public virtual void Advance()
	{
		this.oldMan.conversation.eventBeingExecuted = null;
		this.oldMan.conversation.Advance();
	}
}
