/*
 * Holds one entry of a panel list: its texts, icon, action and the data that action needs, plus
 * helpers to format its label and describe screen resolutions.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class MassiveGuiPanelItem : MonoBehaviour
{
    public GUITexture background;
    public GUIText text;
    public GUIText textShadow;
    public string textOrig;
    public string textColor;
    public float descriptionLineSpacing;
    public int stars;
    public GUITexture icon;
    public GUITexture iconShadow;
    public MassiveGuiPanelItemAction action;
    public string subtextString;
    public GameObject correspondingGameObject;
    public string detailText;
    public string actionText;
    public MassiveGuiCategory categoryToActivate;
    public int page;
    public Resolution resolution;
    public Punishment punishment;
    public string newsUpdateId;
    public int betterOrWorseValue;
    public EquipmentAttributeType autoEquip_EquipmentAttributeType;
    public string defaultTextString;

    /// <summary>
    /// Finds the smallest multiplier n for which width/height times n, rounded to two decimals,
    /// equals a whole number, and returns that number and n joined by a colon. For 1920x1080 the
    /// ratio is 1.777…, and n = 9 gives 16, so the result is 16:9. For 1280x800, n = 5 gives 8:5,
    /// which is doubled to 16:10.
    /// </summary>
    public static string GetAspectRatioFromResolution(Resolution res)
    {
        float num = res.width;
        float num2 = res.height;
        float num3 = num / num2;
        int num4 = 0;
        do {
            num4++;
        } while (System.Math.Round(num3 * num4, 2) != Mathf.RoundToInt(num3 * num4));
        Vector2 vector = new Vector2((float)System.Math.Round(num3 * num4, 2), (float)num4);
        if (vector.x == 8) vector *= 2;
        return RuntimeServices.op_Addition(RuntimeServices.op_Addition(vector.x, ":"), vector.y);
    }

    /// <summary>
    /// Adds 12 pixels to the background height on every call, so calling it twice grows the item by
    /// 24.
    /// </summary>
    public virtual void ResizeForEquipment()
    {
        text.lineSpacing = 1.05f;
        textShadow.lineSpacing = 1.05f;
        Rect pixelInset = background.pixelInset;
        pixelInset.height = background.pixelInset.height + 12;
        background.pixelInset = pixelInset;
    }

    /// <summary>
    /// Wraps the text in rich-text size and colour tags, with the size equal to the default font
    /// size times the scale, and keeps the raw text and colour in textOrig and textColor.
    /// </summary>
    public virtual void SetText(string newText, string color)
    {
        textOrig = newText;
        textColor = color;
        text.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("<size=", FontSizeHelper.defaultFontSize * FontSizeHelper.fontScale), "><color="), color), ">"), newText), "</color></size>");
        // With zero stars, subtextString keeps whatever value it already had.
        if (stars > 0) {
            string str = string.Empty;
            int num = 0;
            for (; num < stars; ++num) str = RuntimeServices.op_Addition(str, "\u2605");
            subtextString = str;
        }
    }

    public virtual void Main()
    {
    }
}
