/*
 * Picks a random item name from one of seven inspector-filled lists, chosen by the rarity on the
 * EquipmentAttributes of the same object. Rarities outside 1 to 7 give "Placeholder". It also
 * holds a flavour string and an equip sound.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class RarityNames : MonoBehaviour
{


	public string flavourString;
	public List<string> names1;
	public List<string> names2;
	public List<string> names3;
	public List<string> names4;
	public List<string> names5;
	public List<string> names6;
	public List<string> names7;
	public AudioSource equipSound;



	
	public virtual string GetRandomName ()
	{
		EquipmentAttributes theAttributes = (EquipmentAttributes)GetComponent (typeof(EquipmentAttributes));
		string nameToReturn = null;
		switch (theAttributes.rarity) {
		case 1:
			// Random.Range with int bounds excludes the upper bound, so any index from 0 to
			// Count-1 can be picked; an empty list for that rarity makes the indexer throw.
			nameToReturn = names1 [UnityEngine.Random.Range (0, names1.Count)];
			break;
		case 2:
			nameToReturn = names2 [UnityEngine.Random.Range (0, names2.Count)];
			break;
		case 3:
			nameToReturn = names3 [UnityEngine.Random.Range (0, names3.Count)];
			break;
		case 4:
			nameToReturn = names4 [UnityEngine.Random.Range (0, names4.Count)];
			break;
		case 5:
			nameToReturn = names5 [UnityEngine.Random.Range (0, names5.Count)];
			break;
		case 6:
			nameToReturn = names6 [UnityEngine.Random.Range (0, names6.Count)];
			break;
		case 7:
			nameToReturn = names7 [UnityEngine.Random.Range (0, names7.Count)];
			break;
		default:
			nameToReturn = "Placeholder";
			break;
		}
		return nameToReturn;
	}

	
	public RarityNames ()
	{
		// Each list starts empty rather than null before any inspector data is applied.
		names1 = new List<string> ();
		names2 = new List<string> ();
		names3 = new List<string> ();
		names4 = new List<string> ();
		names5 = new List<string> ();
		names6 = new List<string> ();
		names7 = new List<string> ();
	}

	
	public virtual void Main ()
	{
	}
}
