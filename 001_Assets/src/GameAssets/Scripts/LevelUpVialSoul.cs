/*
 * Launches a soul toward a target with a velocity meant to reach it in a random 0.75 to 1.25 s,
 * then freezes it once that time has elapsed by turning off its physics simulation and this
 * component. JumpToPosition must run before FixedUpdate reads ssh.
 */
using UnityEngine;

[System.Serializable]
public class LevelUpVialSoul : MonoBehaviour 
{
  public Vector3 targetPosition;
  public SmoothStepHelper ssh;
  
  public LevelUpVialSoul()
  {
  }
  
  public virtual void JumpToPosition(Vector3 newTargetPosition)
  {
    targetPosition = newTargetPosition;
    float timeInHaste = Random.Range(0.75f, 1.25f);
    rigidbody2D.velocity = BaseballGrenade.GetDesiredVelocity(transform.position, targetPosition, timeInHaste);
    ssh = SmoothStepHelper.CreateWithDuration(timeInHaste);
  }
  
  public virtual void FixedUpdate()
  {
    if(ssh.IsDone())
    {
      rigidbody2D.simulated = false;
      GetComponent<LevelUpVialSoul>().enabled = false;
    }
  }
}
