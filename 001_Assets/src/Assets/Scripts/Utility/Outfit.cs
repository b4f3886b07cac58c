/*
 * Marks a Garment variant that also carries a separate sprite for its sleeve.
 */
using System;
using UnityEngine;

[Serializable]
public class Outfit : Garment
{
	public Sprite sleeve;
}
