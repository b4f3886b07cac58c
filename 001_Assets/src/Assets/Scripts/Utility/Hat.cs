/*
 * Marks a Garment as headwear: Garment.Equip parents it to the head and lists it among the hero's
 * hats.
 */
using System;

[Serializable]
public class Hat : Garment
{
}
