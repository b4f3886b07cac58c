/*
 * A pooled explosion effect. Init plays the sound, emits 80 orange particles and 40 smoke
 * particles and enables Update, which fades the gradient's alpha from 0.5 to 0 over 1.2 s. After 2
 * s the effect returns itself to the pool rather than being destroyed.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;
using Boo.Lang;
[Serializable]
public class ZaerieExplosion : MonoBehaviour
{
	public SmoothStepHelper ssh;
	public SpriteRenderer gradient;
	public Hero hero;
	public ParticleSystem orangeExplosion;
	public ParticleSystem smoke;
	public virtual void  Init( Hero newHero)
	{
		hero = newHero;
		ssh = SmoothStepHelper.CreateWithDuration(1.2f);
		Invoke("DestroyThis", 2);
		hero.ui.vm.PlaySoundEffect(audio);
		orangeExplosion.Emit(80);
		smoke.Emit(40);
		((ZaerieExplosion)(GetComponent(typeof(ZaerieExplosion)))).enabled = true;
	}
	
	public virtual void  Update()
	{
		float percentage = ssh.GetPercentage();
		float alpha = Mathf.SmoothStep(0.5f, 0, percentage);
		Color gradientColor = gradient.color;
		{
			gradientColor.a = alpha;
			gradient.color = gradientColor;
		}
	}
	
	public virtual void  DestroyThis()
	{
		((PooledObject)(GetComponent(typeof(PooledObject)))).AddToPool();
	}
	
	public virtual void  Main()
	{
	}
	
}
