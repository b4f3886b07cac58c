/*
 * Holds one OldMan1 reference and defines no behavior.
 */
using System;
using UnityEngine;

[Serializable]
public class SoulDoorSoul : MonoBehaviour
{

  public OldMan1 oldMan;

}
