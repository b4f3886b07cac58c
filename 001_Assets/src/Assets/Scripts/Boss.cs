/*
 * Boss is a Creature that holds a list of treasure chests it keeps locked, drops one health globe
 * once its health falls to half, and unlocks every listed chest with effects when
 * OpenTreasureChests runs. The halfway globe is guarded by hasGivenHalfwayHealthGlobe, so each
 * boss instance gives it at most once.
 */
#pragma warning disable 168
#pragma warning disable 219
[System.Serializable]
public class Boss : Creature
{
	public System.Collections.Generic.List<TreasureChest> treasureChests;
	public UnityEngine.Color bloodColor;
	public bool hasGivenHalfwayHealthGlobe;
	public Boss()
	{
		treasureChests = new System.Collections.Generic.List<TreasureChest>();
		return;
	}

	public override void Slay()
	{
		return;
	}

	public override void DropHalfwayHealthGlobeIfNeeded()
	{
		// The globe drops only if the final punishments allow globes from slain enemies and health
		// is at or below half of maxHealth: with maxHealth 200, health 100 qualifies and 101 does
		// not.
		if ( ! hero.ui.punisher.finalPunishments.NoHealthGlobesFromSlainEnemies() && ! (health > (maxHealth * 0.5f)) && ! hasGivenHalfwayHealthGlobe )
		{
			hasGivenHalfwayHealthGlobe = true;
			var hydra = (Hydra)this.GetComponent(typeof(Hydra));
			// When a Hydra component sits on the same object, the globe spawns at its head instead
			// of the boss's own position.
			var positionToSpawnHealthGlobe = ! hydra ? transform.position : hydra.head.transform.position;
			var healthGlobe = hero.ui.poolManager.PutHealthGlobeAtPosition(positionToSpawnHealthGlobe);
			Monster.MakeLootFly(healthGlobe.gameObject);
		}
		return;
	}

	public override void OpenTreasureChests()
	{
		if ( treasureChests.Count > 0 )
		{
			// Each chest plays its own unbossed sound, so three chests play three sounds at once.
			for ( System.Collections.IEnumerator i = treasureChests.GetEnumerator(); i.MoveNext(); UnityScript.Lang.UnityRuntimeServices.Update(i,(TreasureChest)((TreasureChest)(i.Current))) )
			{
				TreasureChest chest = (TreasureChest)i.Current;
				chest.lockedByBoss = false;
				chest.bossParticles.enableEmission = false;
				chest.bossParticlesFinale.Emit(100);
				hero.ui.vm.PlaySoundEffect(chest.unbossedSound);
				chest.unbossedGlow.gameObject.SetActive(true);
			}
		}
		return;
	}

	public virtual void CreateWaypointAtPosition(UnityEngine.Vector3 v3) {}
	public virtual void EnableBruiseEmissions() {}
	public virtual void Init(Hero newHero) {}
	public virtual void OnBecameVisible() {}
	public virtual void SetNewTargetPosition() {}
	public virtual void EmitSwapperOrbExplosion() {}
	public virtual void OnEnable() {}
	public virtual void PlayLaunchAudio() {}
	public virtual void CastSwapperOrb() {}
	public virtual void LaunchGlowball() {}
	public virtual void OnDisable() {}
	public virtual void PerformMassAttack() {}

}
