using UnityEngine;

[System.Serializable]
public class WeaponWithAutoaim : Weapon2
{
	public Hero hero;
	public Monster lastClosestMonster;
	
	public SpriteRenderer redArrow;
	
	public virtual Collider2D GetClosestEnemyCollider (Collider2D[] colliders) => null;
	
	public override Monster GetClosestMonster (Vector3 projectileSpawnPoint, bool requireLineOfSight)
	{
		if (hero.cutsceneController)
		{
			return null;
		}		
		
		// Get monsters to the left or right of the player. If player is standing on a monster it cannot target it for example. Also checks line of sight if requireLineOfSight is true.
		var bottomLeft = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
		var topRight = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));		
		
		// Collect the monsters within the camera's view.
		var monstersNearby = Physics2D.OverlapAreaAll(new Vector2(bottomLeft.x, bottomLeft.y), new Vector2(topRight.x, topRight.y), (1<<8));
		
		
		float closestDistance = 0;
		Monster closestMonsterInLOS = null; // Closest and has line of sight
		var isClosestMonsterInLOS = false; // Closest monster and whether it has line of sight
		
		foreach (var nearby in monstersNearby)
		{
			var monster = nearby.gameObject.GetComponent(typeof(Monster)) as Monster;
			if (monster)
			{
				//Check whether the monster is on the left or right of our hero, and make sure it is in the direction they are facing. 
				if (hero.transform.localScale.x >= 0 && monster.transform.position.x >= hero.transform.position.x || hero.transform.localScale.x < 0 && monster.transform.position.x < hero.transform.position.x)
				{
					RaycastHit2D mask = Physics2D.Linecast(new Vector2(projectileSpawnPoint.x, projectileSpawnPoint.y), new Vector2(monster.transform.position.x, monster.transform.position.y), 1);
					
					if (!requireLineOfSight || !mask)
					{
						var distance = Mathf.Abs(hero.transform.position.y - monster.transform.position.y);
						
						
						if (closestDistance == 0 || distance < closestDistance || (!requireLineOfSight && !mask && !isClosestMonsterInLOS ))
						{
							closestDistance = distance;
							closestMonsterInLOS = monster;
							isClosestMonsterInLOS = !mask;
						}
					}
				}
			}
		}
		return closestMonsterInLOS;
	}
	
	public override BossBody GetClosestBossBody (Vector3 projectileSpawnPoint, bool requireLineOfSight)
	{
		if (hero.cutsceneController)
		{
			return null;
		}
		//Check to see if there are any usable BossBody objects.
		var bottomLeft = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
		var topRight = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));		
		
		var monstersNearby = Physics2D.OverlapAreaAll(new Vector2(bottomLeft.x, bottomLeft.y), new Vector2(topRight.x, topRight.y), (1<<30));
		
		float closestDistance = 0;
		BossBody closestMonster = null; //useable BossBody.
		var isClosestMonsterInLOS = false; //In usable location?
		
		foreach (var nearby in monstersNearby)
		{
			var monster = nearby.gameObject.GetComponent(typeof(BossBody)) as BossBody;
			
			if (monster)
			{
				//Check whether the bossbody is on the left or right of our hero, and make sure it is in the direction they are facing. 
				if (hero.transform.localScale.x >= 0 && monster.transform.position.x >= hero.transform.position.x || hero.transform.localScale.x < 0 && monster.transform.position.x < hero.transform.position.x)
				{
					RaycastHit2D mask = Physics2D.Linecast(new Vector2(projectileSpawnPoint.x, projectileSpawnPoint.y), new Vector2(monster.transform.position.x, monster.transform.position.y), 1);
					
					if (!requireLineOfSight || !mask)
					{
						var distance = Mathf.Abs(hero.transform.position.y - monster.transform.position.y);
						
						if (closestDistance == 0 || distance < closestDistance || (!requireLineOfSight && !mask && !isClosestMonsterInLOS ))
						{
							closestDistance = distance;
							closestMonster = monster;
							isClosestMonsterInLOS = !mask;
						}
					}
				}
			}
		}
		
		//A Hydra body part redirects the aim to the Hydra's head.
		if (closestMonster)
		{
			var hydraBod = closestMonster.GetComponent(typeof(HydraBody)) as HydraBody;
			
			if (hydraBod)
			{
				closestMonster = hydraBod.boss.GetComponent<Hydra>().head.GetComponent<BossBody>();
			}
		}
		return closestMonster;
	}
}
