// The Scorekeeper: a person of the home town room that the scene holds (no code places him), built in the
// shape of the town's other people. Hero's interact code prepares his talk ("Conversation Scorekeeper").
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static class ScorekeeperPrefabs
	{
		public static void Build(LevelCreator lc)
		{
			// Tile (1, 5) of the home town: the top ledge left of the cat lady, out of the reach of the others' triggers.
			GameObject go = HomeTownPrefabs.Npc(Kit.Go("Scorekeeper", lc.roomToCreate.transform, "NPC", 1 * 3, 5 * 3), "Scorekeeper", "Scorekeeper", lc.oldMan1Prefab.GetComponent<OldMan1>().conversation.speechBubblePrefab, out Conversation conversation, out TalkingPoint talkingPoint);
			Scorekeeper scorekeeper = go.AddComponent<Scorekeeper>();
			talkingPoint.enabled = false;	// His neck bobs once he talks (Conversation enables it).
			// The greeting is set by the time of day; the other two tell the best run once there is one.
			foreach (string words in new[] { "Good day, sir.", "I keep the records of those who venture below.", "Come back once you've been down there." })
				conversation.sentences.Add(new ConversationSentence { talkingPoint = talkingPoint, words = words, vocalPlays = 4 });
			scorekeeper.conversation = conversation;
		}
	}
}
