/*
 * Plays a sound on start, then over 1.2 seconds grows two circles while fading them to
 * transparent, and finally destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class SoulDoorExplosion : MonoBehaviour
{

  public SpriteRenderer circleA;
  public SpriteRenderer circleB;
  public SmoothStepHelper ssh;

  public virtual void Start()
  {
    ssh = SmoothStepHelper.CreateWithDuration(1.2f);
    Hero.GetHero().ui.vm.PlaySoundEffect(audio);
  }

  public virtual void Update()
  {
    float percentage = ssh.GetPercentage();
    // SmoothStep eases between the endpoints. At percentage 0.5, circle A is at scale 0.7 and
    // alpha about 0.17.
    float circleAScale = Mathf.SmoothStep(0.4f, 1f, percentage);
    float circleBScale = Mathf.SmoothStep(0.1f, 0.25f, percentage);
    circleA.transform.localScale = new Vector3(circleAScale, circleAScale, 1);
    float circleAColorAlpha = Mathf.SmoothStep(0.345f, 0, percentage);
    Color circleAColor = circleA.color;
    circleAColor.a = circleAColorAlpha;
    circleA.color = circleAColor;
    circleB.transform.localScale = new Vector3(circleBScale, circleBScale, 1);
    float circleBColorAlpha = Mathf.SmoothStep(0.671f, 0, percentage);
    Color circleBColor = circleB.color;
    circleBColor.a = circleBColorAlpha;
    circleB.color = circleBColor;
    if (ssh.IsDone())
      Destroy(gameObject);
  }
}
