/*
 * Serializable save record of one weapon. Its constructor starts with an empty attribute list and
 * a wheel slot of -1.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SavedWeapon
{

  public string weaponType;
  public string equipmentName;
  public int rarity;
  public List<EquipmentAttribute> attributes;
  public bool isEquipped;
  //the image on the weapon wheel:
  public int weaponWheelSlotIndex;

  public SavedWeapon(){
    attributes = new List<EquipmentAttribute>();
    weaponWheelSlotIndex = -1;
  }

}
