using UnityEngine;
using System;

// Mr Bigguns' talk trigger in the kidnapping boss room (tag "MrBigguns"), a child of the GoGetLaxativeFromTownCC
// cutscene: talking to him plays the cutscene once.
[Serializable]
public class GoGetLaxativeFromTownCCTrigger : MonoBehaviour
{
	public virtual void Engage(Hero hero)
	{
		((BoxCollider2D)GetComponent(typeof(BoxCollider2D))).enabled = false;
		GoGetLaxativeFromTownCC cutscene = (GoGetLaxativeFromTownCC)transform.parent.GetComponent(typeof(GoGetLaxativeFromTownCC));
		cutscene.StartScene(hero);
	}
}
