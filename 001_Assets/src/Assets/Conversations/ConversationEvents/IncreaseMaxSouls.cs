/*
 * Raises the commanding hero's maxSouls, refreshes the soul text and plays a sound and sparkles,
 * then advances the old man's conversation one second later.
 */
using System;

[Serializable]
public class IncreaseMaxSouls : ConversationEvent
{
	public OldMan1 oldMan;

	public override void ExecuteEvent(Hero commandingHero)
	{
		this.oldMan.hero = commandingHero;
		this.oldMan.hero.maxSouls += Hero.maxSoulsIncrement;
		HeroCollectablesText.UpdateSoulText(this.oldMan.hero);
		this.oldMan.hero.ui.vm.PlaySoundEffect(this.oldMan.maxSoulsIncreasedSound);
		this.oldMan.hero.ui.maxSoulsIncreasedSparkles.Emit(40);
		// Invoke finds the method by its name string, so renaming AdvanceConvo would stop the
		// conversation advancing.
		this.Invoke("AdvanceConvo", 1f);
	}

	public virtual void AdvanceConvo()
	{
		this.oldMan.conversation.eventBeingExecuted = null;
		this.oldMan.conversation.Advance();
	}
}
