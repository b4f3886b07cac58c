/*
 * Fades one bolt's sprite from 0.9 alpha to 0 over its life with a smoothstep curve, then destroys
 * the bolt.
 */
using UnityEngine;

[System.Serializable]
public class LightningBolt : MonoBehaviour 
{
  public GameObject middle;
  public SpriteRenderer spriteRenderer;
  public float startTime;
  public float endTime;
  
  public LightningBolt()
  {
  }
  
  public virtual void Start()
  {
    // Let the bolts live for 0.7 seconds.
    startTime = Time.time;
    endTime = startTime + 0.7F;
  }
  
  public virtual void  Update()
  {
    // If at the end of its life...
    if(Time.time >= endTime)
      Destroy(gameObject);
    else
    {
      // The fraction of life elapsed drives the alpha. For example, halfway through, SmoothStep
      // gives 0.45.
      float num = Mathf.SmoothStep(0.9f, 0, (Time.time - startTime) / (endTime - startTime));
      Color temp = spriteRenderer.color;
      temp.a = num;
      spriteRenderer.color = temp;
    }
  }
}
