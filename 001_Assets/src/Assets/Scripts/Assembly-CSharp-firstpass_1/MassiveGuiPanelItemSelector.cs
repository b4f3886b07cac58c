/*
 * Places four edge textures as a frame around the background of the item currently selected in the
 * panel's category, leaving a two-pixel gap on each side.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class MassiveGuiPanelItemSelector : MonoBehaviour
{
    public MassiveGuiPanelLeft panel;
    public GUITexture top;
    public GUITexture right;
    public GUITexture bottom;
    public GUITexture left;

    public virtual void UpdatePosition()
    {
        int margin = 2;
        MassiveGuiPanelItem massiveGuiPanelItem = panel.massiveGui.currentCategory.selectedItem;
        // Without a selected item the frame is left where it was; panel.massiveGui.currentCategory
        // itself must exist.
        if (massiveGuiPanelItem) {
            // Example: for a background at x 100, y 50, width 200, height 30, top goes to x 98, y
            // 82, width 204; right to x 302, y 48, height 35; bottom to x 98, y 48, width 204;
            // left to x 98, y 48, height 35.
            Rect pixelInset = top.pixelInset;
            pixelInset.x = massiveGuiPanelItem.background.pixelInset.x - margin;
            top.pixelInset = pixelInset;
            pixelInset = top.pixelInset;
            pixelInset.y = massiveGuiPanelItem.background.pixelInset.y + massiveGuiPanelItem.background.pixelInset.height + margin;
            top.pixelInset = pixelInset;
            pixelInset = top.pixelInset;
            pixelInset.width = massiveGuiPanelItem.background.pixelInset.width + margin * 2;
            top.pixelInset = pixelInset;
            pixelInset = right.pixelInset;
            pixelInset.x = massiveGuiPanelItem.background.pixelInset.x + massiveGuiPanelItem.background.pixelInset.width + margin;
            right.pixelInset = pixelInset;
            pixelInset = right.pixelInset;
            pixelInset.y = massiveGuiPanelItem.background.pixelInset.y - margin;
            right.pixelInset = pixelInset;
            pixelInset = right.pixelInset;
            pixelInset.height = massiveGuiPanelItem.background.pixelInset.height + margin * 2 + 1;
            right.pixelInset = pixelInset;
            pixelInset = bottom.pixelInset;
            // Bottom copies top's x and width and left copies right's y and height, so top and
            // right must be set first.
            pixelInset.x = top.pixelInset.x;
            bottom.pixelInset = pixelInset;
            pixelInset = bottom.pixelInset;
            pixelInset.y = massiveGuiPanelItem.background.pixelInset.y - margin;
            bottom.pixelInset = pixelInset;
            pixelInset = bottom.pixelInset;
            pixelInset.width = top.pixelInset.width;
            bottom.pixelInset = pixelInset;
            pixelInset = left.pixelInset;
            pixelInset.x = massiveGuiPanelItem.background.pixelInset.x - margin;
            left.pixelInset = pixelInset;
            pixelInset = left.pixelInset;
            pixelInset.y = right.pixelInset.y;
            left.pixelInset = pixelInset;
            pixelInset = left.pixelInset;
            pixelInset.height = right.pixelInset.height;
            left.pixelInset = pixelInset;
        }
    }

    public virtual void Main() {}
}
