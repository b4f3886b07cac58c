/*
 * Holds one labelled option row in a player column: a title, the current choice text, a box, two
 * arrows and the list of choice strings. SetTitle and SetChoiceText only write the text of the
 * matching GUIText.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PlayerColumnOption : MonoBehaviour
{
    public GUIText title;
    public GUIText choice;
    public GUITexture box;
    public PlayerColumnOptionType type;
    public GUITexture leftArrow;
    public GUITexture rightArrow;
    public List<string> choices;

    public PlayerColumnOption()
    {
        choices = new List<string>();
    }

    public virtual void SetTitle(string t)
    {
        title.text = t;
    }

    public virtual void SetChoiceText(string t)
    {
        choice.text = t;
    }

    public virtual void Main()
    {
    }
}
