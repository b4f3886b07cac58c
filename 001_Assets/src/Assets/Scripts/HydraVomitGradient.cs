/*
 * Grows a sprite from zero to scale 0.6 over 2.4 s after creation, then disables itself. FadeOut
 * moves it into the current level, re-enables it and fades its alpha from 0.2863 to zero over 1.2
 * s before destroying it.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class HydraVomitGradient : MonoBehaviour
{
	public SmoothStepHelper ssh;
	public bool isFadingOut;
	public Hero hero;

	public virtual void Awake()
	{
		hero = Hero.GetHero();
		transform.localScale = Vector3.zero;
		isFadingOut = false;
		ssh = SmoothStepHelper.CreateWithDuration(2.4f);
	}

	public virtual void Update()
	{
		if(isFadingOut)
		{
			float a = Mathf.SmoothStep(0.2863f, 0f, ssh.GetPercentage());
			Color color = ((Component)this).GetComponent<SpriteRenderer>().color;
			color.a = a;
			((Component)this).GetComponent<SpriteRenderer>().color = color;
			if(!(Time.time < ssh.endTime))
			{
				Object.Destroy((Object)((Component)this).gameObject);
			}
		}
		else
		{
			float scale = Mathf.SmoothStep(0f, 0.6f, ssh.GetPercentage());
			transform.localScale = new Vector3(scale, scale, 0f);
			if(!(Time.time < ssh.endTime))
			{
				((Component)this).GetComponent<HydraVomitGradient>().enabled = false;
			}
		}
	}

	public virtual void FadeOut()
	{
		hero.levelCreator.AddToCurrentLevel(((Component)this).gameObject);
		ssh = SmoothStepHelper.CreateWithDuration(1.2f);
		isFadingOut = true;
		((Component)this).GetComponent<HydraVomitGradient>().enabled = true;
	}
}
