using System;

[Serializable]
public class ShowPunishments : ConversationEnding
{
	public Hero hero;

	public Punisher punisher;

	public override void DoEnding()
	{
		bool flag = !this.hero;
		if (flag)
		{
			bool flag2 = this.punisher.hero;
			if (flag2)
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
