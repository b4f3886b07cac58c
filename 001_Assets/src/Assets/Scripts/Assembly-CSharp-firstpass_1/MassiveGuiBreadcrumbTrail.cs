/*
 * Builds the breadcrumb label for the GUI's current category, starting from that category's own
 * breadcrumb name and recursively prepending each ancestor's name with an arrow separator, and,
 * once the root is reached in a game with more than one hero, prefixing the owning player's name.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class MassiveGuiBreadcrumbTrail : MonoBehaviour
{
    public MassiveGui massiveGui;
    public GUIText text;
    public GUIText textShadow;

    public virtual void UpdateText()
    {
        text.text = massiveGui.currentCategory.breadcrumbName;
        MassiveGuiCategory category = massiveGui.currentCategory;
        PrependParentName(category);
    }

    public virtual void PrependParentName(MassiveGuiCategory catJustDone)
    {
        if (catJustDone.parentCategory)
        {
            // Each level prepends, so a chain Root, Sub, Leaf yields "Leaf", then "Sub → Leaf",
            // then "Root → Sub → Leaf"; player names are indexed from zero while player numbers
            // start at one.
            text.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(catJustDone.parentCategory.breadcrumbName, " \u2192 "), text.text);
            PrependParentName(catJustDone.parentCategory);
        }
        else if (massiveGui.hero.ui.gameInfo.heroes.Count > 1) text.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(massiveGui.hero.ui.gameInfo.playerNames[massiveGui.hero.player.number - 1], " \u2192 "), text.text);
    }

    public virtual void Main()
    {
    }
}
