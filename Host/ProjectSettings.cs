// The project's physics settings (ProjectSettings/Physics2DSettings.asset): the layer collision matrix, as the
// game's code shows it. Layers the code names: 0 Default (blocks), 8 Monster, 9 Gib, 10 NPC (Kidnapping.cs puts the
// leaper on it when it joins Lady Tallowmere's cutscene), 13 Hero, 17 Big object, 20 Shield (the hero's shield
// collider), 22 Key (Bomb.cs), 23 interaction triggers, 30 BossBody.
using UnityEngine;

namespace Host
{
	public static class ProjectSettings
	{
		public const int Monster = 8, Gib = 9, Npc = 10, Hero = 13, Shield = 20, Key = 22;

		public static void Apply()
		{
			// The hero walks through monsters (their attacks reach him by overlaps and casts, and the katana puts
			// him right beside one) and through the gibs flying about.
			Physics2D.IgnoreLayerCollision(Hero, Monster);
			Physics2D.IgnoreLayerCollision(Hero, Gib);
			// The shield collider is solid (rockets and glowballs hit it) and sits in front of its own hero.
			Physics2D.IgnoreLayerCollision(Hero, Shield);
			// The hero walks through people; the key Lady Tallowmere throws (AwardSouls) leaves from inside her body.
			Physics2D.IgnoreLayerCollision(Hero, Npc);
			Physics2D.IgnoreLayerCollision(Key, Npc);
			// The hero's touch movement area (Ignore Raycast) only takes touches: it collides with nothing.
			for (int layer = 0; layer < 32; layer++) Physics2D.IgnoreLayerCollision(TouchAreas.Layer, layer);
		}
	}
}
