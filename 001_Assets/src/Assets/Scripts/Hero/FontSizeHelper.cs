/*
 * Scales HUD font sizes by a factor, fontScale, that cycles through 1, 2 and 3. IncrementFontSize
 * advances the factor, stores it in PlayerPrefs under "FontScale" and calls UpdateFontSizes.
 * UpdateFontSizes resizes the room-name text and its background and the character sheet's title,
 * breadcrumb and actions texts. Start sets the factor back to 1.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class FontSizeHelper : MonoBehaviour {
	public static int defaultFontSize = 16;
	/// <summary>
	/// Static, so every instance reads and changes the same factor.
	/// </summary>
	public static int fontScale = 1;
	
	public Hero hero;
	
	public virtual void Start() {
		fontScale = 1;
	}
	
	public virtual void IncrementFontSize() {
		fontScale++;
		// After 3 the factor wraps back to 1.
		if( fontScale > 3 ) fontScale = 1;
		PlayerPrefs.SetInt( "FontScale", fontScale );
		PlayerPrefs.Save();
		UpdateFontSizes();
	}
	
	public virtual void UpdateFontSizes() {
		//Room number
		int roomFontSize = defaultFontSize * fontScale;
		( (GUIText)hero.ui.roomName.GetComponent( typeof( GUIText ) ) ).fontSize = roomFontSize;
		GUITexture background = ( (RoomNumber)hero.ui.roomName.GetComponent( typeof( RoomNumber ) ) ).background;
		// The background height is the negated font size plus 17, so at scale 2 a size of 32 gives
		// -49.
		int backgroundHeight = -( roomFontSize + 17 );
		Rect inset = background.pixelInset;
		inset.height = (float)backgroundHeight;
		background.pixelInset = inset;
		// Called after the resize so the room name's GUI reflects the new size.
		hero.levelCreator.UpdateRoomNameGUI();
		
		//Character sheet info
		MassiveGui massiveGui = hero.ui.massiveGui;
		// Base sizes of 32 and 14 are multiplied by the factor, giving 96 and 42 at scale 3.
		massiveGui.titleText.fontSize = 32 * fontScale;
		massiveGui.titleTextShadow.fontSize = 32 * fontScale;
		massiveGui.breadcrumbTrail.text.fontSize = 14 * fontScale;
		massiveGui.breadcrumbTrail.textShadow.fontSize = 14 * fontScale;
		massiveGui.actions.fontSize = 14 * fontScale;
		massiveGui.actionsShadow.fontSize = 14 * fontScale;
		
		IEnumerator categoryEnumerator = UnityRuntimeServices.GetEnumerator( massiveGui.categories );
		
		while( categoryEnumerator.MoveNext() ) {
			object currentCategory = categoryEnumerator.Current;
			if( !( currentCategory is MassiveGuiCategory ) ) currentCategory = RuntimeServices.Coerce( currentCategory, typeof( MassiveGuiCategory ) );
			MassiveGuiCategory category = (MassiveGuiCategory)currentCategory;
			
			IEnumerator itemEnumerator = UnityRuntimeServices.GetEnumerator( category.items );
			UnityRuntimeServices.Update( categoryEnumerator, category );
			
			while( itemEnumerator.MoveNext() ) {
				object currentItem = itemEnumerator.Current;
				if( !( currentItem is MassiveGuiPanelItem ) ) currentItem = RuntimeServices.Coerce( currentItem, typeof( MassiveGuiPanelItem ) );
				MassiveGuiPanelItem item = (MassiveGuiPanelItem)currentItem;
			}
		}
	}
}
