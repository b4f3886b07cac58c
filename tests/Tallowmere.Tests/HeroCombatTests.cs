using UnityEngine;
using Xunit;

namespace Tallowmere.Tests
{
	// J39, J40: the hero's moves and his shield.
	public class HeroCombatTests : World
	{
		// J39: A/D walk at the hero's speed and stop at the room's wall; Space jumps, sometimes spinning, and he lands.
		[Fact]
		public void HeroWalksStopsAtWallsJumpsAndLands()
		{
			// Frames run at 60 a second here, so 30 frames of D is half a second: 6 × 0.5 = 3
			// units, with 0.1 of slack either way.
			Hero hero = Home();
			float x = hero.transform.position.x, y = hero.transform.position.y;
			Hold(KeyCode.D, 30);
			Assert.InRange(hero.transform.position.x - x, 2.9f, 3.1f);	// 6 units a second for half a second
			// 120 frames of A is 12 units left, far more than the 3 he went right, so he ends
			// against the wall.
			Hold(KeyCode.A, 120);
			float atWall = hero.transform.position.x;
			Assert.InRange(atWall, x - 0.5f, x + 0.5f);	// the home town's left wall, where he was put
			// Holding A against the wall must not move him at all, to 2 decimals.
			Hold(KeyCode.A, 30);
			Assert.Equal(atWall, hero.transform.position.x, 2);
			int spins = 0;
			for (int i = 0; i < 6; i++)
			{
				Press(KeyCode.Space);
				// The spin is read right after the press, before any frame passes.
				if (hero.GetComponent<HeroIsSpinning>().enabled) spins++;
				Frames(8);
				Assert.True(hero.transform.position.y > y + 1);
				// 68 frames in all per jump bring him back down, so each jump starts from the
				// floor at y.
				Frames(60);
				Assert.Equal(y, hero.transform.position.y, 1);
			}
			// With six jumps, at least one must spin and at least one must not.
			Assert.InRange(spins, 1, 5);
		}

		// J40: held RightArrow raises the shield; a fire mage's flame ball on the side he faces is "Blocked", one from
		// behind hurts.
		[Fact]
		public void RaisedShieldBlocksHitsFromTheFacingSide()
		{
			Hero hero = Home();
			Hold(KeyCode.D, 55);	// past Mr Bigguns and Versionia, whom the mage can't see through
			Spawn(hero, "FireMage", 3);
			// Engine.Press keeps the key down until Engine.Release; Press only taps it.
			Engine.Press(KeyCode.RightArrow);
			Frames(2);
			Assert.True(hero.shield.IsRaised());
			Assert.True(hero.shield.shieldCollider.gameObject.activeSelf);
			// Polls every 10 frames for up to 10 s until the first block is logged.
			for (int i = 0; i < 60 && !Logged(hero, "Shield</color> blocked"); i++) Frames(10);
			Assert.Equal(100, hero.health);
			Assert.True(Shows("Blocked"));
			Assert.True(Logged(hero, "Shield</color> blocked <color=#f77e35>Fire Mage's Flame Ball"));
			Engine.Release(KeyCode.RightArrow);
			// The shield is lowered first because he can't turn while it's up; two frames of A are
			// enough to face left.
			Hold(KeyCode.A, 2);	// his back to the mage
			Engine.Press(KeyCode.RightArrow);
			for (int i = 0; i < 60 && hero.health == 100; i++) Frames(10);
			// The whole loss is the damage taken only because the blocked ball took none.
			Assert.Equal(100 - hero.stats.damageTaken, hero.health);
			Assert.True(Logged(hero, "Flame Ball</color> blasted you for " + (100 - hero.health) + " damage"));
			Engine.Release(KeyCode.RightArrow);
			Frames(30);	// once the flinch is over
			Assert.False(hero.shield.IsRaised());
		}

		// Blocking rests on the shield being raised and the hero facing the blast; he can't turn while it's up.
		[Fact]
		public void OnlyARaisedShieldFacingTheBlastBlocksIt()
		{
			Hero hero = Home();
			Vector3 front = hero.transform.position + Vector3.right, back = hero.transform.position + Vector3.left;
			Assert.False(hero.CanBlockExplosion(front));
			Engine.Press(KeyCode.RightArrow);
			Frames(2);
			Assert.True(hero.CanBlockExplosion(front));
			Assert.False(hero.CanBlockExplosion(back));
			float x = hero.transform.position.x;
			// Behind the shield he walks at 3 units a second, so 30 frames gives 1.5.
			Hold(KeyCode.D, 30);	// half speed behind the shield
			Assert.InRange(hero.transform.position.x - x, 1.4f, 1.6f);
			Hold(KeyCode.A, 10);
			// He is still facing right: with the shield up, A moved him back without turning him.
			Assert.True(hero.transform.localScale.x > 0);
			Assert.True(hero.CanBlockExplosion(hero.transform.position + Vector3.right));
			Engine.Release(KeyCode.RightArrow);
			Hold(KeyCode.A, 10);
			Assert.True(hero.CanBlockExplosion(hero.transform.position + Vector3.left) == false && hero.transform.localScale.x < 0);
		}
	}
}
