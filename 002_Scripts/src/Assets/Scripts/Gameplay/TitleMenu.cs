/*
 * Runs a vertical text menu. Each MenuOption holds a label and its index in TitleMenu.menuOptions.
 * W/S, the arrow keys or the scroll wheel move the highlight, stopping at either end, and Return
 * acts on the highlighted entry. Highlighting first restores the previous entry to plain white
 * text, so highlightedMenuOption must already be set before Start.
 */
using UnityEngine;
using System;

[Serializable]
public class MenuOption : MonoBehaviour {
	
	public String normalText;
	
	/// <summary>
	/// Must equal this option's index in menuOptions, because Update uses it to find the
	/// neighbouring entries.
	/// </summary>
	public int numberInArray;
}

[Serializable]
public class TitleMenu : MonoBehaviour {
	
	public MenuOption[] menuOptions;
	
	public MenuOption highlightedMenuOption;
	
	public Color highlightColor;
	
	public AudioSource highlightSound;
	public AudioSource confirmSound;

	public virtual void Start () {
		HighlightMenuOption(highlightedMenuOption, false);
	}
	
	public virtual void Update () {
		MenuOption menuOption = null;
		if(Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow) || Input.GetAxis("Mouse ScrollWheel") < 0){
			// At the last entry, down input leaves menuOption null, so nothing changes.
			if(highlightedMenuOption.numberInArray != menuOptions.Length - 1){
				menuOption = menuOptions[highlightedMenuOption.numberInArray+1];
			}
		}
		else if(Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetAxis("Mouse ScrollWheel") > 0){
			if(highlightedMenuOption.numberInArray != 0){
				menuOption = menuOptions[highlightedMenuOption.numberInArray-1];
			}
		}
		if(menuOption) HighlightMenuOption(menuOption, true);
		// Return is checked after movement, so it confirms whatever is highlighted after this
		// frame's move.
		if(Input.GetKeyDown(KeyCode.Return)) ConfirmMenuOption(highlightedMenuOption);
	}
	
	public virtual void ConfirmMenuOption (MenuOption menuOption) {
		confirmSound.enabled = true;
		confirmSound.Play();
		// Matching is on the label text, so any label other than START or EXIT only plays the
		// sound.
		switch(menuOption.normalText){
			case "START": Application.LoadLevel(1); break;
			case "EXIT": Application.Quit(); break;
		}
	}

	public virtual void HighlightMenuOption (MenuOption menuOption, bool playSound) {
		highlightedMenuOption.guiText.color = Color.white;
		highlightedMenuOption.guiText.text = highlightedMenuOption.normalText;
		menuOption.guiText.text = "<> " + menuOption.normalText + " <>";
		menuOption.guiText.color = highlightColor;
		highlightedMenuOption = menuOption;
		if(playSound){
			highlightSound.enabled = true;
			highlightSound.Play();
		}
	}
}
