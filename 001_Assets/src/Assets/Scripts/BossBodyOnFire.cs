/*
 * Ramps a particle system's flames up when FlameOn is called, holds them, then ramps them down and
 * switches the component off. While any flame is showing and the boss allows fire damage, each
 * frame deals damage to the boss body and adds it to the igniting hero's damage total. FlameOn and
 * FlameOff both re-enable the component so that Update keeps driving the ramp.
 */
#pragma warning disable 168
#pragma warning disable 219
[System.Serializable]
public class BossBodyOnFire : UnityEngine.MonoBehaviour
{
	public SmoothStepHelper ssh;
	public UnityEngine.ParticleSystem ps;
	public bool flamesOn;
	public BossBody bossBody;
	public int damage;
	public Hero hero;
	public BossBodyOnFire()
	{
		return;
	}

	public virtual void FlameOn( Hero newHero )
	{
		hero = newHero;
		// Cancels a pending FlameOff, so re-igniting restarts the full burn.
		CancelInvoke();
		ssh = SmoothStepHelper.CreateWithDuration((float)0.25);
		flamesOn = true;
		// Emission starts at zero and Update eases it to 150 over the 0.25 second ramp.
		ps.emissionRate = 0;
		ps.enableEmission = true;
		((BossBodyOnFire)this.GetComponent(typeof(BossBodyOnFire))).enabled = true;
		return;
	}

	public virtual void FlameOff()
	{
		ssh = SmoothStepHelper.CreateWithDuration((float)0.5);
		flamesOn = false;
		((BossBodyOnFire)this.GetComponent(typeof(BossBodyOnFire))).enabled = true;
		return;
	}

	public virtual void Update()
	{
		if ( flamesOn )
		{
			ps.emissionRate = UnityEngine.Mathf.RoundToInt(UnityEngine.Mathf.SmoothStep(0, 150, ssh.GetPercentage()));
		}
		else
		{
			ps.emissionRate = UnityEngine.Mathf.RoundToInt(UnityEngine.Mathf.SmoothStep(150, 0, ssh.GetPercentage()));
		}
		// Damage is dealt once per frame, so the total per burn grows with the frame count.
		if ( ps.emissionRate > 0 && bossBody && bossBody.boss && bossBody.boss.CanTakeFireDamage() )
		{
			hero.stats.damageDealt = hero.stats.damageDealt + damage;
			bossBody.DealDamageAndStuff(damage, transform.position, false, false);
			bossBody.boss.timeLastHitByFire = UnityEngine.Time.time;
		}
		// The ramp has finished: the full flame lasts 1.5 seconds before fading, and a finished
		// fade shuts everything off.
		if ( UnityEngine.Time.time >= ssh.endTime )
		{
			if ( flamesOn )
			{
				// Stops each later frame from scheduling another FlameOff.
				if ( !IsInvoking("FlameOff") )
				{
					InvokeFlameOff();
				}
			}
			else
			{
				((BossBodyOnFire)this.GetComponent(typeof(BossBodyOnFire))).enabled = false;
				ps.enableEmission = false;
			}
		}
		return;
	}

	public virtual void InvokeFlameOff()
	{
		Invoke("FlameOff", (float)1.5);
		return;
	}

	public virtual void Main()
	{
		return;
	}

}
