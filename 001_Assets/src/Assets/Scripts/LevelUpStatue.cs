/*
 * Runs the level-up statue sequence that turns a hero's soul groups into stat rewards.
 * StartSequence rolls how many red (health), green (attack) and purple (passive) souls to give,
 * sends the soul groups to the statue, and uses Invoke to schedule the explosion, the wing raise,
 * the flaps and the first SpawnSoul. SpawnSoul then reschedules itself, spawning at most one soul
 * per call in red, green, purple order. isBusy and the disabled collider mark the statue as in use
 * until the final call.
 */
using UnityEngine;

[System.Serializable]
public class LevelUpStatue : MonoBehaviour
{
	public Hero hero;
	public LevelUpStatueWing leftWing;
	public LevelUpStatueWing rightWing;
	public GameObject soulSpawnPoint;
	public GameObject soulDoorExplosionPrefab;
	public GameObject redSoulPrefab;
	public GameObject greenSoulPrefab;
	public GameObject purpleSoulPrefab;
	public int healthToGive;
	public int attackPowerToGive;
	public int passivesToGive;
	public float spawnRate;
	public bool isBusy;
	public string[] passiveStrings;

	public AudioSource wingsUpSound;
	public AudioSource wingsDownSound;

	public void StartSequence (Hero newHero)
	{
		// Clears pending Invokes from an earlier run, such as a delayed Lower or wing sound, so
		// they cannot fire in the middle of this sequence; the collider stays off until the final
		// SpawnSoul.
		CancelInvoke();
		leftWing.CancelInvoke();
		rightWing.CancelInvoke();
		((BoxCollider2D)GetComponent(typeof(BoxCollider2D))).enabled = false;

		isBusy = true;

		hero = newHero;

		healthToGive = 0;
		// Each soul group adds 3 to 10 health souls, because the integer Random.Range excludes its
		// maximum; two groups give 6 to 20.
		for (int i = 0; i < hero.soulGroups.Count; i++)
			healthToGive += Random.Range(3, 11);

		attackPowerToGive = 0;
		// Each soul group adds 3 to 6 attack souls.
		for (int i = 0; i < hero.soulGroups.Count; i++)
			attackPowerToGive += Random.Range(3, 7);

		if (hero.ui.punisher.finalPunishments.NoPurpleLevelUpVials())
			passivesToGive = 0;
		else if (!hero.ui.punisher.finalPunishments.NoPurpleLevelUpVials())
		{
			passiveStrings = hero.passives.UpgradeRandomPassive();

			passivesToGive = hero.passives.purpleSoulsToSpawn;
		}
		else
			passivesToGive = 1;

		foreach (SoulGroup soulGroup in hero.soulGroups)
		{
			soulGroup.GoToStatue((LevelUpStatue)GetComponent(typeof(LevelUpStatue)));
			hero.soulGroupsTurnedIn += 1;
		}

		leftWing.BecomeTeal();
		rightWing.BecomeTeal();

		// Timeline with a spawnRate of 0.5: explosion at 1s, wings up at 2s, flap at 3.5s and
		// first soul at 4s, so each flap leads its soul by spawnRate.
		Invoke("Explode", 1);
		Invoke("RaiseWings", 2);
		leftWing.Invoke("QuickFlap", 3 + spawnRate);
		rightWing.Invoke("QuickFlap", 3 + spawnRate);
		Invoke("SpawnSoul", 3 + spawnRate + spawnRate);
	}

	public void RaiseWings ()
	{
		hero.ui.vm.PlaySoundEffect(wingsUpSound);

		leftWing.Raise();
		rightWing.Raise();
	}

	public void Explode ()
	{
		Instantiate(soulDoorExplosionPrefab, soulSpawnPoint.transform.position, Quaternion.identity);
	}

	public void SpawnSoul ()
	{
		LevelUpStatueSoul newSoul = null;
		bool isLastSoul = false;

		if (healthToGive > 0)
		{
			// A punishment that forbids red vials empties the count without spawning a soul, which
			// still counts as the phase's last soul and moves the wings on to green.
			if (hero.ui.punisher.finalPunishments.NoRedLevelUpVials())
				healthToGive = 0;
			else
			{
				healthToGive--;
				newSoul = (LevelUpStatueSoul)((GameObject)Instantiate(redSoulPrefab, soulSpawnPoint.transform.position, Quaternion.identity)).GetComponent(typeof(LevelUpStatueSoul));
			}

			if (healthToGive == 0)
			{
				isLastSoul = true;
				PlayWingsDownSound();
				leftWing.BecomeGreen();
				rightWing.BecomeGreen();
			}
		}
		else if (attackPowerToGive > 0)
		{
			if (hero.ui.punisher.finalPunishments.NoGreenLevelUpVials())
				attackPowerToGive = 0;
			else
			{
				attackPowerToGive--;
				newSoul = (LevelUpStatueSoul)((GameObject)Instantiate(greenSoulPrefab, soulSpawnPoint.transform.position, Quaternion.identity)).GetComponent(typeof(LevelUpStatueSoul));
			}

			if (attackPowerToGive == 0)
			{
				isLastSoul = true;
				PlayWingsDownSound();
				leftWing.BecomePurple();
				rightWing.BecomePurple();
			}
		}
		else if (passivesToGive > 0)
		{
			if (hero.ui.punisher.finalPunishments.NoPurpleLevelUpVials())
				passivesToGive = 0;
			else
			{
				passivesToGive--;
				newSoul = (LevelUpStatueSoul)((GameObject)Instantiate(purpleSoulPrefab, soulSpawnPoint.transform.position, Quaternion.identity)).GetComponent(typeof(LevelUpStatueSoul));
				newSoul.passiveText = passiveStrings[2];
			}

			if (passivesToGive == 0)
				isLastSoul = true;
		}

		if (newSoul)
			newSoul.Init(hero);

		if (healthToGive > 0 || attackPowerToGive > 0 || passivesToGive > 0)
		{
			// Within a phase the flap fires at once and the next soul follows after spawnRate.
			// After a phase's last soul the pause is 1s and the flap comes at 1 - spawnRate, which
			// is 0.5s for a spawnRate of 0.5.
			float spawnTime = isLastSoul == false ? spawnRate : 1;

			Invoke("SpawnSoul", spawnTime);
			leftWing.Invoke("QuickFlap", spawnTime - spawnRate);
			rightWing.Invoke("QuickFlap", spawnTime - spawnRate);
		}
		else
		{
			// Once all counts reach zero, the vial multipliers are reset, the statue accepts a
			// hero again, and the wings turn grey and lower after 1s.
			hero.healthVialMultiplier = 0;
			hero.attackVialMultiplier = 0;
			hero.mysteryVialMultiplier = 0;

			isBusy = false;
			((BoxCollider2D)GetComponent(typeof(BoxCollider2D))).enabled = true;

			leftWing.BecomeGrey();
			rightWing.BecomeGrey();

			leftWing.Invoke("Lower", 1);
			rightWing.Invoke("Lower", 1);
			Invoke("PlayWingsDownSound", 1);
		}
	}

	public void PlayWingsDownSound ()
	{
		hero.ui.vm.PlaySoundEffect(wingsDownSound);
	}
}
