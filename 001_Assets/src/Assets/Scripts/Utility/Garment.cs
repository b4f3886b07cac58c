using UnityEngine;
using System;

// What the hero wears: the base of Outfit, Pants, Hat and Hair.  Equipping one puts it on the hero (outfits and
// pants on the body, hats and hair on the head), takes off the one it replaces, and keeps outfits and hats in the
// hero's equipment so the menu lists them.
[Serializable]
public class Garment : MonoBehaviour
{
	public Hero hero;
	public SpriteHitFlasher spriteHitFlasher;
	public Vector3 prefabLocalPosition;		// where it sits on the hero's body or head (set on the prefab, as Shield's)
	public Vector3 prefabLocalScale = Vector3.one;

	public virtual void Equip(Hero newHero)
	{
		hero = newHero;
		Outfit outfit = GetComponent(typeof(Outfit)) as Outfit;
		Hat hat = GetComponent(typeof(Hat)) as Hat;
		Hair hair = GetComponent(typeof(Hair)) as Hair;
		Pants pants = GetComponent(typeof(Pants)) as Pants;

		Transform wearer = (hat || hair) ? hero.head.transform : hero.transform;
		if (transform.parent != wearer)
		{
			transform.parent = wearer;
			transform.localPosition = prefabLocalPosition;
			transform.localRotation = Quaternion.identity;
			transform.localScale = prefabLocalScale;
		}

		if (outfit)
		{
			if (hero.outfit && hero.outfit != outfit) hero.outfit.gameObject.SetActive(false);
			hero.outfit = outfit;
			if (outfit.sleeve)
			{
				hero.rightSleeve.sprite = outfit.sleeve;
				hero.leftSleeve.sprite = outfit.sleeve;
			}
			if (!hero.em.outfits.Contains(outfit))
			{
				hero.em.outfits.Add(outfit);
				hero.ui.massiveGui.UpdateOutfitItems();
			}
		}
		else if (hat)
		{
			if (hero.hat && hero.hat != hat) hero.hat.gameObject.SetActive(false);
			hero.hat = hat;
			if (!hero.em.hats.Contains(hat))
			{
				hero.em.hats.Add(hat);
				hero.ui.massiveGui.UpdateHeadgearItems();
			}
		}
		else if (hair)
		{
			if (hero.hair && hero.hair != hair) hero.hair.gameObject.SetActive(false);
			hero.hair = hair;
		}
		else if (pants)
		{
			if (hero.pants && hero.pants != pants) hero.pants.gameObject.SetActive(false);
			hero.pants = pants;
		}

		if (!gameObject.activeSelf) gameObject.SetActive(true);
		hero.passives.UpdateGearAmounts();
	}
}
