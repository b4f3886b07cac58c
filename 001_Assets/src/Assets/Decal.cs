/*
 * Keeps room.decals listing the decals that are currently visible to a camera. A decal is added
 * when it becomes visible and removed when it becomes invisible. Once FadeOut has started,
 * visibility changes no longer edit the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Decal : MonoBehaviour
{
	public Decal thisDecal;

	public LevelCreatorRoom room;

	public bool isFadingOut;

	public Decal()
	{
	}

	public virtual void Init(LevelCreatorRoom newRoom)
	{
		this.room = newRoom;
		this.thisDecal.enabled = true;
	}

	public virtual void FadeOut()
	{
		this.isFadingOut = true;
		this.gameObject.AddComponent(typeof(DecalFader));
	}

	public virtual void OnBecameVisible()
	{
		// The Contains check keeps a decal from being listed twice.
		if (!this.isFadingOut && !this.room.decals.Contains(this.thisDecal))
		{
			this.room.decals.Add(this.thisDecal);
		}
	}

	public virtual void OnBecameInvisible()
	{
		if (!this.isFadingOut && this.room.decals.Contains(this.thisDecal))
		{
			this.room.decals.Remove(this.thisDecal);
		}
	}
}
