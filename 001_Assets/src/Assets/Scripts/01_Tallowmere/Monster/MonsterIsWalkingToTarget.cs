using UnityEngine;
using System;

// In a cutscene, with MonsterIsWalking taking the monster towards the target: on arrival it stops and
// the cutscene (if any) goes on to its next sequence.
[Serializable]
public class MonsterIsWalkingToTarget : MonoBehaviour
{
	public GameObject target;
	public Vector3 startSpot;
	public CutsceneController cutsceneController;

	public virtual void Update()
	{
		if (!target)
		{
			return;
		}
		// Arrived once the target is no longer ahead, seen from where the walk started.
		bool targetIsRight = target.transform.position.x >= startSpot.x;
		if (targetIsRight ? transform.position.x >= target.transform.position.x : transform.position.x <= target.transform.position.x)
		{
			((MonsterIsWalking)GetComponent(typeof(MonsterIsWalking))).enabled = false;
			((MonsterIsWalkingToTarget)GetComponent(typeof(MonsterIsWalkingToTarget))).enabled = false;
			if (cutsceneController)
			{
				cutsceneController.cutscene.isPlayingEvent = false;
				cutsceneController.BeginNextSequence();
			}
		}
	}
}
