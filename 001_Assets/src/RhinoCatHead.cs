/*
 * Moves the head's local y back and forth between yDown and yUp, easing each leg with SmoothStep
 * over a fresh SmoothStepHelper of the given duration and flipping direction when it finishes.
 * Visibility callbacks switch the component off when off screen and back on when seen, and on
 * becoming visible it may also spawn and wire a conversation about giving Bigguns a laxative.
 */
using System;
using UnityEngine;

[Serializable]
public class RhinoCatHead : MonoBehaviour
{
	public float duration;
	
	public float yUp;
	
	public float yDown;
	
	public SmoothStepHelper ssh;
	
	public bool isMovingUp;
	
	public Hero hero;
	
	public RhinoCat mrBigguns;
	
	public virtual void Awake()
	{
		hero = Hero.GetHero();
		// isMovingUp starts false, so this first flip makes the head rise first.
		ChangeDirection();
		var sprite = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		if (!sprite.isVisible)
		{
			((RhinoCatHead)GetComponent(typeof(RhinoCatHead))).enabled = false;
		}
	}

	public virtual void ChangeDirection()
	{
		RhinoCatHead rhinoCatHead = this;
		int num;
		if (isMovingUp)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		// Toggles the flag: true gives num 0 and so false, while false gives num 1 and so true.
		rhinoCatHead.isMovingUp = ((num != 0) ? true : false);
		ssh = SmoothStepHelper.CreateWithDuration(duration);
	}

	public virtual void Update()
	{
		if (isMovingUp)
		{
			Vector3 vector = transform.localPosition;
			vector.y = Mathf.SmoothStep(yDown, yUp, ssh.GetPercentage());
			transform.localPosition = vector;
		}
		else
		{
			Vector3 vector2 = transform.localPosition;
			vector2.y = Mathf.SmoothStep(yUp, yDown, ssh.GetPercentage());
			transform.localPosition = vector2;
		}
		// Reversing restarts the helper, so the head keeps oscillating.
		if (ssh.IsDone())
		{
			ChangeDirection();
		}
	}

	public virtual void OnBecameInvisible()
	{
		((RhinoCatHead)GetComponent(typeof(RhinoCatHead))).enabled = false;
	}

	public virtual void OnBecameVisible()
	{
		var go = mrBigguns.gameObject;
		if (!hero)
		{
			hero = Hero.GetHero();
		}
		var biggunsBoss = (RhinoCatBoss)go.GetComponent(typeof(RhinoCatBoss));
		// Stays disabled only when a boss component exists and that boss is dead.
		if (!biggunsBoss || biggunsBoss.isAlive)
		{
			((RhinoCatHead)GetComponent(typeof(RhinoCatHead))).enabled = true;
		}
		// Runs only with no boss component and no conversation yet, so a single conversation is
		// created.
		if (hero.ui.homeTownManager.biggunsNeedsLaxative && hero.ui.homeTownManager.heroHasLaxativeForBigguns && !((RhinoCatBoss)go.GetComponent(typeof(RhinoCatBoss))) && !mrBigguns.giveLaxativeToBiggunsCC)
		{
			mrBigguns.giveLaxativeToBiggunsCC = (GiveLaxativeToBiggunsCC)((GameObject)UnityEngine.Object.Instantiate(hero.ui.prefabMaster.giveLaxativeToBiggunsCC.gameObject)).GetComponent(typeof(GiveLaxativeToBiggunsCC));
			GameObject gameObject = GameObject.FindGameObjectWithTag("GoGetLaxativeFromTownCC");
			if ((bool)gameObject)
			{
				var goGetLaxativeFromTownCC = (GoGetLaxativeFromTownCC)gameObject.GetComponent(typeof(GoGetLaxativeFromTownCC));
				mrBigguns.giveLaxativeToBiggunsCC.ladyT = goGetLaxativeFromTownCC.ladyT;
				mrBigguns.giveLaxativeToBiggunsCC.humanCage = goGetLaxativeFromTownCC.humanCage;
				mrBigguns.giveLaxativeToBiggunsCC.mrBigguns = mrBigguns;
				hero.levelCreator.AddToCurrentLevel(mrBigguns.giveLaxativeToBiggunsCC.gameObject);
				var circleCollider2D = (CircleCollider2D)mrBigguns.conversation.GetComponent(typeof(CircleCollider2D));
				circleCollider2D.enabled = true;
			}
		}
	}
}
