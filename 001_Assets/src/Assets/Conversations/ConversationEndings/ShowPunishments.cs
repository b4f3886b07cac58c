/*
 * Ending that opens the punisher's menu: it resolves a missing hero from the punisher or else
 * Hero.GetHero, refreshes the punishment items, then slides the GUI up.
 */
using System;

[Serializable]
public class ShowPunishments : ConversationEnding
{
	public Hero hero;

	public Punisher punisher;

	public override void DoEnding()
	{
		if (!this.hero)
		{
			if (this.punisher.hero)
			{
				this.hero = this.punisher.hero;
			}
			else
			{
				this.hero = Hero.GetHero();
			}
		}
		this.punisher.punishmentsCat.SetAsCurrentCategory();
		this.punisher.UpdatePunishmentItems();
		this.hero.ui.massiveGui.SlideUp();
	}
}
