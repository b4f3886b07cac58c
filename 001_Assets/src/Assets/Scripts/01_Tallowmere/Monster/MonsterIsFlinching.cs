using UnityEngine;
using System;

// Added to a monster that has just been hit: it flinches (stops walking) for a moment, then the component goes.
[Serializable]
public class MonsterIsFlinching : MonoBehaviour
{
	public Monster monster;
	public float duration = 0.3f;

	public virtual void Awake()
	{
		monster = (Monster)GetComponent(typeof(Monster));
		if (monster)
		{
			monster.isFlinching = true;
		}
		Invoke("StopFlinching", duration);
	}

	public virtual void StopFlinching()
	{
		if (monster)
		{
			monster.isFlinching = false;
		}
		Destroy(this);
	}
}
