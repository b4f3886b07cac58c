/*
 * Spawns finale monsters in waves of six at random spawn points. SpawnNextWave refills the unused
 * points from monsterSpawnPoints and schedules SpawnAMonster six times. Each call uses up one
 * point and one prefab, so a wave needs six points and six prefabs still left in monsterPrefabs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class FinaleManager : MonoBehaviour
{
	public Hero hero;
	public List<Vector2> monsterSpawnPoints;
	public List<Vector2> unusedMonsterSpawnPoints;
	public List<GameObject> monsterPrefabs;
	public int monstersSpawnedThisWave = 0;
	public GameObject monsterPrefab;
	public AudioSource eliteSpawnSound;
	public FinaleManager()
	{
		monsterSpawnPoints = new List<Vector2>();
		unusedMonsterSpawnPoints = new List<Vector2>();
		monsterPrefabs = new List<GameObject>();
	}

	public virtual void SpawnNextWave()
	{
		unusedMonsterSpawnPoints.Clear();
		foreach (Vector2 p in monsterSpawnPoints)
		{
			unusedMonsterSpawnPoints.Add(p);
		}
		monstersSpawnedThisWave = 0;
		// The six spawns happen at 0.5, 0.7, 0.9, 1.1, 1.3 and 1.5 seconds.
		for (int i = 0; i < 6; i++) Invoke("SpawnAMonster", 0.5f + 0.2f*i);
	}

	public virtual void SpawnAMonster()
	{
		Vector2 point;
		point = unusedMonsterSpawnPoints[UnityEngine.Random.Range(0, unusedMonsterSpawnPoints.Count)];
		unusedMonsterSpawnPoints.Remove(point);
		monsterPrefab = monsterPrefabs[UnityEngine.Random.Range(0, monsterPrefabs.Count)];
		// The prefab is removed and no code here puts it back, so each prefab spawns at most once
		// across waves. With an empty list, Random.Range returns 0 and the index throws.
		monsterPrefabs.Remove(monsterPrefab);
		GameObject go;
		// The spawn position is the stored point multiplied by the level's scale.
		go = UnityEngine.Object.Instantiate(monsterPrefab, point * hero.levelCreator.scale, Quaternion.identity) as GameObject;
		((Monster)go.GetComponent(typeof(Monster))).isForFinale = true;
		Monster.InitMonster((Monster)go.GetComponent(typeof(Monster)), hero, true);
		hero.levelCreator.AddToCurrentLevel(go);
		hero.ui.monsterRespawnSmoke.transform.position = go.transform.position;
		hero.ui.monsterRespawnSmoke.Emit(UnityEngine.Random.Range(35, 46));
		hero.ui.vm.PlaySoundEffect(eliteSpawnSound);
		Leaper possibleLeaper;
		possibleLeaper = go.GetComponent(typeof(Leaper)) as Leaper;
		if (possibleLeaper) possibleLeaper.Invoke("BecomeAngry", 0.5f);
	}
}
