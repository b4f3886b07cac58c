/*
 * Each frame, shows how many decals the current level's LevelCreatorRoom lists, and skips frames
 * that have no current level container.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DecalCounter : MonoBehaviour
{
	public LevelCreator levelCreator;

	public DecalCounter()
	{
	}

	public virtual void Update()
	{
		// Unity object truthiness is false for a null or destroyed object.
		if ((bool)(UnityEngine.Object)this.levelCreator.currentLevelContainer)
		{
			LevelCreatorRoom levelCreatorRoom = (LevelCreatorRoom)this.levelCreator.currentLevelContainer.GetComponent(typeof(LevelCreatorRoom));
			this.guiText.text = "Decals: " + levelCreatorRoom.decals.Count;
		}
	}
}
