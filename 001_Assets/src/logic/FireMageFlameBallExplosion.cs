/*
 * Explosion flash whose circle alpha eases from 0.502 to 0 over 0.9 s. It plays its sound once and
 * destroys itself after 1 s.
 */
using UnityEngine;
using System;

[System.Serializable]
public class FireMageFlameBallExplosion :  MonoBehaviour
{
	public SpriteRenderer circle;
	public SmoothStepHelper smoothStepHelper;
	
	public virtual void  Init ( Hero newHero  ){
		newHero.levelCreator.AddToCurrentLevel(gameObject);
		smoothStepHelper = SmoothStepHelper.CreateWithDuration(0.9F);
		Invoke("DestroyGameObject", 1);
		newHero.ui.vm.PlaySoundEffect(this.audio);
	}

	public virtual void  DestroyGameObject (){
		GameObject.Destroy(gameObject);
	}

	public virtual void  Update (){
		// Depends on Init having created smoothStepHelper.
		float alpha = Mathf.SmoothStep(0.502F, 0, smoothStepHelper.GetPercentage());
		Color color = circle.color;
		float  newAlpha;
		color.a =  newAlpha = alpha;
		Color  newColor;
		circle.color =  newColor = color;
	}

}
