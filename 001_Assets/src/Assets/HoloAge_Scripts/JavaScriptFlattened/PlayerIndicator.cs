/*
 * Keeps a player's marker texture and name label over the hero on screen. Init binds the hero,
 * reads the y offsets of the player's melee and non-melee indicator points, activates the object
 * and places it once. LateUpdate re-places it every frame. Reposition uses the melee offset when
 * the hero is alive and the equipped item has an Axe or Katana component, and the non-melee offset
 * otherwise. It then converts the point above the hero to screen pixels with the main camera. The
 * texture is centred horizontally there, and the text and its shadow are placed on that point.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PlayerIndicator : MonoBehaviour
{
    public Hero hero;
    public GUITexture texture;
    public float origYOffset;
    public float origYOffsetNonMelee;
    public GUIText text;
    public GUIText textShadow;
    public Color green;
    public Color red;
    public Color blue;
    public Color pink;
    public Color purple;
    public Color turquoise;
    public Color orange;
    public Color yellow;
    public Color textGreen;
    public Color textRed;
    public Color textBlue;
    public Color textPink;
    public Color textPurple;
    public Color textTurquoise;
    public Color textOrange;
    public Color textYellow;

    public virtual void Init(Hero newHero)
    {
        hero = newHero;
        // Both offsets are captured once here, so later moves of those points are not picked up.
        origYOffset = hero.player.indicatorPoint.transform.localPosition.y;
        origYOffsetNonMelee = hero.player.indicatorPointNonMelee.transform.localPosition.y;
        gameObject.SetActive(true);
        Reposition();
    }

    public virtual void LateUpdate()
    {
        Reposition();
    }

    public virtual void Reposition()
    {
        float single = origYOffsetNonMelee;
        // A dead hero always uses the non-melee offset.
        if (hero.isAlive)
        {
            Axe component = (Axe)hero.inventory.equippedItem.gameObject.GetComponent(typeof(Axe));
            object component1 = component;
            // If there is no Axe, the Katana component is tried instead. Either one selects the
            // melee offset.
            if (!component)
                component1 = (Katana)hero.inventory.equippedItem.gameObject.GetComponent(typeof(Katana));
            if (component1 != null)
                single = origYOffset;
        }
        float single1 = single;
        // The hero's world position, raised by the chosen offset, is converted to screen pixels.
        Vector3 vector3 = Camera.main.WorldToScreenPoint(hero.transform.position + (Vector3)new Vector2(0f, single1));
        // The texture is centred on the point. For example, screen x 400 and width 32 give x 384.
        float width = vector3.x - texture.pixelInset.width * 0.5f;
        Rect pixelInset = texture.pixelInset;
        float single2 = width;
        pixelInset.x = single2;
        texture.pixelInset = pixelInset;
        float single3 = vector3.y;
        Rect rect = texture.pixelInset;
        float single4 = single3;
        rect.y = single4;
        texture.pixelInset = rect;
        float single5 = vector3.x;
        Vector2 pixelOffset = text.pixelOffset;
        float single6 = single5;
        pixelOffset.x = single6;
        text.pixelOffset = pixelOffset;
        float single7 = vector3.y;
        Vector2 vector31 = text.pixelOffset;
        float single8 = single7;
        vector31.y = single8;
        text.pixelOffset = vector31;
        // The shadow sits 1 px right of and 1 px below the label.
        float pixelOffset1 = text.pixelOffset.x + 1f;
        Vector2 vector32 = textShadow.pixelOffset;
        float single9 = pixelOffset1;
        vector32.x = single9;
        textShadow.pixelOffset = vector32;
        float single10 = text.pixelOffset.y - 1f;
        Vector2 pixelOffset2 = textShadow.pixelOffset;
        float single11 = single10;
        pixelOffset2.y = single11;
        textShadow.pixelOffset = pixelOffset2;
    }

    public virtual void Main()
    {
    }
}
