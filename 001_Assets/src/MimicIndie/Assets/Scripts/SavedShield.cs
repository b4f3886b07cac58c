/*
 * Extends SavedWeapon with the textID identifying the shield.
 */
using System;

[Serializable]
public class SavedShield : SavedWeapon
{

  public string textID;

}
