/*
 * Fades the hero's sprites out when the hero departs through a waypoint, or in when the hero
 * arrives. OnEnable sets the hero's waypointing flag, gathers the child sprite renderers minus
 * four glow objects, starts a timer of 1 s for departing or 0.5 s for arriving, and restarts the
 * swirl effect. Update eases every gathered renderer's alpha along that timer and disables this
 * component once the timer finishes. After an arrival it also clears the flag; after a departure
 * the flag stays set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class HeroIsWaypointing : MonoBehaviour
{
	public SmoothStepHelper ssh;

	public List<SpriteRenderer> spriteRenderers;

	public bool isDeparting;

	public HeroIsWaypointing()
	{
		spriteRenderers = new List<SpriteRenderer>();
	}

	public virtual void OnEnable()
	{
		Hero hero = (Hero)GetComponent(typeof(Hero));
		if (isDeparting)
		{
			hero.isWaypointing = true;
			hero.ui.combatLog.AddEntryWithTextures("You activated the <color=#64d6ff>Waypoint</color>.", hero.ui.combatLog.waypointTexture, null, null);
		}
		else
		{
			hero.isWaypointing = false;
		}
		// The list is rebuilt on each enable, so renderers added or removed since the last use are
		// picked up.
		spriteRenderers.Clear();
		if (isDeparting)
		{
			ssh = SmoothStepHelper.CreateWithDuration(1f);
		}
		else
		{
			ssh = SmoothStepHelper.CreateWithDuration(0.5f);
		}
		Component[] componentsInChildren = GetComponentsInChildren(typeof(SpriteRenderer));
		int i = 0;
		for (int length = componentsInChildren.Length; i < length; i++)
		{
			if (componentsInChildren[i].gameObject.name != "HeroHeartGradient" && componentsInChildren[i].gameObject.name != "HeroSoulGradient" && componentsInChildren[i].gameObject.name != "MultiplayerGlow" && componentsInChildren[i].gameObject.name != "HeroHealthPotionGlow")
			{
				spriteRenderers.Add((SpriteRenderer)componentsInChildren[i].gameObject.GetComponent(typeof(SpriteRenderer)));
			}
		}
		// Turning the swirls off and then on again restarts them even if they are still active.
		hero.waypointSwirls.gameObject.SetActive(false);
		hero.waypointSwirls.gameObject.SetActive(true);
	}

	public virtual void Update()
	{
		float num = default(float);
		if (isDeparting)
		{
			// SmoothStep eases at both ends: departing starts at alpha 1, is 0.5 at the halfway
			// point, and ends at 0.
			num = Mathf.SmoothStep(1f, 0f, ssh.GetPercentage());
		}
		else
		{
			num = Mathf.SmoothStep(0f, 1f, ssh.GetPercentage());
		}
		SpriteRenderer spriteRenderer = default(SpriteRenderer);
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(spriteRenderers);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is SpriteRenderer))
			{
				current = RuntimeServices.Coerce(current, typeof(SpriteRenderer));
			}
			spriteRenderer = (SpriteRenderer)current;
			// Renderers destroyed since they were gathered are skipped.
			if ((bool)spriteRenderer)
			{
				float alpha = num;
				Color color = spriteRenderer.color;
				object obj = (color.a = alpha);
				Color color2;
				spriteRenderer.color = color2 = color;
				UnityRuntimeServices.Update(enumerator, spriteRenderer);
			}
		}
		// The last frame sets the exact end alpha before the component turns itself off.
		if (ssh.IsDone())
		{
			if (!isDeparting)
			{
				((Hero)GetComponent(typeof(Hero))).isWaypointing = false;
			}
			((HeroIsWaypointing)GetComponent(typeof(HeroIsWaypointing))).enabled = false;
		}
	}

	public virtual void Main()
	{
	}
}
