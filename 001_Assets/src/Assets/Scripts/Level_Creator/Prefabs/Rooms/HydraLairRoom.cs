/*
 * Holds serialized prefab references for a room type derived from LevelCreatorRoom; it declares no
 * logic of its own, so any spawning or placement of these prefabs happens outside this class.
 */
using System;
using UnityEngine;
 
[System.Serializable]
public class HydraLairRoom : LevelCreatorRoom
{
    public GameObject grimeContainerPrefab;
    public GameObject grimeOnBlocksPrefab;
    public GameObject managerPrefab;
    public GameObject splashCreatorPrefab;
    public GameObject waterBubblesPrefab;
    public GameObject waterContainerPrefab;
    public GameObject waterSurfacePoppingPrefab;
    public GameObject fadeToBlackPrefab;
    public GameObject waterGlowPrefab;
    public GameObject hydraPrefab;
    public GameObject waterDamageTriggerPrefab;
    public GameObject wallBlockPrefab;
}
