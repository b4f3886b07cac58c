/*
 * Runs a Hydra head's attack cycle through Invoke. VomitPhase1 opens the jaw and calls VomitPhase2
 * directly. VomitPhase2 spawns a vomit projectile carrying the Hydra's base damage and schedules
 * VomitPhase3, which closes the jaw and schedules VomitPhase1 again. Every delay is multiplied by
 * hydra.attackSpeed, and each frame the head turns toward the Hydra's current hero.
 */
using UnityEngine;
using System;

[Serializable]
public class HydraHead : MonoBehaviour
{
	//--------------------------------
	
	public Hydra hydra;
	public GameObject headSpot;
	public GameObject vomitSpawnPoint;
	public GameObject vomitPrefab;
	
	public HydraJaw jaw;
	
	public AudioSource vomitSound;
	
	public bool canVomit;
	public AudioSource hitSound;
	public HydraHeadMover[] headMovers;
	
	public GameObject nosePoint;
	
	public AudioSource deathSound;

	public GameObject lookAtHelper;
	
	//--------------------------------
	
	public virtual void Start()
	{
		// OnEnable and Start both schedule the first attack; cancelling first keeps only one
		// pending chain.
		CancelInvoke();
		Invoke( "VomitPhase1", UnityEngine.Random.Range( 0.6F, 2.5F ) * hydra.attackSpeed );
	}
	
	//--------------------------------
	
	public virtual void Update()
	{
		LookAtHero();
	}
	
	//--------------------------------
	
	public virtual void VomitPhase1()
	{
		// When canVomit is false, nothing is rescheduled, so the cycle stays stopped until the
		// head is enabled again.
		if( canVomit )
		{
			jaw.OpenJaw( 0.2F * hydra.attackSpeed );
			jaw.spitSplash.Emit( UnityEngine.Random.Range( 25, 36 ) );
			VomitPhase2();
		}
	}
	
	//--------------------------------
	
	public virtual void VomitPhase2()
	{
		HydraVomit vomit = (HydraVomit) ((GameObject) Instantiate( vomitPrefab, vomitSpawnPoint.transform.position, Quaternion.identity )).GetComponent(typeof(HydraVomit));
		vomit.Init(hydra.hero);
		
		hydra.hero.levelCreator.AddToCurrentLevel( vomit.gameObject );
		
		vomit.damage = ((Hydra) transform.parent.GetComponent(typeof(Hydra))).baseDamage;
		
		Invoke( "VomitPhase3", 0.3F * hydra.attackSpeed );
		
		vomitSound.pitch = UnityEngine.Random.Range( 0.85F, 1.15F );
		hydra.hero.ui.vm.PlaySoundEffect( vomitSound );
	}
	
	//--------------------------------
	
	public virtual void VomitPhase3()
	{
		jaw.CloseJaw( 0.35F * hydra.attackSpeed );
		// The pause between attacks is 2 to 3 seconds, or 1 to 1.5 seconds when attackSpeed is
		// 0.5.
		Invoke( "VomitPhase1", UnityEngine.Random.Range( 2F, 3F ) * hydra.attackSpeed );
	}
	
	//--------------------------------
	
	public virtual void LookAtHero()
	{
		lookAtHelper.transform.LookAt(hydra.hero.transform.position);
		transform.rotation = Quaternion.Euler( 0, 0, lookAtHelper.transform.eulerAngles.x );
	}
	
	//--------------------------------
	
	public virtual void OnDisable()
	{
		// Disabling the head, as Hydra.Slay does, cancels the pending phase and so ends the cycle.
		CancelInvoke();
	}
	
	//----------------------
	
	public virtual void OnEnable()
	{
		CancelInvoke();
		Invoke( "VomitPhase1", UnityEngine.Random.Range( 0.6F, 2.5F ) * hydra.attackSpeed );
	}
}
