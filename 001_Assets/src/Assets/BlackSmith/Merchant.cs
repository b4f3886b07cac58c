/*
 * Builds a merchant's shop menu inside the hero's MassiveGui and prices the goods shown in it.
 * InitWithType destroys the previous stock, stores the type and hero, and creates the categories
 * once: a main category with Buy, Sell and Leave entries, a "for sale" subcategory and a "sell
 * your stuff" subcategory. It then fills the stock with inactive instances parented to this
 * merchant: potions, required items for Home merchants, and random equipment picks. OnEnable
 * reruns InitWithType when needToReinit is set. GetPurchasePriceOfObject works out prices from
 * attributes and rarity, and halves them for Jail merchants.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Merchant : MonoBehaviour
{
	/// <summary>
	/// Prefabs that InitWithType adds only for Home merchants, and only when they carry a Weapon2,
	/// Shield or Garment component; those get rarity 0 attributes.
	/// </summary>
	public List<GameObject> requiredItems = new List<GameObject>();
	
	
	public Hero hero;
	public MassiveGuiCategory mainCat;
	public MassiveGuiCategory merchantItemsCat;
	public MassiveGuiCategory heroItemsCat;
	public Texture titleTexture;
	
	/// <summary>
	/// Pool for the eleven random stock slots, drawn with equal odds per entry, so an entry listed
	/// twice is twice as likely.
	/// </summary>
	public List<GameObject> possibleItems = new List<GameObject>();
	
	/// <summary>
	/// Inactive instances parented to the merchant; InitWithType destroys each of them at the start
	/// of its next run.
	/// </summary>
	public List<GameObject> itemsForSale = new List<GameObject>();
	
	public MassiveGuiPanelItem panelItem_Sell;
	
	public Conversation conversation;
	
	public MerchantType type;
	
	/// <summary>
	/// When set, the next OnEnable rebuilds the stock with the stored type and hero, and clears the
	/// flag so the rebuild runs once.
	/// </summary>
	public bool needToReinit = false;
	
	
	public void OnEnable()
	{
		if (needToReinit) {
			needToReinit = false;
			InitWithType(type, hero);
		}
	}
	
	/// <summary>
	/// The first call creates the sell category under mainCat and the Sell entry, so mainCat must
	/// already exist; later calls only clear and refill it. Items are listed as weapons, shields,
	/// hats, outfits, then consumables; the FlagBanner tag is excluded only from the weapon pass.
	/// </summary>
	public void CreateHeroItemsCatAndPanelItems()
	{
		if (heroItemsCat) {
			heroItemsCat.DestroyPanelItems();
		}
		else {
			heroItemsCat = hero.ui.massiveGui.CreateCategory("Sell Your Stuff", "Sell Your Stuff");
			heroItemsCat.parentCategory = mainCat;
			heroItemsCat.gameObject.name = "Category_HeroItems";
			SetCatTitleVars(heroItemsCat);
			
			panelItem_Sell = hero.ui.massiveGui.leftPanel.CreateItem("Sell...", "#ffffff", "Sell your items for coin.", null, mainCat, null);
			panelItem_Sell.categoryToActivate = heroItemsCat;
			panelItem_Sell.actionText = "Sell something";
		}
		
		foreach (InventoryItem inventoryItem in hero.inventory.items) {
			if (inventoryItem && inventoryItem.gameObject.tag != "FlagBanner") {
				var weapon = (Weapon2)inventoryItem.GetComponent(typeof(Weapon2));
				if (weapon) hero.ui.massiveGui.CreatePanelItemForEquippableObject(weapon.gameObject, heroItemsCat, hero);
			}
		}
		
		foreach (Shield shield in hero.em.shields) {
			if (shield) {
				hero.ui.massiveGui.CreatePanelItemForEquippableObject(shield.gameObject, heroItemsCat, hero);
			}
		}
		
		foreach (Hat hat in hero.em.hats) {
			if (hat) {
				hero.ui.massiveGui.CreatePanelItemForEquippableObject(hat.gameObject, heroItemsCat, hero);
			}
		}
		
		foreach (Outfit outfit in hero.em.outfits) {
			if (outfit) {
				hero.ui.massiveGui.CreatePanelItemForEquippableObject(outfit.gameObject, heroItemsCat, hero);
			}
		}
		
		
		foreach (InventoryItem inventoryItem in hero.inventory.items) {
			if (inventoryItem) {
				var consumable = (Consumable)inventoryItem.GetComponent(typeof(Consumable));
				if (consumable) hero.ui.massiveGui.CreatePanelItemForEquippableObject(consumable.gameObject, heroItemsCat, hero);
			}
		}
	}
	
	/// <summary>
	/// Gives every merchant category the same icon and offsets so their title rows line up.
	/// </summary>
	public void SetCatTitleVars(MassiveGuiCategory cat)
	{
		cat.iconTexture = titleTexture;
		cat.titleTextXOffset = 44;
		cat.titleIconXOffset = -4;
	}
	
	public void InitWithType(MerchantType newType, Hero newHero)
	{
		foreach (GameObject itemForSale in itemsForSale) {
			Destroy(itemForSale);
		}
		
		type = newType;
		hero = newHero;
		
		// The NPC component is read only when the categories are first created, to title the main
		// category.
		NPC npc = (NPC)GetComponent(typeof(NPC));
		// Jail merchants rewrite the first two sentences, so the conversation must hold at least
		// two.
		if (type == MerchantType.Jail) {
			conversation.sentences[0].words = "Thank you, stranger!";
			conversation.sentences[0].vocalPlays = 3;
			
			conversation.sentences[1].words = "I will discount my wares for you.";
			conversation.sentences[1].vocalPlays = 6;
		}
		
		// Categories and the Buy, Sell and Leave entries are built once. On later runs only the
		// sale listing is cleared, and the hero's sell list is not refreshed here.
		if (mainCat) {
			merchantItemsCat.DestroyPanelItems();
		}
		else {
			mainCat = hero.ui.massiveGui.CreateCategory(npc.npcName, npc.npcName);
			mainCat.gameObject.name = "Category_Main";
			mainCat.merchant = (Merchant)GetComponent(typeof(Merchant));
			SetCatTitleVars(mainCat);
			
			merchantItemsCat = hero.ui.massiveGui.CreateCategory("Items for Sale", "Items for Sale");
			merchantItemsCat.parentCategory = mainCat;
			merchantItemsCat.gameObject.name = "Category_MerchantItems";
			merchantItemsCat.merchant = (Merchant)GetComponent(typeof(Merchant));
			SetCatTitleVars(merchantItemsCat);
			
			var browsePanelItem = hero.ui.massiveGui.leftPanel.CreateItem("Buy...", "#ffffff", "Browse the merchant's wares.", null, mainCat, null);
			browsePanelItem.categoryToActivate = merchantItemsCat;
			browsePanelItem.actionText = "Browse goods";
			
			CreateHeroItemsCatAndPanelItems();
			
			var leavePanelItem = hero.ui.massiveGui.leftPanel.CreateItem("Leave", "#ffffff", "Say goodbye to the merchant.", null, mainCat, null);
			leavePanelItem.action = MassiveGuiPanelItemAction.SlideDown;
			leavePanelItem.actionText = "<color=" + Coin.fontColor + ">Say goodbye</color>";
		}
		
		
		
		// Each potion is offered unless the final punishments forbid that kind.
		if (!hero.ui.punisher.finalPunishments.NoHealingPotions()) {
			GameObject healthPotion = (GameObject)Instantiate(hero.ui.prefabMaster.healthPotion.gameObject);
			healthPotion.SetActive(false);
			healthPotion.transform.parent = transform;
			
			hero.ui.massiveGui.CreatePanelItemForEquippableObject(healthPotion, merchantItemsCat, null);
			
			itemsForSale.Add(healthPotion);
		}
		
		
		
		if (!hero.ui.punisher.finalPunishments.NoAntiStunPotions()) {
			GameObject antiStunPotion = (GameObject)Instantiate(hero.ui.prefabMaster.antiStunPotion.gameObject);
			antiStunPotion.SetActive(false);
			antiStunPotion.transform.parent = transform;
			
			hero.ui.massiveGui.CreatePanelItemForEquippableObject(antiStunPotion, merchantItemsCat, null);
			
			itemsForSale.Add(antiStunPotion);
		}
		
		
		
		EquipmentAttributes antis = null;
		var rarity = 0;
		GameObject go = null;
		
		if (requiredItems.Count > 0 && type == MerchantType.Home) {
			foreach (GameObject reqItem in requiredItems) {
				go = (GameObject)Instantiate(reqItem);
				go.SetActive(false);
				go.transform.parent = transform;
				if (go.GetComponent(typeof(Weapon2)) || go.GetComponent(typeof(Shield)) || go.GetComponent(typeof(Garment))) {
					antis = (EquipmentAttributes)go.AddComponent(typeof(EquipmentAttributes));
					antis.AssignRandomAttributes(0,hero);
					
					hero.ui.massiveGui.CreatePanelItemForEquippableObject(go, merchantItemsCat, null);
					
					itemsForSale.Add(go);
				}
			}
		}
		
		
		var numItemsToCreate = 11;
		// Each pass fills one slot. Non-equipment picks are retried, so only equipment counts
		// toward the eleven.
		for (var i=0;i<numItemsToCreate;i++) {
			var goForCreation = possibleItems[Random.Range(0, possibleItems.Count)];
			go = (GameObject)Instantiate(goForCreation);
			go.SetActive(false);
			go.transform.parent = transform;
			
			MerchantValue merchantValue = (MerchantValue)go.AddComponent(typeof(MerchantValue));
			
			Weapon2 weapon = (Weapon2)go.GetComponent(typeof(Weapon2));
			Shield shield = (Shield)go.GetComponent(typeof(Shield));
			Garment garment = (Garment)go.GetComponent(typeof(Garment));
			
			var extraRarityArea = 8;
			
			if (weapon || shield || garment) {
				antis = (EquipmentAttributes)go.AddComponent(typeof(EquipmentAttributes));
				
				if (hero.ui.punisher.finalPunishments.ItemRaritiesForcedToBasic()) {
					rarity = 1;
				}
				else {
					// With 11 slots and an area of 8, the threshold is 3: slots 0 to 3 get rarity
					// 0, and slot 4 gets 1 up to slot 10 with 7, so later slots roll rarer gear.
					rarity = (i <= numItemsToCreate - extraRarityArea) ? 0 : i - (numItemsToCreate - extraRarityArea);
				}
				
				
				antis.AssignRandomAttributes(rarity, hero);
				
				// If in the "more expensive" 'rarity range' (i.e. if in the extraRarityArea) and can't afford then...
				if (i > (numItemsToCreate - extraRarityArea) && hero.coins < (GetPurchasePriceOfObject(go, type) + MassiveGui.GetExtraCoinCostWhenBuyingSomething((EquipmentAttributes)go.GetComponent(typeof(EquipmentAttributes))) - 300) ) {
					// In that range an unaffordable roll is destroyed, and setting i to 11 ends
					// the loop, so no later slot is filled. Example: price 800 with no extra cost
					// against 400 coins gives 400 < 500, so stocking stops.
					Destroy(go);
					i = numItemsToCreate;
				}
				// Added in this condition to see if there are too many expensive mythical armors
				else if (antis.rarity >= 3 && !(Random.Range(0f,1f) < 0.5f)) {
				  // A destroyed rare roll uses up its slot without a retry, so the stock comes out
				  // shorter.
				  Destroy(go);
				}
				else {
					hero.ui.massiveGui.CreatePanelItemForEquippableObject(go, merchantItemsCat, null);
					
					itemsForSale.Add(go);
				}
			}
			else {
				i--;
			}
		}
		
	}
	
	/// <summary>
	/// Equipment is priced from its rarity and the summed attribute amounts, anti-stun potions from
	/// the rooms count, and anything else at a flat 100.
	/// </summary>
	public static int GetPurchasePriceOfObject(GameObject go, MerchantType merchantType)
	{
		var responseInt = 0;
		EquipmentAttributes antis = (EquipmentAttributes)go.GetComponent(typeof(EquipmentAttributes));
		if (antis) {
			var totalAntiAmount = 0;
			foreach (EquipmentAttribute antiAmount in antis.attributes) {
				totalAntiAmount += antiAmount.amount;
			}
			
			// Example: rarity 3 with attribute amounts totalling 5 gives 100 + 100 + 100 + 280 -
			// 70 = 510, and a weapon adds 100 for 610. Rarity 1 with no attributes gives 30.
			responseInt = (int)((50 * (antis.rarity - 1) + totalAntiAmount * 20 + 100 + (antis.rarity - 1) * (antis.rarity-1) * 70 * 1.0f) - 70);
			
			if (go.GetComponent(typeof(Weapon2))) responseInt += 100;
		}
		else if (go.tag == "AntiStunPotion") {
			Hero h = Hero.GetHero();
			// Example: 5 rooms created plus 2 cleared in the previous game gives 120 + 6 * 20 =
			// 240.
			responseInt = 120 + (h.levelCreator.roomsCreated.Count + h.levelCreator.roomsClearedInPreviousGame - 1) * 20;
		}
		else {
			responseInt = 100;
		}
		
		// The cast to int truncates, so 610 becomes 305 at a Jail merchant.
		if (merchantType == MerchantType.Jail) responseInt = (int)(responseInt * 0.5f);
		
		return responseInt;
	}
}
