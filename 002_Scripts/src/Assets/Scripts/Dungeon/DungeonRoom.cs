/*
 * Describes a room as a list of floor cells plus a hero cell, flags and required objects.
 * CreateTutorialRoom builds a fixed 6-by-2 floor with the hero on cell (0,0).
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DungeonRoom	{
	
	public List<Vector2> floorVectors;
	public bool placeTraps;
	public bool placeDoors;
	public bool placeMonsters;
	public Vector2 heroVector;
	public List<GameObject> requiredObjects;
	
	public DungeonRoom()	{
		floorVectors = new List<Vector2>();
		requiredObjects = new List<GameObject>();
	}
	
	public static DungeonRoom CreateTutorialRoom()	{
		DungeonRoom room = new DungeonRoom();
		
		room.heroVector = room.AddVector(0, 0);
		room.AddVector(1, 0);
		room.AddVector(2, 0);
		room.AddVector(3, 0);
		room.AddVector(4, 0);
		room.AddVector(5, 0);
		
		room.AddVector(0, 1);
		room.AddVector(1, 1);
		room.AddVector(2, 1);
		room.AddVector(3, 1);
		room.AddVector(4, 1);
		room.AddVector(5, 1);
		
		return room;
	}
	
	/// <summary>
	/// Returns the cell it appends so the caller can keep it too, as heroVector does.
	/// </summary>
	public virtual Vector2 AddVector(int x, int y)	{
		Vector2 v = new Vector2(x, y);
		floorVectors.Add(v);
		return v;
	}
}
