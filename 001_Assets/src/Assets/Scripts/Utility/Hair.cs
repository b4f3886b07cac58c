/*
 * A Garment with no members of its own; Garment.Equip puts it on the head.
 */
using System;

[Serializable]
public class Hair : Garment
{
}
