/*
 * Resets the mage when its body becomes visible. It cancels pending invokes and clears canSeeHero
 * so the next sighting counts as new. It then re-enables the mage, its patrolling and its
 * floating.
 */
using UnityEngine;

[System.Serializable]
public class FireMageBody :  MonoBehaviour
{
	public FireMage fireMage;
	
	public virtual void  OnBecameVisible (){
		CancelInvoke();
		fireMage.canSeeHero = false;
		fireMage.enabled = true;
		if (!((MonsterIsPatrolling)fireMage.GetComponent(typeof(MonsterIsPatrolling))).enabled)
			((MonsterIsPatrolling)fireMage.GetComponent(typeof(MonsterIsPatrolling))).enabled = true;
		if (!((FireMageIsFloating)fireMage.GetComponent(typeof(FireMageIsFloating))).enabled)
			((FireMageIsFloating)fireMage.GetComponent(typeof(FireMageIsFloating))).enabled = true;
	}

}
