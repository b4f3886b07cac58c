/*
 * Moves a pooled soul toward its hero with rising speed and consumes it on arrival. Init resets
 * the speed and clears leftover particles before activating the soul. Each physics step first
 * checks the distance. Within 0.5 units the hero gets dust effects and, if alive, one soul, and
 * reaching maxSouls triggers a level-up. The soul is then returned to the pool.
 */
using UnityEngine;

[System.Serializable]
public class Soul : MonoBehaviour
{

  public ParticleSystem mainParticles;
  public ParticleSystem trailParticles;
  public Hero hero;
  public float speed;
  [System.NonSerialized] public static string fontColor = "#8aeffe";
  public GameObject levelUpExplosionPrefab;

  public virtual void Init(Hero newHero)
  {
    hero = newHero;
    hero.ui.vm.PlaySoundEffect(hero.ui.soundHelper.soulSpawnSound);
    speed = 2;
    //get rid of any existing particles for this soul.
    //sometimes, they're accidentally left over from particles that died along with the old instance of the soul.
    mainParticles.Clear();
    trailParticles.Clear();
    gameObject.SetActive(true);
  }

  public virtual void FixedUpdate()
  {
    if (Vector3.Distance(rigidbody2D.position, hero.rigidbody2D.position) <= 0.5f)
    {
      hero.soulDust.Emit(20);
      hero.soulDustSound.pitch = Random.Range(0.8f, 1f);
      hero.ui.vm.PlaySoundEffect(hero.soulDustSound);
      hero.soulGradient.gameObject.SetActive(false);
      hero.soulGradient.gameObject.SetActive(true);
      CombatLog combatLog = hero.ui.combatLog;
      // The dust, sound and gradient above play even for a dead hero. Only the soul count and the
      // level-up need the hero to be alive.
      if (hero.isAlive)
      {
        hero.ui.combatLog.AddEntryWithTextures("You collected a <color="+fontColor+">Soul</color>.", combatLog.soulTexture, combatLog.plusTexture, combatLog.soulTexture);
        hero.souls = hero.souls + 1;
        hero.stats.soulsEarned = hero.stats.soulsEarned + 1;
        HeroCollectablesText.UpdateSoulText(hero);
        hero.ui.soulIconGlow.Execute();
        FloatingText.CreateFloatingText(transform.position, "+1 Soul", FloatingText.SoulColor, FloatingText.SoulFontSize, hero);
        // The test is equality, so it fires only on the pickup that brings souls exactly to
        // maxSouls.
        if (hero.souls == hero.maxSouls)
        {
          hero.level = hero.level + 1;
          // The missing health is recorded before health is set to max. For example, 7 of 10
          // health adds 3.
          hero.stats.healthRecovered = hero.stats.healthRecovered + (hero.maxHealth - hero.health);
          hero.health = hero.maxHealth;
          hero.needToSpawnChestWithWeapon = true;
          SoulGroup soulGroup = (SoulGroup) ((GameObject) Object.Instantiate(hero.ui.prefabMaster.soulGroup, hero.transform.position, Quaternion.identity)).GetComponent(typeof(SoulGroup));
          Punishments punishments = hero.ui.punisher.finalPunishments;
          bool potentialNoActiveSoulGroup = punishments.NoRedLevelUpVials();
          // The chained ifs stop at the first false. The soul group stays inactive only when all
          // three checks report no vials.
          if (potentialNoActiveSoulGroup) potentialNoActiveSoulGroup = punishments.NoGreenLevelUpVials();
          if (potentialNoActiveSoulGroup) potentialNoActiveSoulGroup = punishments.NoPurpleLevelUpVials();
          bool noActiveSoulGroup = potentialNoActiveSoulGroup;
          if (noActiveSoulGroup)
          {
            soulGroup.gameObject.SetActive(false);
          }
          else
          {
            soulGroup.Init(hero);
          }
          hero.soulGroups.Add(soulGroup);
          LevelCreator lc = hero.levelCreator;
          // Queues the room one past the rooms created this run plus those cleared in a previous
          // game. For example, 4 created and 10 previously cleared queues room 15.
          lc.roomNumbersToLevelUpEnemyStats.Add(lc.roomsCreated.Count+lc.roomsClearedInPreviousGame+1);
          hero.ui.combatLog.AddEntryWithTextures("You have earned enough souls to level up!  Find a demon statue to activate.", hero.ui.combatLog.soulTexture, null, null);
          hero.ui.combatLog.AddEntryWithTextures("Your health restored to full!", hero.ui.combatLog.heartTexture, null, null);
          hero.ui.levelUpSoulExplosion.Execute(hero);
          // Souls reset to 0 before maxSouls grows by Hero.maxSoulsIncrement. With a single hero,
          // the text below is refreshed to show 0 against the new maximum.
          hero.souls = 0;
          hero.maxSouls = hero.maxSouls + Hero.maxSoulsIncrement;
          hero.ui.maxSoulsIncreasedSparkles.Emit(40);
          if (hero.ui.gameInfo.heroes.Count == 1)
            HeroCollectablesText.UpdateSoulText(hero);
          GameObject explosion = (GameObject) Object.Instantiate(levelUpExplosionPrefab, hero.transform.position, Quaternion.identity);
          explosion.transform.parent = hero.transform;
          ((SoulLevelUpExplosion) explosion.GetComponent(typeof(SoulLevelUpExplosion))).Init(hero);
          hero.soulDust.Emit(40);
          if (!noActiveSoulGroup)
          {
            hero.ui.collectablesText.SetInstructionText("To spend your souls, find a demon statue to activate.");
            hero.ui.heroCollectablesInstructions.ChangeBackgroundFromBlueToBlack();
            hero.Invoke("PlaySoulsAreMaxedOutAudio", 1.5f);
          }
          //make sure that if you buy a soulgroup that you haven't collected enough souls to level up yet that it doesn't say max souls collected.
          hero.ui.gameInfo.heroes[0].homeTownMerchant.needToReinit = true;
        }
      }
      PooledObject pooledObject = (PooledObject) GetComponent(typeof(PooledObject));
      // A soul that lacks a PooledObject gets one added, so it can be pooled like the others.
      if (!pooledObject) pooledObject = (PooledObject) gameObject.AddComponent(typeof(PooledObject));
      pooledObject.AddToPool();
    }
    // Velocity is scaled by 0.9 * fixedDeltaTime, which is 0.018 at a 0.02 s step. That nearly
    // cancels physics movement and leaves MoveTowards to do the steering.
    rigidbody2D.velocity = rigidbody2D.velocity * (0.9f * Time.fixedDeltaTime);
    rigidbody2D.position = Vector3.MoveTowards(rigidbody2D.position, hero.rigidbody2D.position, speed * Time.fixedDeltaTime);
    // Speed grows by 5 units per second each second, so a soul starting at 2 moves at about 7
    // after one second.
    speed += 5 * Time.fixedDeltaTime;
  }
}
