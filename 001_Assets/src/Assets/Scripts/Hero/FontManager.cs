/*
 * Shows a controller-button icon in a GUIText as a single inline quad drawn with the given
 * material. When the hero's input type is Xbox, the PlayStation-style material is first swapped
 * for its Xbox counterpart. A null material instead restores the default font and blanks the text.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class FontManager : MonoBehaviour {
	public Font defaultFont;
	public Material ps3UpMaterial;
	public Material ps3DownMaterial;
	public Material ps3LeftMaterial;
	public Material ps3RightMaterial;
	public Material ps3SelectMaterial;
	public Material ps3StartMaterial;
	public Material ps3TriangleMaterial;
	public Material ps3CircleMaterial;
	public Material ps3CrossMaterial;
	public Material ps3SquareMaterial;
	public Material ps3L1Material;
	public Material ps3L2Material;
	public Material ps3L3Material;
	public Material ps3R1Material;
	public Material ps3R2Material;
	public Material ps3R3Material;
	public Material xboxUpMaterial;
	public Material xboxDownMaterial;
	public Material xboxLeftMaterial;
	public Material xboxRightMaterial;
	public Material xboxBackMaterial;
	public Material xboxStartMaterial;
	public Material xboxYMaterial;
	public Material xboxBMaterial;
	public Material xboxAMaterial;
	public Material xboxXMaterial;
	public Material xboxLBMaterial;
	public Material xboxLTMaterial;
	public Material xboxL3Material;
	public Material xboxRBMaterial;
	public Material xboxRTMaterial;
	public Material xboxR3Material;
	
	public Hero hero;
	
	public virtual void Start() {
		hero = Hero.GetHero();
	}
	
	public virtual void AssignMaterialToGuiText( Material mat, GUIText gText, Hero h ) {
		// Callers pass the PS3 material. Only PS3 materials held in these fields are remapped; any
		// other material is shown as passed.
		if( mat ) {
			if( h.GetPlayerInputType() == LocalCoopSetupInputType.Xbox ) {
				Material m = mat;
				// The compare uses the untouched copy m, so exactly one branch can match. Select
				// maps to Back, Triangle to Y, Cross to A, and L2 to LT.
				if( m == ps3UpMaterial ) mat = xboxUpMaterial;
				else if( m == ps3DownMaterial ) mat = xboxDownMaterial;
				else if( m == ps3LeftMaterial ) mat = xboxLeftMaterial;
				else if( m == ps3RightMaterial ) mat = xboxRightMaterial;
				else if( m == ps3SelectMaterial ) mat = xboxBackMaterial;
				else if( m == ps3StartMaterial ) mat = xboxStartMaterial;
				else if( m == ps3TriangleMaterial ) mat = xboxYMaterial;
				else if( m == ps3CircleMaterial ) mat = xboxBMaterial;
				else if( m == ps3CrossMaterial ) mat = xboxAMaterial;
				else if( m == ps3SquareMaterial ) mat = xboxXMaterial;
				else if( m == ps3L1Material ) mat = xboxLBMaterial;
				else if( m == ps3L2Material ) mat = xboxLTMaterial;
				else if( m == ps3L3Material ) mat = xboxL3Material;
				else if( m == ps3R1Material ) mat = xboxRBMaterial;
				else if( m == ps3R2Material ) mat = xboxRTMaterial;
				else if( m == ps3R3Material ) mat = xboxR3Material;
			}
			// The font is cleared and the text becomes one quad tag of size 24, so the icon comes
			// from the material rather than from font glyphs.
			gText.font = null;
			gText.material = mat;
			gText.text = "<quad material=1 size=24 x=0.0 y=0.0 width=1 height=1 />";
		} else {
			// With no icon, the font returns and the text is emptied, so any earlier icon
			// disappears.
			gText.font = defaultFont;
			gText.material = null;
			gText.text = string.Empty;
		}
	}
}
