/*
 * Plain serializable record of a PunishmentType, an enabled flag, a description and a prefName.
 */
using UnityEngine;
using System;

[Serializable]
public class Punishment {

	public PunishmentType type;
	public bool isEnabled;
	public String description;
	public String prefName;
}
