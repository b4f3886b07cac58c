/*
 * Builds an item tooltip with a title, a star line that can carry a better or worse arrow, a
 * description or consumable quantity, and an icon, then sizes the background to fit. SetText fills
 * the texts and compares the item with the hero's equipment when this object also has
 * TreasureChestPopUp. It then measures the laid-out texts to size the background. OnEnable
 * restores the alphas that HeroEquipmentTextFadeOut fades out from.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class HeroEquipmentText : MonoBehaviour
{
	public GUITexture background;
	public GUIText title;
	public GUIText stars;
	public GUIText description;
	public GUITexture icon;
	public Color starsColor;
	
	public HeroEquipmentText() {
	}
	
	public virtual void OnEnable() {
		// These are the start values (1, 0.3922, 0.5) that HeroEquipmentTextFadeOut eases to zero,
		// so a tooltip shown again is fully visible.
		var alpha = 1;
		var textColor = guiText.color;
		textColor.a = alpha;
		guiText.color = textColor;
		var backgroundAlpha = 0.3922f;
		var backgroundColor = background.color;
		backgroundColor.a = backgroundAlpha;
		background.color = backgroundColor;
		var iconAlpha = 0.5f;
		var iconColor = icon.color;
		iconColor.a = iconAlpha;
		icon.color = iconColor;
	}
	
	/// <summary>
	/// Folds one comparison into a running indicator. A better value sets 1, even over an earlier
	/// -1; a worse one sets -1 only from 0; equal values leave it alone. Against two inventory
	/// weapons, one weaker and one stronger, the result is 1 in either order.
	/// </summary>
	public static int GetBetterOrWorseIndicatorValue(int currentBetterOrWorseIndicatorValue, EquipmentAttributes possessedEA, EquipmentAttributes correspondingEA) {
		var nextEffectiveness = correspondingEA.GetValueOfChosenItemComparisonEquipmentAttributeType();
		var currentEffectiveness = possessedEA.GetValueOfChosenItemComparisonEquipmentAttributeType();
		if(nextEffectiveness > currentEffectiveness) {
			currentBetterOrWorseIndicatorValue = 1;
		} else if(nextEffectiveness < currentEffectiveness && currentBetterOrWorseIndicatorValue == 0) {
			currentBetterOrWorseIndicatorValue = -1;
		}
		return currentBetterOrWorseIndicatorValue;
	}
	
	public virtual bool SetText(string newTitleText, Color newTitleColor, int newStars, string newDescription, GameObject correspondingGameObject, Hero hero) {
		var returnValue = false;
		title.text = newTitleText;
		title.color = newTitleColor;
		// Rebuilt from empty on each call, one ★ per star.
		stars.text = string.Empty;
		if(newStars > 0) {
			{
				var mm = 0;
				for(; mm < newStars; mm++) {
					stars.text = stars.text + "★";
				}
			}
			var betterOrWorseIndicatorValue = 0;
			var currentEA = (EquipmentAttributes)(correspondingGameObject.GetComponent(typeof(EquipmentAttributes)));
			// Arrows are worked out only when this object also has TreasureChestPopUp.
			if(!(TreasureChestPopUp)GetComponent(typeof(TreasureChestPopUp))) {
			} else {
				if((Weapon2)correspondingGameObject.GetComponent(typeof(Weapon2))) {
					// Set true when an inventory item shares the weapon's tag; if it stays false
					// there is nothing to compare, so the indicator becomes 1.
					var correspondingItemNotFoundInHeroInventory = false;
					{
						var _enumerator = UnityRuntimeServices.GetEnumerator(hero.inventory.items);
						while(_enumerator.MoveNext()) {
							var item = (InventoryItem)_enumerator.Current;
							if(item.gameObject.tag == correspondingGameObject.tag) {
								correspondingItemNotFoundInHeroInventory = true;
								betterOrWorseIndicatorValue = GetBetterOrWorseIndicatorValue(betterOrWorseIndicatorValue, (EquipmentAttributes)(item.GetComponent(typeof(EquipmentAttributes))), currentEA);
							}
						}
					}
					if(!correspondingItemNotFoundInHeroInventory) {
						betterOrWorseIndicatorValue = 1;
					}
				} else if((Shield)correspondingGameObject.GetComponent(typeof(Shield))) {
					betterOrWorseIndicatorValue = GetBetterOrWorseIndicatorValue(betterOrWorseIndicatorValue, (EquipmentAttributes)(hero.shield.GetComponent(typeof(EquipmentAttributes))), currentEA);
				} else if((Hat)correspondingGameObject.GetComponent(typeof(Hat))) {
					// Having no hat equipped counts as an upgrade.
					if(!hero.hat) {
						betterOrWorseIndicatorValue = 1;
					} else {
						betterOrWorseIndicatorValue = GetBetterOrWorseIndicatorValue(betterOrWorseIndicatorValue, (EquipmentAttributes)(hero.hat.GetComponent(typeof(EquipmentAttributes))), currentEA);
					}
				} else if((Outfit)correspondingGameObject.GetComponent(typeof(Outfit))) {
					betterOrWorseIndicatorValue = GetBetterOrWorseIndicatorValue(betterOrWorseIndicatorValue, (EquipmentAttributes)(hero.outfit.GetComponent(typeof(EquipmentAttributes))), currentEA);
				}
				// Only an up arrow makes SetText return true.
				if(betterOrWorseIndicatorValue == 1) {
					stars.text = stars.text + " <size=14><color=#00af08>▲</color></size>";
					returnValue = true;
				} else if(betterOrWorseIndicatorValue == -1) {
					stars.text = stars.text + " <size=13><color=#b60000>▼</color></size>";
				}
			}
			stars.text = stars.text + "<size=1></size>";
			stars.color = starsColor;
			stars.gameObject.SetActive(true);
		} else {
			stars.gameObject.SetActive(false);
		}
		if(!string.IsNullOrEmpty(newDescription) && newDescription.Length > 0) {
			var consumable = (Consumable)(correspondingGameObject.GetComponent(typeof(Consumable)));
			// For a consumable, the star line is replaced by the description in white and the
			// description line shows the quantity, which is 1 inside a treasure chest. Any arrow
			// text is lost, but the return value stands.
			if(consumable) {
				stars.text = "• " + newDescription;
				stars.color = Color.white;
				if((TreasureChestPopUp)GetComponent(typeof(TreasureChestPopUp))) {
					description.text = "• Quantity: 1";
				} else {
					description.text = "• Quantity: " + consumable.quantity;
				}
				stars.gameObject.SetActive(true);
			} else {
				description.text = newDescription;
			}
			description.gameObject.SetActive(true);
		} else {
			description.text = string.Empty;
			description.gameObject.SetActive(false);
		}
		icon.texture = null;
		if(correspondingGameObject) {
			var vars = (MassiveGuiPanelItemVars)(correspondingGameObject.GetComponent(typeof(MassiveGuiPanelItemVars)));
			if(vars) {
				icon.texture = vars.iconTexture;
			}
		}
		// Texts start at 61 pixels with an icon and at 20 without one.
		var offset = !icon.texture ? 20 : 61;
		var titleOffset = title.pixelOffset;
		titleOffset.x = offset;
		title.pixelOffset = titleOffset;
		var starsOffset = stars.pixelOffset;
		starsOffset.x = offset;
		stars.pixelOffset = starsOffset;
		var descriptionOffset = description.pixelOffset;
		descriptionOffset.x = offset;
		description.pixelOffset = descriptionOffset;
		// The rects are measured after the texts and offsets are set, so they reflect the final
		// layout.
		var titleBounds = title.GetScreenRect();
		var starsBounds = stars.GetScreenRect();
		var descriptionBounds = description.GetScreenRect();
		var maxWidth = titleBounds.width;
		if(starsBounds.width > maxWidth) {
			maxWidth = starsBounds.width;
		}
		if(descriptionBounds.width > maxWidth) {
			maxWidth = descriptionBounds.width;
		}
		var backgroundInset = background.pixelInset;
		// The widest text plus 21, plus 41 more with an icon: widths of 120, 80 and 150 with an
		// icon give 212.
		backgroundInset.width = maxWidth + 21;
		background.pixelInset = backgroundInset;
		if(icon.texture) {
			backgroundInset = background.pixelInset;
			backgroundInset.width = background.pixelInset.width + 41;
			background.pixelInset = backgroundInset;
			var alpha = 0.5f;
			var iconColor = icon.color;
			iconColor.a = alpha;
			icon.color = iconColor;
		}
		if(!string.IsNullOrEmpty(newDescription) && newDescription.Length > 0) {
			// Heights are negative and grow downwards. With a description the box runs from the
			// title top to the description bottom plus 17; without one it is the title height plus
			// 18.
			var height = (Mathf.Abs(titleBounds.yMax - descriptionBounds.yMin) + 13 + 4) * -1;
			backgroundInset = background.pixelInset;
			backgroundInset.height = height;
			background.pixelInset = backgroundInset;
		} else {
			var height_1 = (titleBounds.height + 18) * -1;
			backgroundInset = background.pixelInset;
			backgroundInset.height = height_1;
			background.pixelInset = backgroundInset;
		}
		return returnValue;
	}
	
	public virtual void Main() {
	}

	public virtual void Update() {}
	public virtual void Hide() {}
	
}
