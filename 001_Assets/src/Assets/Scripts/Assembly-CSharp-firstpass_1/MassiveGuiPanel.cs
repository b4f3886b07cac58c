/*
 * Base panel component holding a panel's background, border and shadow textures; its item methods
 * are empty defaults.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class MassiveGuiPanel : MonoBehaviour
{
    public MassiveGui massiveGui;
    public GUITexture background;
    public GUITexture borderTop;
    public GUITexture borderRight;
    public GUITexture borderBottom;
    public GUITexture borderLeft;
    public GUITexture shadowTop;
    public GUITexture shadowRight;
    public GUITexture shadowBottom;
    public GUITexture shadowLeft;

    public virtual void Main()
    {
    }

    /// <summary>
    /// These bodies do nothing, and CreateItem returns null, so callers receive no item unless a
    /// subclass overrides them.
    /// </summary>
    public virtual void UpdateItemPositions() {}
    public virtual MassiveGuiPanelItem CreateItem(string itemName, string itemNameColor, string detailText, GameObject correspondingObject, MassiveGuiCategory category, Hero cgoBelongsToHero) => null;
    public virtual void UpdateDetails(Hero newHero) {}
}
