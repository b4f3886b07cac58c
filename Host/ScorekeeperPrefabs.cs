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
			GameObject go = Kit.Go("Scorekeeper", lc.roomToCreate.transform, "NPC", 1 * 3, 5 * 3);
			Kit.Sprite(go, 6);
			Kit.Box(go, 1, 2.5f, true);	// As the town's other people: the hero walks through him.
			go.AddComponent<NPC>().npcName = "Scorekeeper";
			go.AddComponent<ObjectIsFlipping>().enabled = false;
			ObjectAlwaysFacesHero faces = go.AddComponent<ObjectAlwaysFacesHero>();
			faces.spriteRenderer = go.GetComponent<SpriteRenderer>();
			faces.requireLineOfSight = true;
			Scorekeeper scorekeeper = go.AddComponent<Scorekeeper>();
			TalkingPoint talkingPoint = Kit.Child<TalkingPoint>(go.transform, "TalkingPoint", 0, 1.5f);
			talkingPoint.character = go;
			talkingPoint.neck = Kit.Go("Neck", go.transform, null, 0, 0.8f);
			talkingPoint.vocalSource = talkingPoint.gameObject.AddComponent<AudioSource>();
			talkingPoint.enabled = false;	// His neck bobs once he talks (Conversation enables it).
			TalkingPointCharacterIsLookingAtTarget looking = talkingPoint.gameObject.AddComponent<TalkingPointCharacterIsLookingAtTarget>();
			looking.talkingPoint = talkingPoint;
			looking.enabled = false;
			Conversation conversation = Kit.Child<Conversation>(go.transform, "Conversation Scorekeeper");
			conversation.gameObject.tag = "Conversation";
			conversation.gameObject.layer = Kit.InteractionLayer;
			Kit.Circle(conversation.gameObject, 2.5f, true);
			conversation.speechBubblePrefab = lc.oldMan1Prefab.GetComponent<OldMan1>().conversation.speechBubblePrefab;
			// The greeting is set by the time of day; the other two tell the best run once there is one.
			foreach (string words in new[] { "Good day, sir.", "I keep the records of those who venture below.", "Come back once you've been down there." })
				conversation.sentences.Add(new ConversationSentence { talkingPoint = talkingPoint, words = words, vocalPlays = 4 });
			conversation.enabled = false;	// The hero's Interact starts it.
			scorekeeper.conversation = conversation;
		}
	}
}
