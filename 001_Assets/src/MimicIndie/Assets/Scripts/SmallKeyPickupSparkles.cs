/*
 * Adds itself to the current level, becomes active, then destroys itself after 1.2 seconds.
 */
using UnityEngine;

[System.Serializable]
public class SmallKeyPickupSparkles : MonoBehaviour
{

  public virtual void Init(Hero newHero)
  {
    newHero.levelCreator.AddToCurrentLevel(gameObject);
    gameObject.SetActive(true);
    Invoke("DestroyThis", 1.2f);
  }

  public virtual void DestroyThis()
  {
    Object.Destroy(gameObject);
  }
}
