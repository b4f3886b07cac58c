// The building blocks of the scene builders: plain GameObjects with the game's components, and the prefabs
// a scene references, kept as inactive GameObjects under one inactive "Prefabs" holder.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static class Kit
	{
		// Layers and tags the game's code names: blocks are found with layer mask 1 (Default), interaction
		// triggers with mask 1 << 23, the hero is put on layer 13 (22 while a room is made).
		public const int DefaultLayer = 0;
		public const int HeroLayer = 13;
		public const int InteractionLayer = 23;

		public static GameObject Go(string name, Transform parent = null, string tag = null, float x = 0, float y = 0)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = new Vector3(x, y, 0);
			if (tag != null) go.tag = tag;
			return go;
		}

		// A new root, inactive while it is filled in.
		public static GameObject Root(string name, string tag = null)
		{
			var go = Go(name, null, tag);
			go.SetActive(false);
			return go;
		}

		public static T Child<T>(Transform parent, string name, float x = 0, float y = 0) where T : Component
		{
			return Go(name, parent, null, x, y).AddComponent<T>();
		}

		// A GUIText at a viewport position (GUIText objects are placed in 0..1 screen space).
		public static GUIText Text(Transform parent, string name, float x, float y, string text = "")
		{
			var t = Child<GUIText>(parent, name, x, y);
			t.text = text;
			return t;
		}

		public static GUITexture Texture(Transform parent, string name, float x, float y)
		{
			var t = Child<GUITexture>(parent, name, x, y);
			t.texture = new Texture2D(32, 32);
			return t;
		}

		public static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false)
		{
			var box = go.AddComponent<BoxCollider2D>();
			box.size = new Vector2(width, height);
			box.isTrigger = trigger;
			return box;
		}

		public static CircleCollider2D Circle(GameObject go, float radius, bool trigger = false)
		{
			var circle = go.AddComponent<CircleCollider2D>();
			circle.radius = radius;
			circle.isTrigger = trigger;
			return circle;
		}

		public static SpriteRenderer Sprite(GameObject go, int sortingOrder = 0)
		{
			var sr = go.AddComponent<SpriteRenderer>();
			sr.sprite = UnityEngine.Sprite.Create(new Texture2D(32, 32), new Rect(0, 0, 32, 32), new Vector2(0.5f, 0.5f), 32f);
			sr.sortingOrder = sortingOrder;
			return sr;
		}

		// The game's news and version feed: $TALLOWMERE_SERVER_URL, else stubs/server/feed.txt (the stand-in for the
		// game's server) in the first folder holding it, from the host's own folder upwards.
		public static string ServerUrl()
		{
			string url = Environment.GetEnvironmentVariable("TALLOWMERE_SERVER_URL");
			if (!string.IsNullOrEmpty(url)) return url;
			string feed = System.IO.Path.Combine("stubs", "server", "feed.txt");
			for (var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
				if (System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, feed))) return new Uri(System.IO.Path.Combine(dir.FullName, feed)).AbsoluteUri;
			return new Uri(System.IO.Path.GetFullPath(feed)).AbsoluteUri;
		}

		public static Color Rgb(int r, int g, int b, float a = 1f)
		{
			return new Color(r / 255f, g / 255f, b / 255f, a);
		}
	}

	// The prefabs of a scene: built once per scene load under an inactive holder (so they never awake),
	// instantiated by the game's code.
	public class Prefabs
	{
		public readonly GameObject Holder;

		public Prefabs()
		{
			Holder = Kit.Root("Prefabs");
		}

		public GameObject Make(string name, string tag = null, int layer = Kit.DefaultLayer)
		{
			var go = Kit.Go(name, Holder.transform, tag);
			go.layer = layer;
			return go;
		}

		public T Make<T>(string name, string tag = null, int layer = Kit.DefaultLayer) where T : Component
		{
			return Make(name, tag, layer).AddComponent<T>();
		}
	}
}

namespace Host
{
	// The rooms: LevelCreatorRoom objects whose required objects are tagged prefabs the RoomCreator places.
	public static class Rooms
	{
		// The first room, held by the scene: the home town ("VialsArea": the old man, vials, statue, Lady
		// Tallowmere, the merchant, the punisher, the waypoint), an elevator shaft down to the passage on the right.
		public static LevelCreatorRoom Home(Transform parent, Prefabs prefabs)
		{
			LevelCreatorRoom room = Room(Kit.Go("Home", parent), LevelCreatorRoomPrefab.Encampment, "Home", LevelCreatorRoomType.HomeTown);
			room.requiredObjects.Add(Placeholder(prefabs, "VialsArea"));
			room.requiredObjects.Add(Placeholder(prefabs, "ElevatorShaft"));
			room.requiredObjects.Add(Passage(prefabs, LevelCreatorPassageSide.Right, false));
			return room;
		}

		// The dungeon's common room: a drunken walk of floor with monsters, traps, a chest and two passages; the demon
		// statue (once a hero has souls to turn in) and the jailed merchant (once a hero has coins) in some.
		public static LevelCreatorRoom Forest(Prefabs prefabs, GameObject treasureChest, GameObject waypoint, GameObject levelUpStatue)
		{
			LevelCreatorRoom room = Room(prefabs.Make("ForestRoom"), LevelCreatorRoomPrefab.Forest, "", LevelCreatorRoomType.DrunkenWalk);
			room.monstersToSpawn = new Vector2(1, 1);
			room.spawnTraps = true;
			room.requiredObjects.Add(Passage(prefabs, LevelCreatorPassageSide.Left, true));
			room.requiredObjects.Add(Passage(prefabs, LevelCreatorPassageSide.Right, false));
			room.requiredObjects.Add(treasureChest);
			room.requiredObjects.Add(waypoint);
			room.requiredObjects.Add(levelUpStatue);
			room.requiredObjects.Add(prefabs.Make("MerchantJailPlaceholder", "MerchantJailPlaceholder"));
			// Saved inactive: a new room starts (and saves the run) once LevelCreator.RevealRoom shows it.
			room.gameObject.SetActive(false);
			return room;
		}

		// A zone's room (PassageFadeToBlack loads it by its prefab value): a drunken walk holding the given objects,
		// entered by its left passage and left by its right one, both placed last, at the ends of the floor the
		// objects add.
		public static LevelCreatorRoom Zone(Prefabs prefabs, string goName, LevelCreatorRoomPrefab prefab, string name, params GameObject[] objects)
		{
			LevelCreatorRoom room = Room(prefabs.Make(goName), prefab, name, LevelCreatorRoomType.DrunkenWalk);
			room.requiredObjects.AddRange(objects);
			room.requiredObjects.Add(Passage(prefabs, LevelCreatorPassageSide.Left, true));
			room.requiredObjects.Add(Passage(prefabs, LevelCreatorPassageSide.Right, false));
			room.gameObject.SetActive(false);
			return room;
		}

		static LevelCreatorRoom Room(GameObject go, LevelCreatorRoomPrefab prefab, string name, LevelCreatorRoomType type)
		{
			AudioSource music = go.AddComponent<AudioSource>();
			music.loop = true;
			LevelCreatorRoom room = go.AddComponent<LevelCreatorRoom>();
			room.prefab = prefab;
			room.roomName = name;
			room.roomType = type;
			room.speechSource = music;
			room.subtitleTextColor = Color.white;
			room.subtitleBackgroundColor = new Color(0, 0, 0, 0.5f);
			return room;
		}

		static GameObject Placeholder(Prefabs prefabs, string tag)
		{
			return prefabs.Make(tag + "Placeholder", tag);
		}

		static GameObject Passage(Prefabs prefabs, LevelCreatorPassageSide side, bool sisterFromPreviousRoom)
		{
			LevelCreatorPassage passage = prefabs.Make<LevelCreatorPassage>("Passage " + side, "Passage");
			passage.side = side;
			passage.createSisterPassageFromPreviousRoom = sisterFromPreviousRoom;
			return passage.gameObject;
		}
	}
}

namespace Host
{
	// The prefabs the PrefabMaster, the PoolManager and the LevelCreator hand to Instantiate.
	public static class PrefabMasterPrefabs
	{
		public static void Build(PrefabMaster pm, PoolManager pool, LevelCreator lc, MyUI ui, Prefabs p)
		{
			// The hero's starting gear and cosmetics.
			pm.axe = Axe(p);
			pm.healthPotion = Potion<HealthPotion>(p, "HealthPotion", "Health Potion", "Restores health.");
			pm.antiStunPotion = Potion<AntiStunPotion>(p, "AntiStunPotion", "Anti-Stun Potion", "Makes you immune to stuns for a while.");
			pm.defaultShield = DefaultShield(p);
			pm.defaultHair = p.Make<Hair>("DefaultHair").gameObject;
			pm.defaultHair.GetComponent<Hair>().spriteHitFlasher = Flasher(Kit.Sprite(pm.defaultHair, 14));
			Outfit outfit = p.Make<Outfit>("TreasureHunterOutfit");
			outfit.spriteHitFlasher = Flasher(Kit.Sprite(outfit.gameObject, 11));
			GarmentNames(outfit.gameObject, "Treasure Hunter Outfit");
			pm.treasureHunterOutfit = outfit.gameObject;

			// Services made when the scene holds none.
			VersionChecker versionChecker = p.Make<VersionChecker>("VersionChecker", "VersionChecker");
			versionChecker.dateText = "2015-06-01";
			versionChecker.url = Kit.ServerUrl();
			pm.versionChecker = versionChecker.gameObject;
			NewsParser newsParser = p.Make<NewsParser>("NewsParser", "NewsParser");
			newsParser.url = versionChecker.url;
			pm.newsParser = newsParser.gameObject;

			// The level's tiles.
			GameObject wall = p.Make("Wall", "Block");
			Kit.Box(wall, 3, 3);
			Kit.Sprite(wall, 0);
			lc.wallPrefab = wall;
			GameObject tile = p.Make("BackgroundRoomTile");
			Kit.Sprite(tile, -10);
			lc.backgroundRoomTilePrefab = tile;
			lc.fadeToBlackPrefab = p.Make("FadeToBlack");
			Kit.Sprite(lc.fadeToBlackPrefab, 5);
			lc.fadeToBlackCornerPrefab = p.Make("FadeToBlackCorner");
			Kit.Sprite(lc.fadeToBlackCornerPrefab, 5);
			PassageFadeToBlack passageFade = p.Make<PassageFadeToBlack>("PassageFadeToBlack", "PassageFadeToBlack");
			Kit.Box(passageFade.gameObject, 3, 3, true);
			Kit.Sprite(passageFade.gameObject, 5);
			lc.passageFadeToBlackPrefab = passageFade.gameObject;
			pm.invisibleCoinWall = p.Make<InvisibleCoinWall>("InvisibleCoinWall").gameObject;
			Kit.Box(pm.invisibleCoinWall, 3, 3, true);
			pm.bloodSplat = Decal(p, "BloodSplat");
			pm.scorchMark = Decal(p, "ScorchMark");

			// The pool's objects.
			pool.coinPrefab = Coin(p);
			pool.floatingTextPrefab = FloatingText(p);
			pool.heartPrefab = Heart(p);
			pool.healthGlobePrefab = HealthGlobe(p);
			pool.soulPrefab = Soul(p);

			MonsterPrefabs.Build(pm, lc, p);
		}

		// A garment's hit flash over its sprite.
		static SpriteHitFlasher Flasher(SpriteRenderer sprite)
		{
			SpriteHitFlasher flasher = sprite.gameObject.AddComponent<SpriteHitFlasher>();
			flasher.sprites.Add(sprite);
			return flasher;
		}

		// A garment's names by rarity, as the weapons have them (the merchant and the menu show them).
		static void GarmentNames(GameObject go, string name)
		{
			RarityNames names = go.AddComponent<RarityNames>();
			names.names1 = new List<string> { name };
			names.names2 = new List<string> { "Fine " + name };
			names.names3 = new List<string> { "Sturdy " + name };
			names.names4 = new List<string> { "Splendid " + name };
			names.names5 = new List<string> { "Heroic " + name };
			names.names6 = new List<string> { "Legendary " + name };
			names.names7 = new List<string> { "Mythical " + name };
		}

		static GameObject Axe(Prefabs p)
		{
			Axe axe = p.Make<Axe>("Axe", "Axe");
			Kit.Sprite(axe.gameObject, 12);
			Kit.Box(axe.gameObject, 0.6f, 1.4f, true);
			axe.localPosition = new Vector3(0.2f, 0.55f, 0);
			axe.point = Kit.Go("Point", axe.transform, null, 0, 0.8f);
			Kit.Circle(axe.point, 0.6f, true).enabled = false;	// Its reach: Swing reads the radius.
			axe.sparksPoint = Kit.Go("SparksPoint", axe.transform, null, 0, 0.7f);
			axe.armToUse = ArmToUse.Right;
			axe.flavourString = "A trusty axe.";
			axe.gameObject.AddComponent<MassiveGuiPanelItemVars>().itemName = "Axe";
			RarityNames names = axe.gameObject.AddComponent<RarityNames>();
			names.flavourString = axe.flavourString;
			names.names1 = new List<string> { "Rusty Axe", "Old Axe" };
			names.names2 = new List<string> { "Axe", "Woodcutter's Axe" };
			names.names3 = new List<string> { "Fine Axe", "Sharp Axe" };
			names.names4 = new List<string> { "Great Axe", "Battle Axe" };
			names.names5 = new List<string> { "Heroic Axe" };
			names.names6 = new List<string> { "Legendary Axe" };
			names.names7 = new List<string> { "Mythical Axe" };
			return axe.gameObject;
		}

		static GameObject Potion<T>(Prefabs p, string tag, string itemName, string description) where T : Consumable
		{
			T potion = p.Make<T>(tag, tag);
			Kit.Sprite(potion.gameObject, 12);
			potion.quantity = 1;
			potion.enabled = false;	// Init enables it once equipped.
			potion.description = description;
			potion.gameObject.AddComponent<MassiveGuiPanelItemVars>().itemName = itemName;
			return potion.gameObject;
		}

		static GameObject DefaultShield(Prefabs p)
		{
			Shield shield = p.Make<Shield>("DefaultShield", "Shield");
			shield.spriteRenderer = Kit.Sprite(shield.gameObject, 13);
			shield.prefabLocalScale = Vector3.one;
			shield.textID = "Shield";
			shield.color = Color.white;
			shield.darkColor = Color.gray;
			shield.loweredLocalPosition = new Vector3(-0.3f, -0.1f, 0);
			shield.raisedLocalPosition = new Vector3(0.45f, 0.2f, 0);
			shield.raisedLocalEulers = new Vector3(0, 0, 0);
			shield.loweredLocalEulers = new Vector3(0, 0, 20);
			// Solid, tagged "Shield" on layer 20 (the layer monsters' blades and flails look for): it stops what hits it.
			ShieldCollider collider = p.Make<ShieldCollider>("ShieldCollider", "Shield", 20);
			collider.gameObject.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-0.15f, -0.7f), new Vector2(0.15f, -0.7f), new Vector2(0.15f, 0.7f), new Vector2(-0.15f, 0.7f) };
			shield.shieldColliderPrefab = collider.gameObject;
			RarityNames names = shield.gameObject.AddComponent<RarityNames>();
			names.flavourString = "A sturdy shield.";
			names.names1 = new List<string> { "Dented Shield" };
			names.names2 = new List<string> { "Wooden Shield" };
			names.names3 = new List<string> { "Iron Shield" };
			names.names4 = new List<string> { "Steel Shield" };
			names.names5 = new List<string> { "Heroic Shield" };
			names.names6 = new List<string> { "Legendary Shield" };
			names.names7 = new List<string> { "Mythical Shield" };
			return shield.gameObject;
		}

		static GameObject Decal(Prefabs p, string name)
		{
			Decal decal = p.Make<Decal>(name);
			decal.thisDecal = decal;
			Kit.Sprite(decal.gameObject, -5);
			return decal.gameObject;
		}

		static GameObject Coin(Prefabs p)
		{
			Coin coin = p.Make<Coin>("Coin", "Coin");
			coin.spriteRenderer = Kit.Sprite(coin.gameObject, 8);
			coin.gameObject.AddComponent<Rigidbody2D>().gravityScale = 4;
			Kit.Circle(coin.gameObject, 0.3f);
			return coin.gameObject;
		}

		static GameObject FloatingText(Prefabs p)
		{
			FloatingText text = p.Make<FloatingText>("FloatingText");
			text.text = text.gameObject.AddComponent<GUIText>();
			text.duration = 1f;
			// Each text rides on its own body (the anchor, made from this prefab) thrown up as it appears.
			text.rigidbodyPrefab = p.Make("FloatingTextAnchor");
			text.rigidbodyPrefab.AddComponent<Rigidbody2D>();
			text.greenColor = Kit.Rgb(80, 220, 80);
			text.goldColor = Kit.Rgb(255, 200, 40);
			text.xpColor = Kit.Rgb(120, 200, 255);
			text.heartColor = Kit.Rgb(255, 60, 60);
			text.keyColor = Kit.Rgb(220, 220, 220);
			text.coinColor = Kit.Rgb(255, 200, 40);
			text.ogreBottleColor = Kit.Rgb(120, 200, 60);
			text.soulColor = Kit.Rgb(120, 220, 255);
			return text.gameObject;
		}

		static GameObject Heart(Prefabs p)
		{
			Heart heart = p.Make<Heart>("Heart", "Heart");
			Kit.Sprite(heart.gameObject, 8);
			heart.gameObject.AddComponent<Rigidbody2D>().gravityScale = 4;
			heart.physicalCircleCollider = Kit.Circle(heart.gameObject, 0.3f);
			Kit.Circle(heart.gameObject, 0.6f, true);
			return heart.gameObject;
		}

		static GameObject HealthGlobe(Prefabs p)
		{
			HealthGlobe globe = p.Make<HealthGlobe>("HealthGlobe", "HealthGlobe");
			Kit.Sprite(globe.gameObject, 8);
			globe.gameObject.AddComponent<Rigidbody2D>().gravityScale = 4;
			Kit.Circle(globe.gameObject, 0.3f);
			Kit.Circle(globe.gameObject, 0.6f, true);	// The pickup: OnTriggerEnter2D with the hero.
			return globe.gameObject;
		}

		static GameObject Soul(Prefabs p)
		{
			Soul soul = p.Make<Soul>("Soul", "Soul");
			soul.speed = 2;
			return soul.gameObject;
		}
	}
}

namespace Host
{
	// What Unity's deserialization gives every object of a scene or prefab: fields of the game's [Serializable]
	// classes, strings and serialized lists and arrays are never null (an empty one when the file holds none).
	public static class Serialized
	{
		const int MaxDepth = 7;	// Unity's limit on nested serialized classes.

		public static void Fill(GameObject root)
		{
			foreach (MonoBehaviour behaviour in root.GetComponentsInChildren<MonoBehaviour>(true))
				FillFields(behaviour, behaviour.GetType(), 0);
		}

		static void FillFields(object target, Type type, int depth)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (System.Reflection.FieldInfo field in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
				{
					if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), false)) continue;
					if (field.GetValue(target) != null) continue;
					object value = Empty(field.FieldType, depth);
					if (value != null) field.SetValue(target, value);
				}
			}
		}

		static object Empty(Type type, int depth)
		{
			if (depth >= MaxDepth) return null;
			if (type == typeof(string)) return "";
			if (type.IsArray && type.GetArrayRank() == 1 && Serializable(type.GetElementType())) return Array.CreateInstance(type.GetElementType(), 0);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && Serializable(type.GetGenericArguments()[0]))
				return Activator.CreateInstance(type);
			if (!IsGameClass(type)) return null;
			object value = Activator.CreateInstance(type);
			FillFields(value, type, depth + 1);
			return value;
		}

		static bool IsGameClass(Type type)
		{
			return type.IsClass && !type.IsAbstract && type.Assembly == typeof(Hero).Assembly && !typeof(UnityEngine.Object).IsAssignableFrom(type)
				&& type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null;
		}

		static bool Serializable(Type element)
		{
			return element.IsPrimitive || element.IsEnum || element == typeof(string) || typeof(UnityEngine.Object).IsAssignableFrom(element)
				|| (element.IsValueType && element.Assembly == typeof(Vector3).Assembly) || IsGameClass(element);
		}
	}
}

namespace Host
{
	// The home town's people and furniture (RoomCreator's "VialsArea" and "ElevatorShaft"), as prefabs.
	public static class HomeTownPrefabs
	{
		public static void Build(PrefabMaster pm, LevelCreator lc, Prefabs p)
		{
			GameObject speechBubble = SpeechBubble(p);

			OldMan1 oldMan = Npc(p.Make("OldMan1", "NPC"), "Old Man", "OldMan1", speechBubble, out Conversation c1, out TalkingPoint tp1).AddComponent<OldMan1>();
			oldMan.conversation = c1;
			oldMan.talkingPoint = tp1;
			oldMan.stickTip = Kit.Go("StickTip", oldMan.transform, null, 0.6f, 0.8f);
			oldMan.keyholeSoul = Kit.Go("KeyholeSoul", oldMan.transform);
			oldMan.laxativeSpawnPoint = Kit.Go("LaxativeSpawnPoint", oldMan.transform, null, 1, 0);
			lc.oldMan1Prefab = oldMan.gameObject;

			QuestGiver ladyT = Npc(p.Make("LadyTallowmere", "NPC"), "Lady Tallowmere", "QuestGiver", speechBubble, out Conversation c2, out TalkingPoint tp2).AddComponent<QuestGiver>();
			ladyT.conversation = c2;
			ladyT.talkingPoint = tp2;
			ladyT.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
			ladyT.gameObject.layer = ProjectSettings.Npc;	// her body is solid: she jumps out of her cage onto the floor
			ladyT.GetComponent<BoxCollider2D>().isTrigger = false;
			ladyT.cageUnlockTrigger = Kit.Go("CageUnlockTrigger", ladyT.transform);
			ladyT.cageUnlockTrigger.SetActive(false);
			ladyT.finaleTrigger = Kit.Go("FinaleTrigger", ladyT.transform);
			ladyT.finaleTrigger.SetActive(false);
			pm.questGiver = ladyT.gameObject;

			CatLady catLady = Npc(p.Make("CatLady", "NPC"), "Cat Lady", "CatLady", speechBubble, out Conversation c3, out TalkingPoint tp3).AddComponent<CatLady>();
			catLady.conversation = c3;
			catLady.talkingPoint = tp3;
			pm.catLady = catLady.gameObject;

			RhinoCat bigguns = Npc(p.Make("MrBigguns", "NPC"), "Mr Bigguns", "RhinoCat", speechBubble, out Conversation c4, out TalkingPoint tp4).AddComponent<RhinoCat>();
			bigguns.conversation = c4;
			bigguns.talkingPoint = tp4;
			bigguns.head = tp4.neck;
			pm.mrBigguns = bigguns.gameObject;
			pm.rhinoCat = bigguns.gameObject;

			Punisher punisher = Npc(p.Make("Punisher", "NPC"), "The Punisher", "Punisher", speechBubble, out Conversation c5, out TalkingPoint tp5).AddComponent<Punisher>();
			punisher.conversation = c5;
			punisher.talkingPoint = tp5;
			Kit.Child<ShowPunishments>(c5.transform, "ShowPunishments").punisher = punisher;
			pm.punisher = punisher.gameObject;

			Merchant merchant = Npc(p.Make("WanderingMerchant", "NPC"), "Merchant", "Merchant", speechBubble, out Conversation c6, out TalkingPoint tp6).AddComponent<Merchant>();
			merchant.conversation = c6;
			c6.sentences.Add(new ConversationSentence { talkingPoint = tp6, words = "Care to see my wares?", vocalPlays = 4 });
			c6.sentences.Add(new ConversationSentence { talkingPoint = tp6, words = "Only the finest goods.", vocalPlays = 4 });
			merchant.possibleItems.Add(pm.axe);
			merchant.possibleItems.Add(pm.defaultShield);
			pm.wanderingMerchant = merchant.gameObject;

			GameObject guard = p.Make("Guard", "NPC");
			Kit.Sprite(guard, 6);
			guard.AddComponent<ObjectIsFlipping>().enabled = false;
			guard.AddComponent<ObjectAlwaysFacesObject>().spriteRenderer = guard.GetComponent<SpriteRenderer>();
			pm.guard = guard;

			GibContainer gibs = p.Make<GibContainer>("HeadBits");
			gibs.gameObject.AddComponent<AudioSource>();
			for (int i = 0; i < 3; i++)
			{
				Gib gib = Kit.Child<Gib>(gibs.transform, "Gib" + (i + 1), i * 0.3f, 0);
				Kit.Sprite(gib.gameObject, 7);
				gib.gameObject.layer = ProjectSettings.Gib;
				gib.gameObject.AddComponent<Rigidbody2D>().gravityScale = 4;
				Kit.Circle(gib.gameObject, 0.2f);
			}
			gibs.gameObject.SetActive(false);
			pm.commonGibContainers.Add(gibs);

			LevelUpStatue statue = p.Make<LevelUpStatue>("LevelUpStatue", "LevelUpStatue", Kit.InteractionLayer);
			Kit.Sprite(statue.gameObject, 4);
			Kit.Box(statue.gameObject, 3, 4, true);
			statue.soulSpawnPoint = Kit.Go("SoulSpawnPoint", statue.transform, null, 0, 3);
			statue.leftWing = Kit.Child<LevelUpStatueWing>(Kit.Go("LeftWingPivot", statue.transform, null, -1, 2).transform, "LeftWing");
			statue.rightWing = Kit.Child<LevelUpStatueWing>(Kit.Go("RightWingPivot", statue.transform, null, 1, 2).transform, "RightWing");
			statue.leftWing.statue = statue;
			statue.rightWing.statue = statue;
			statue.spawnRate = 0.1f;
			pm.levelUpStatue = statue.gameObject;

			PixelKittenBasket basket = p.Make<PixelKittenBasket>("PixelKittenBasket", "PixelKittenBasket", Kit.InteractionLayer);
			Kit.Sprite(basket.gameObject, 4);
			Kit.Box(basket.gameObject, 3, 4, true);	// Reaches the hero standing before it.
			basket.topRowKittens = new List<PixelKitten>();
			basket.bottomRowKittens = new List<PixelKitten>();
			PixelKitten kitten = p.Make<PixelKitten>("PixelKitten");
			kitten.bodySprite = Kit.Sprite(kitten.gameObject, 5);
			kitten.enabled = false;
			basket.kittenPrefab = kitten.gameObject;
			pm.pixelKittenBasket = basket.gameObject;

			Waypoint waypoint = p.Make<Waypoint>("Waypoint", "Waypoint", Kit.InteractionLayer);
			Kit.Box(waypoint.gameObject, 2, 3, true);
			waypoint.pattern = Kit.Go("Pattern", waypoint.transform);
			Kit.Sprite(waypoint.pattern, 3);
			waypoint.interactiveTextPoint = Kit.Go("InteractiveTextPoint", waypoint.transform, null, 0, 2);
			pm.waypoint = waypoint.gameObject;

			SmallKey key = p.Make<SmallKey>("SmallKey", "SmallKey", ProjectSettings.Key);
			Kit.Sprite(key.gameObject, 8);
			key.gameObject.AddComponent<Rigidbody2D>().gravityScale = 4;
			key.gameObject.AddComponent<AudioSource>();
			Kit.Box(key.gameObject, 4f, 2.5f);	// SmallKey.Init scales the key to (0.15, 0.2).
			Kit.Circle(key.gameObject, 3f, true);	// The reach a hero picks it up from.
			pm.smallKey = key.gameObject;
			lc.smallKeyPrefab = key.gameObject;

			GameObject lockedBlock = p.Make("LockedBlock", "Block");
			Kit.Sprite(lockedBlock, 2);
			Kit.Box(lockedBlock, 3, 3);
			GameObject trigger = Kit.Go("InteractionTrigger", lockedBlock.transform, "LockedBlock");
			trigger.layer = Kit.InteractionLayer;
			Kit.Box(trigger, 6, 3, true);	// Reaches 1.5 beyond the block on each side, where a hero stands.
			LockedBlockTrigger lockedBlockTrigger = trigger.AddComponent<LockedBlockTrigger>();
			lockedBlockTrigger.key = Kit.Go("Key", trigger.transform);
			lockedBlockTrigger.keyCover = Kit.Go("KeyCover", trigger.transform);
			lockedBlockTrigger.duration0 = 0.5f;
			lockedBlockTrigger.duration1 = 0.5f;
			lockedBlockTrigger.duration2 = 0.5f;
			lockedBlockTrigger.duration3 = 1f;
			pm.lockedBlock = lockedBlock;
			lc.lockedBlockPrefab = lockedBlock;

			ExclamationMark exclamationMark = p.Make<ExclamationMark>("ExclamationMark");
			Kit.Sprite(exclamationMark.gameObject, 20);
			exclamationMark.yDistance = 0.25f;
			pm.exclamationMark = exclamationMark.gameObject;

			TreasureChest chest = p.Make<TreasureChest>("TreasureChest", "TreasureChest", Kit.InteractionLayer);
			Kit.Box(chest.gameObject, 2, 4, true);	// Reaches the hero standing before it.
			chest.sprites = Kit.Go("Sprites", chest.transform);
			Kit.Sprite(chest.sprites, 4);
			chest.lid = Kit.Sprite(Kit.Go("Lid", chest.sprites.transform, null, 0, 0.5f), 5);
			chest.contents = Kit.Go("Contents", chest.transform, "TreasureChestContents", 0, 1);
			chest.unbossedGlow = Kit.Go("UnbossedGlow", chest.transform);
			Kit.Sprite(chest.unbossedGlow, 3);	// Fades out once the chest is opened.
			chest.unbossedGlow.SetActive(false);
			chest.possibleLoot.Add(pm.axe);
			chest.possibleLoot.Add(pm.defaultShield);
			chest.possibleLoot.Add(pm.healthPotion);
			chest.possibleLoot.Add(pm.antiStunPotion);
			pm.treasureChest = chest.gameObject;

			pm.forestRoom = Rooms.Forest(p, chest.gameObject, pm.waypoint, statue.gameObject).gameObject;

			VsyncTerminal terminal = p.Make<VsyncTerminal>("VsyncTerminal", "VsyncTerminal", Kit.InteractionLayer);
			Kit.Box(terminal.gameObject, 2, 3, true);
			terminal.dot = Kit.Sprite(Kit.Go("Dot", terminal.transform), 4);
			terminal.greenColor = Kit.Rgb(60, 255, 60);
			terminal.redColor = Kit.Rgb(255, 60, 60);
			pm.vsyncTerminal = terminal.gameObject;

			// The elevator: the cab with its button panel, and the doors at the top and bottom of the shaft.
			Elevator elevator = p.Make<Elevator>("Elevator", "Elevator");
			Kit.Sprite(elevator.gameObject, 3);
			Kit.Box(elevator.gameObject, 9, 1);	// RoomCreator places it 1 above the shaft's floor row: its top meets the floor at both ends.
			ElevatorButtonPanel panel = Kit.Child<ElevatorButtonPanel>(elevator.transform, "ElevatorButtonPanel", 3, 1.5f);
			panel.gameObject.tag = "ElevatorButtonPanel";
			panel.gameObject.layer = Kit.InteractionLayer;
			Kit.Box(panel.gameObject, 2, 3, true);
			panel.elevator = elevator;
			panel.enabled = false;	// Moves the cab once pressed.
			panel.glow = Kit.Sprite(Kit.Go("Glow", panel.transform), 4);
			panel.gameObject.AddComponent<AudioSource>();	// The button's click.
			elevator.buttonPanel = panel;
			elevator.isUp = true;
			pm.elevator = elevator.gameObject;
			ElevatorDoor door = p.Make<ElevatorDoor>("ElevatorDoor", "Block");
			Kit.Sprite(door.gameObject, 3);
			Kit.Box(door.gameObject, 3, 0.5f);
			pm.elevatorDoor = door.gameObject;
		}

		static GameObject SpeechBubble(Prefabs p)
		{
			SpeechBubble bubble = p.Make<SpeechBubble>("SpeechBubble");
			bubble.text = Kit.Text(bubble.transform, "Text", 0, 0);
			bubble.whitePadding = 8;
			bubble.spawnPoint = Kit.Go("SpawnPoint", bubble.transform);
			return bubble.gameObject;
		}

		// A person: sprite, body, a talking point with a neck, a conversation trigger the hero interacts with, named
		// "Conversation " + who (the names Hero's interact code tells people apart by).
		internal static GameObject Npc(GameObject go, string npcName, string who, GameObject speechBubble, out Conversation conversation, out TalkingPoint talkingPoint)
		{
			Kit.Sprite(go, 6);
			// The body: the hero walks through people. Those that stand still keep a trigger body; one that moves
			// (Lady T) is made solid on the NPC layer, which the hero ignores (ProjectSettings).
			Kit.Box(go, 1, 2.5f, true);
			go.AddComponent<NPC>().npcName = npcName;
			go.AddComponent<ObjectIsFlipping>().enabled = false;
			ObjectAlwaysFacesHero faces = go.AddComponent<ObjectAlwaysFacesHero>();
			faces.spriteRenderer = go.GetComponent<SpriteRenderer>();
			faces.requireLineOfSight = true;
			talkingPoint = Kit.Child<TalkingPoint>(go.transform, "TalkingPoint", 0, 1.5f);
			talkingPoint.character = go;
			talkingPoint.neck = Kit.Go("Neck", go.transform, null, 0, 0.8f);
			talkingPoint.vocalSource = talkingPoint.gameObject.AddComponent<AudioSource>();
			TalkingPointCharacterIsLookingAtTarget looking = talkingPoint.gameObject.AddComponent<TalkingPointCharacterIsLookingAtTarget>();
			looking.talkingPoint = talkingPoint;
			looking.enabled = false;
			conversation = Kit.Child<Conversation>(go.transform, "Conversation " + who);
			conversation.gameObject.tag = "Conversation";
			conversation.gameObject.layer = Kit.InteractionLayer;
			Kit.Circle(conversation.gameObject, 2.5f, true);
			conversation.speechBubblePrefab = speechBubble;
			conversation.sentences = new List<ConversationSentence>();
			conversation.enabled = false;	// The hero's Interact starts it.
			return go;
		}
	}
}
