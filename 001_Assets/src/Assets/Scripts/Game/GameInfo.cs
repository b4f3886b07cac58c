/*
 * Holds the run's shared settings and its heroes, and Awake publishes this component as
 * GameInfo.global. The per-player lists are read by player number minus one. Both methods walk the
 * heroes list: one heals injured living heroes through their health-on-kill passives, and the
 * other reports whether any hero is below full health.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class GameInfo : MonoBehaviour {
	public GameMode gameMode;
	public int totalPlayers;
	public List<Hero> heroes = new List<Hero>();
	public List<string> playerNames = new List<string>();
	public List<LocalCoopSetupInputType> playerInputTypes = new List<LocalCoopSetupInputType>();
	public List<LocalCoopSetupJoystickKeycodes> playerJoystickKeycodes = new List<LocalCoopSetupJoystickKeycodes>();
	public List<int> joystickNumbers = new List<int>();
	public List<string> roomSequencesCompleted = new List<string>();
	public static GameInfo global;
	
	public virtual void Awake() {
		global = (GameInfo)GetComponent( typeof( GameInfo ) );
	}
	
	public virtual void ExecuteHealthOnKillForAllHeroes() {
		Hero hero;
		int healthOnKillAmount;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator( heroes );
		
		while( enumerator.MoveNext() ) {
			object current = enumerator.Current;
			if( !( current is Hero ) ) current = RuntimeServices.Coerce( current, typeof( Hero ) );
			hero = (Hero)current;
			// Only heroes that are alive and below maxHealth qualify, so dead heroes stay dead and
			// full ones get nothing.
			if( hero.health > 0 && hero.health < hero.maxHealth ) {
				// The amount is the base passive plus the gear passive; a sum of zero skips the
				// hero. For example, 2 plus 1 logs and heals 3 and shows "+3 Health".
				if(
					( healthOnKillAmount = hero.passives.healthOnKill + hero.passives.gear_healthOnKill ) > 0
				) {
					hero.ui.combatLog.AddEntryWithTextures(
						"Your <color=" + Heart.fontColor + ">Health on Kill</color> passive let you recover <color=" + Heart.healingFontColor + ">"
						+ healthOnKillAmount + " health</color>.", hero.ui.combatLog.heartTexture, hero.ui.combatLog.plusTexture, hero.ui.combatLog.heartTexture
					);
					hero.stats.healthRecovered = hero.stats.healthRecovered + healthOnKillAmount;
					hero.health = hero.health + healthOnKillAmount;
					// The heal is shown with sparkles, by switching the heart gradient off and on
					// again, with floating text and with a sound.
					hero.heartSparkles.Emit( 20 );
					( (GameObject)hero.heartGradient.gameObject ).SetActive( false );
					( (GameObject)hero.heartGradient.gameObject ).SetActive( true );
					FloatingText.CreateFloatingText( hero.transform.position, "+" + healthOnKillAmount + " Health", FloatingText.HeartColor, FloatingText.HealthReceivedFontSize, hero );
					hero.ui.vm.PlaySoundEffect( hero.healthOnKillSound );
				}
			}
		}
	}
	
	/// <summary>
	/// Returns true at the first hero below maxHealth, dead heroes included, and false for an empty
	/// list.
	/// </summary>
	public virtual bool SomeoneIsInjured() {
		bool returnValue = false;
		Hero hero;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator( heroes );
		
		while( enumerator.MoveNext() ) {
			object current = enumerator.Current;
			if( !( current is Hero ) ) current = RuntimeServices.Coerce( current, typeof( Hero ) );
			hero = (Hero)current;
			if( hero.health < hero.maxHealth ) {
				returnValue = true;
				break;
			}
		}
		return returnValue;
	}
}
