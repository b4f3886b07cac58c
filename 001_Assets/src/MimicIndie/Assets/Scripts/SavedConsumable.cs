using System;

[Serializable]
public class SavedConsumable
{

  public string consumableType;
  public int quantity;
  public bool isEquipped;
  //the image on the weapon wheel:
  public int weaponWheelSlotIndex;

  public SavedConsumable(){
    weaponWheelSlotIndex = -1;
  }

}
