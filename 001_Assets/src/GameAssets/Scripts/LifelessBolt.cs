/*
 * Drifts toward the object tagged Hero at 2 units per second. The hero is looked up once in Start
 * and followed every frame.
 */
using UnityEngine;

[System.Serializable]
public class LifelessBolt : MonoBehaviour 
{
  public GameObject hero;
  
  public LifelessBolt()
  {
  }
  
  public virtual void Start()
  {
    hero = GameObject.FindGameObjectWithTag("Hero");
  }
  
  public virtual void  Update()
  {
    transform.position = Vector3.MoveTowards(transform.position, hero.transform.position, Time.deltaTime * 2);
  }
}
