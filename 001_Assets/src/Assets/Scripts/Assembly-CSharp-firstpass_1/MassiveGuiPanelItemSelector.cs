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
        int num = 2;
        MassiveGuiPanelItem massiveGuiPanelItem = panel.massiveGui.currentCategory.selectedItem;
        if (massiveGuiPanelItem) {
            float num2 = massiveGuiPanelItem.background.pixelInset.x - num;
            Rect pixelInset = top.pixelInset;
            float num3 = pixelInset.x = num2;
            Rect pixelInset2 = top.pixelInset = pixelInset;
            float num4 = massiveGuiPanelItem.background.pixelInset.y + massiveGuiPanelItem.background.pixelInset.height + num;
            pixelInset = top.pixelInset;
            float num5 = pixelInset.y = num4;
            pixelInset2 = top.pixelInset = pixelInset;
            float num6 = massiveGuiPanelItem.background.pixelInset.width + num * 2;
            pixelInset = top.pixelInset;
            float num7 = pixelInset.width = num6;
            pixelInset2 = top.pixelInset = pixelInset;
            float num8 = massiveGuiPanelItem.background.pixelInset.x + massiveGuiPanelItem.background.pixelInset.width + num;
            pixelInset = right.pixelInset;
            float num9 = pixelInset.x = num8;
            pixelInset2 = right.pixelInset = pixelInset;
            float num10 = massiveGuiPanelItem.background.pixelInset.y - num;
            pixelInset = right.pixelInset;
            float num11 = pixelInset.y = num10;
            pixelInset2 = right.pixelInset = pixelInset;
            float num12 = massiveGuiPanelItem.background.pixelInset.height + num * 2 + 1;
            pixelInset = right.pixelInset;
            float num13 = pixelInset.height = num12;
            pixelInset2 = right.pixelInset = pixelInset;
            float x = top.pixelInset.x;
            pixelInset = bottom.pixelInset;
            float num14 = pixelInset.x = x;
            pixelInset2 = bottom.pixelInset = pixelInset;
            float num15 = massiveGuiPanelItem.background.pixelInset.y - num;
            pixelInset = bottom.pixelInset;
            float num16 = pixelInset.y = num15;
            pixelInset2 = bottom.pixelInset = pixelInset;
            float width = top.pixelInset.width;
            pixelInset = bottom.pixelInset;
            float num17 = pixelInset.width = width;
            pixelInset2 = bottom.pixelInset = pixelInset;
            float num18 = massiveGuiPanelItem.background.pixelInset.x - num;
            pixelInset = left.pixelInset;
            float num19 = pixelInset.x = num18;
            pixelInset2 = left.pixelInset = pixelInset;
            float y = right.pixelInset.y;
            pixelInset = left.pixelInset;
            float num20 = pixelInset.y = y;
            pixelInset2 = left.pixelInset = pixelInset;
            float height = right.pixelInset.height;
            pixelInset = left.pixelInset;
            float num21 = pixelInset.height = height;
            pixelInset2 = left.pixelInset = pixelInset;
        }
    }

    public virtual void Main() {}
}
