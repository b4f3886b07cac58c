/*
 * Sentence event for turning in a carried flag. It marks the equipped FlagBanner as turned in, may
 * send achievement messages, re-equips the first inventory item, lifts the flag's sprite sorting
 * and drops souls for every hero over time. Finish, scheduled after the last drop, counts the
 * event, throws a small key toward the hero and resumes the conversation.
 */
using System;
using UnityEngine;

[Serializable]
public class AwardSouls : ConversationEvent
{
	public Hero hero;

	public int soulsToAward;

	public GameObject soulPrefab;

	public override void ExecuteEvent(Hero commandingHero)
	{
		this.hero = commandingHero;
		FlagBanner component = (FlagBanner)this.hero.inventory.equippedItem.GetComponent(typeof(FlagBanner));
		component.hasBeenTurnedIn = true;
		// Achievements need a mobile button area or a steam manager, a hidden cheat console and no
		// kittens sacrificed; FlagRunner also needs exactly one respawn triggered.
		if (this.hero.mobileButtonArea || ((bool)this.hero.ui.steamManager))
		{
			if (!this.hero.ui.devConsole.cheatLines.gameObject.activeSelf && this.hero.kittensSacrificed == 0)
			{
				this.hero.ui.achievementHelper.SendMessage("FlagFetched");
				if (component.respawnsTriggered == 1)
				{
					Debug.Log("FlagRunner Get");
					this.hero.ui.achievementHelper.SendMessage("FlagRunner");
				}
			}
		}
		this.hero.inventory.Equip(this.hero.inventory.items[0].gameObject, true);
		this.hero.flagsTurnedIn++;
		if (component)
		{
			int i = 0;
			Component[] componentsInChildren = component.transform.GetComponentsInChildren(typeof(SpriteRenderer));
			while (i < componentsInChildren.Length)
			{
				// Each order rises by 5 per flag turned in, so on the second flag an order of 3
				// becomes 13.
				int sortingOrder = ((SpriteRenderer)componentsInChildren[i].GetComponent(typeof(SpriteRenderer))).sortingOrder;
				((SpriteRenderer)componentsInChildren[i].GetComponent(typeof(SpriteRenderer))).sortingOrder = sortingOrder + this.hero.flagsTurnedIn * 5;
				i++;
			}
		}
		int soulsAwarded = 0;
		while (soulsAwarded < this.soulsToAward)
		{
			// With 5 souls, drops happen from 0 to 0.4 s, and Finish runs at 0.1 × 5 + 1 = 1.5 s.
			base.Invoke("AwardSoul", (float)soulsAwarded * 0.1f);
			soulsAwarded++;
		}
		this.Invoke("Finish", 0.1f * (float)this.soulsToAward + 1f);
	}

	public virtual void AwardSoul()
	{
		foreach (Hero hero in this.hero.ui.gameInfo.heroes)
		{
			this.hero.ui.poolManager.PutSoulAtPosition(this.transform.position, hero);
		}
	}

	public virtual void Finish()
	{
		this.hero.eventsCompleted++;
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.hero.ui.prefabMaster.smallKey, this.transform.position, Quaternion.identity);
		((SmallKey)gameObject.GetComponent(typeof(SmallKey))).Init(this.hero);
		gameObject.rigidbody2D.velocity = BaseballGrenade.GetDesiredVelocity(this.transform.position, this.hero.transform.position, 0.75f);
		this.hero.currentConversation.eventBeingExecuted = null;
		this.hero.currentConversation.Advance();
	}
}
