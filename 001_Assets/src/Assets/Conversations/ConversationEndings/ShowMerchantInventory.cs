/*
 * Ending that opens the merchant's shop: it takes the merchant's hero, selects the main category,
 * builds the item panels and slides the GUI up.
 */
using System;

[Serializable]
public class ShowMerchantInventory : ConversationEnding
{
	public Hero hero;

	public Merchant merchant;

	public override void DoEnding()
	{
		this.hero = this.merchant.hero;
		this.hero.ui.massiveGui.hero = this.hero;
		this.merchant.mainCat.SetAsCurrentCategory();
		this.merchant.CreateHeroItemsCatAndPanelItems();
		this.hero.ui.massiveGui.SlideUp();
	}
}
