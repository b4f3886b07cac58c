/*
 * Pushes the hero back out of blocks. Each frame it counts the corner points that lie inside a
 * collider tagged Block; at four or more it restores the last recorded position, otherwise it
 * records the current one.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class HeroColliderChecker : MonoBehaviour
{
	public Hero hero;
	public Vector3 lastGoodPosition;
	
	public HeroColliderChecker() {
	}
	
	public virtual  void Update() {
		var overlap = new Collider2D[10];
		var overlaps = 0;
		{
			var _enumerator = UnityRuntimeServices.GetEnumerator(hero.colliderCornerPoints);
			while(_enumerator.MoveNext()) {
				var go = (GameObject)_enumerator.Current;
				// Layer mask 1 tests only the Default layer, and at most ten hits per point fit in
				// the buffer.
				var numberFound = Physics2D.OverlapPointNonAlloc(go.transform.position, overlap, 1);
				if(numberFound > 0) {
					for(var i = 0; i < numberFound; i++) {
						var col = overlap[i];
						if(col && col.gameObject && col.gameObject.tag == "Block") {
							overlaps++;
							break;
						}
					}
				}
			}
		}
		if(overlaps >= 4) {
			hero.transform.position = lastGoodPosition;
		} else {
			lastGoodPosition = hero.transform.position;
		}
	}
	
	public virtual  void Main() {
	}
	
}
