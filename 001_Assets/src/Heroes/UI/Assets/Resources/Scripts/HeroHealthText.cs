/*
 * Shows the hero's health as "health / max" on this object's GUIText. It places an attack-power
 * icon and number to the right of that text, and sizes and tints a background behind both. The
 * three cached values make LateUpdate rebuild the layout only when health, max health or attack
 * power changes.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class HeroHealthText : MonoBehaviour
{
	public Hero hero;

	public GUITexture background;

	public Color normalBackgroundColor;

	public Color redBackgroundColor;

	public GUITexture attackPowerIcon;

	public GUIText attackPowerText;

	public int lastHeroHealth;

	public int lastHeroMaxHealth;

	public int lastAttackPower;

	public virtual void Awake()
	{
		// The -1 sentinels make the first LateUpdate lay out the display, unless the hero's real
		// values are also -1.
		lastHeroHealth = -1;
		lastHeroMaxHealth = -1;
		lastAttackPower = -1;
	}

	public virtual void LateUpdate()
	{
		if (hero == null)
		{
			hero = Hero.GetHero();
		}
		int num = hero.GetCurrentBaseDamageWithWeapon();
		if ((Consumable)hero.inventory.equippedItem.GetComponent(typeof(Consumable)) != null)
		{
			// A Consumable in the hand shows attack power as 0 instead of the weapon's damage.
			num = 0;
		}
		if (hero.health != lastHeroHealth || hero.maxHealth != lastHeroMaxHealth || num != lastAttackPower)
		{
			guiText.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("      ", NumberHelper.NumberFormat(hero.health)), " / "), NumberHelper.NumberFormat(hero.maxHealth));
			attackPowerText.text = NumberHelper.NumberFormat(num);
			// The icon sits 14 px past the health text's right edge, and the number sits 22 px
			// past the icon's left edge. The background width is both text widths plus 57 px of
			// padding.
			float xMax = guiText.GetScreenRect().xMax + 14f;
			Rect pixelInset = attackPowerIcon.pixelInset;
			pixelInset.x = xMax;
			attackPowerIcon.pixelInset = pixelInset;
			Vector2 pixelOffset = attackPowerText.pixelOffset;
			pixelOffset.x = attackPowerIcon.pixelInset.x + 22f;
			attackPowerText.pixelOffset = pixelOffset;
			float num3 = guiText.GetScreenRect().width + attackPowerText.GetScreenRect().width + 20f + 37f;
			Rect pixelInset2 = background.pixelInset;
			pixelInset2.width = num3;
			background.pixelInset = pixelInset2;
			// For example, 25 of 100 health gives 0.25, so the tint is a quarter of the way from
			// red to normal.
			float num5 = hero.health * 1f / (float)hero.maxHealth;
			background.color = Color.Lerp(redBackgroundColor, normalBackgroundColor, num5);
			lastHeroHealth = hero.health;
			lastHeroMaxHealth = hero.maxHealth;
			lastAttackPower = num;
		}
	}
}
