/*
 * A label in the controls menu that shows the current binding for one action. OnEnable refreshes
 * it through UpdateText, which reads binding names from the editing hero's input settings.
 * GetHeroInputOption returns the input option for the same action.
 */
using UnityEngine;

public class KeybindOption : MonoBehaviour {
	public KeyBind keyBind;
	public MimAction mimAction;
	public KeyBind player1ControllerKeyBind;
	public GUIText buttonIcon;
	public EditControls editControls;
	
	public virtual void OnEnable() {
		UpdateText();
	}
	
	/// <summary>
	/// Maps mimAction to the matching input option of the given hero and returns its display name.
	/// Actions without a case return null.
	/// </summary>
	public virtual string GetDisplayName(Hero hero) {
		string retStr = null;
		switch (mimAction) {
			case MimAction.MoveLeft: retStr = hero.input.moveLeft.GetDisplayName(hero); break;
			case MimAction.MoveRight: retStr = hero.input.moveRight.GetDisplayName(hero); break;
			case MimAction.Interact: retStr = hero.input.interact.GetDisplayName(hero); break;
			case MimAction.Jump: retStr = hero.input.jump.GetDisplayName(hero); break;
			case MimAction.Attack: retStr = hero.input.attack.GetDisplayName(hero); break;
			case MimAction.ShieldBlock: retStr = hero.input.block.GetDisplayName(hero); break;
			case MimAction.PrevItem: retStr = hero.input.prevItem.GetDisplayName(hero); break;
			case MimAction.NextItem: retStr = hero.input.nextItem.GetDisplayName(hero); break;
			case MimAction.ShowInventory: retStr = hero.input.showInventory.GetDisplayName(hero); break;
			case MimAction.CombatLog: retStr = hero.input.combatLog.GetDisplayName(hero); break;
			case MimAction.ShowWeaponWheel: retStr = hero.input.showWeaponWheel.GetDisplayName(hero); break;
		}
		return retStr;
	}
	
	/// <summary>
	/// Same mapping as GetDisplayName, but always taken from editControls.hero and returning the
	/// option itself. Unmatched actions give null.
	/// </summary>
	public virtual HeroInputOption GetHeroInputOption() {
		HeroInputOption retVal = null;
		switch (mimAction) {
			case MimAction.MoveLeft: retVal = editControls.hero.input.moveLeft; break;
			case MimAction.MoveRight: retVal = editControls.hero.input.moveRight; break;
			case MimAction.Interact: retVal = editControls.hero.input.interact; break;
			case MimAction.Jump: retVal = editControls.hero.input.jump; break;
			case MimAction.Attack: retVal = editControls.hero.input.attack; break;
			case MimAction.ShieldBlock: retVal = editControls.hero.input.block; break;
			case MimAction.PrevItem: retVal = editControls.hero.input.prevItem; break;
			case MimAction.NextItem: retVal = editControls.hero.input.nextItem; break;
			case MimAction.ShowInventory: retVal = editControls.hero.input.showInventory; break;
			case MimAction.CombatLog: retVal = editControls.hero.input.combatLog; break;
			case MimAction.ShowWeaponWheel: retVal = editControls.hero.input.showWeaponWheel; break;
		}
		
		return retVal;
	}
	
	/// <summary>
	/// The reset entry always shows its fixed label. Keyboard players get the binding name plus a
	/// mouse alternative for attack, block, item cycling and the weapon wheel, and the button icon
	/// is hidden. For other input types this method leaves the text unchanged.
	/// </summary>
	public virtual void UpdateText() {
		if (keyBind == KeyBind.ResetToDefaults)
			this.guiText.text = "Reset to defaults";
		else if (editControls.hero.GetPlayerInputType() == LocalCoopSetupInputType.Keyboard) {
			// The label is passed to the font manager only when it already has a material.
			if (this.guiText.material)
				editControls.hero.ui.fontManager.AssignMaterialToGuiText(null, this.guiText, null);
			if (buttonIcon)
				buttonIcon.gameObject.SetActive(false);
			this.guiText.text = GetDisplayName(editControls.hero);
			switch (mimAction) {
				case MimAction.Attack: 
					this.guiText.text += " / Left-click";
					break;
				case MimAction.ShieldBlock: 
					this.guiText.text += " / Right-click";
					break;
				case MimAction.PrevItem: 
					this.guiText.text += " / Mousewheel Up";
					break;
				case MimAction.NextItem: 
					this.guiText.text += " / Mousewheel Down";
					break;
				case MimAction.ShowWeaponWheel:
					this.guiText.text += " / Mousewheel Button";
					break;
			}
		}
	}
}
