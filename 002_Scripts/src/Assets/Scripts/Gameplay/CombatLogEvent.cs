/*
 * Serializable record of one combat log entry, holding text, time, names, damage and three
 * textures.
 */
using UnityEngine;
using System;

[Serializable]
public class CombatLogEvent {
	
	public String description;
	
	public float time;
	
	public String weaponName;
	
	public String victimName;
	
	public int damageDealt;
	
	public Texture texture1;
	public Texture texture2;
	public Texture texture3;
}
