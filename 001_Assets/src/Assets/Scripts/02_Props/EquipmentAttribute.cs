/*
 * Holds one equipment stat as a type and an integer amount; CreateCopy returns a new instance
 * holding both values.
 */
using System;

[Serializable]
public class EquipmentAttribute
{
	public EquipmentAttributeType attributeType;
	public int amount = 0;
	public virtual EquipmentAttribute CreateCopy()
	{
		EquipmentAttribute copy;
		copy = new EquipmentAttribute();
		copy.attributeType = attributeType;
		copy.amount = amount;
		return copy;
	}
}
