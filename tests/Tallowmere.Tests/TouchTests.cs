using UnityEngine;
using Xunit;

namespace Tallowmere.Tests
{
	// J8 on the touch build: the hero's touch areas take taps on Jump and Attack and a swipe to walk.
	public class TouchTests : World
	{
		[Fact]
		public void TouchBuildJumpsAndAttacksByTapsAndWalksBySwipe()
		{
			// Set before Home() so the scene loads with the touch controls.
			Engine.Platform = RuntimePlatform.IPhonePlayer;
			Hero hero = Home();
			float x = hero.transform.position.x, y = hero.transform.position.y;
			Engine.Touch(1, new Vector2(1200, 100));	// Jump, bottom right
			Frames(10);
			Engine.Lift(1);
			Assert.True(hero.transform.position.y > y + 1);
			Assert.Equal(1, hero.stats.jumps);
			// 60 frames let him land before the attack.
			Frames(60);
			Engine.Touch(1, new Vector2(1000, 100));	// Attack, left of Jump
			Frames(1);
			Engine.Lift(1);
			Frames(1);
			Assert.Equal(1, hero.stats.attacksPerformed);
			Engine.Touch(2, new Vector2(200, 200));	// the movement area, bottom left
			Frames(1);
			Engine.Touch(2, new Vector2(260, 200));
			Frames(30);	// the thumb rests: he keeps walking right
			Engine.Lift(2);
			Frames(1);
			// 30 frames of walking move him 2.5 to 4 to the right.
			Assert.InRange(hero.transform.position.x - x, 2.5f, 4f);
		}
	}
}
