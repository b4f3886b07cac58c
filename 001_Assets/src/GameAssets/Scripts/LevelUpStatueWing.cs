/*
 * Animates one statue wing by swinging its parent between the parent's starting local rotation and
 * identity, while crossfading two sprite renderers to step through the colours teal, red, green,
 * purple and grey. Each Become method puts the outgoing colour on sr at full alpha and the
 * incoming colour on sr2 at zero alpha, then restarts sshColor so that Update fades sr out and sr2
 * in. The motion is driven by ssh and four flags that Update checks in priority order: raising,
 * quickFlapUp, quickFlapDown, then lowering. Update reads both sshColor and ssh every frame, so
 * both must be set before the component runs.
 */
using UnityEngine;

[System.Serializable]
public class LevelUpStatueWing : MonoBehaviour
{
  public LevelUpStatue statue;
  public SpriteRenderer sr;
  public SpriteRenderer sr2;
  /// <summary>
  /// The lowered pose, cached in Awake. Raising swings the parent from here to identity.
  /// </summary>
  public Quaternion parentQOrig;
  public SmoothStepHelper ssh;
  public bool raising = false;
  public bool lowering = false;
  /// <summary>
  /// QuickFlap sets this and quickFlapDown together. Update runs the up half first, then the down
  /// half.
  /// </summary>
  public bool quickFlapUp = false;
  public bool quickFlapDown = false;
  
  public Sprite spriteGrey;
  public Sprite spriteTeal;
  public Sprite spriteRed;
  public Sprite spriteGreen;
  public Sprite spritePurple;
  public SmoothStepHelper sshColor;
  
  public LevelUpStatueWing()
  {
  }
  
  public virtual void Awake()
  {
    parentQOrig = transform.parent.transform.localRotation;
  }
  
  public virtual void Raise()
  {
    // During raising, Update overrides both alphas with this timer, so the red fade started below
    // finishes with the swing rather than on sshColor's longer clock.
    ssh = SmoothStepHelper.CreateWithDuration(1);
    raising = true;
    BecomeRed();
  }
  
  public virtual void Lower()
  {
    ssh = SmoothStepHelper.CreateWithDuration(2);
    lowering = true;
  }
  
  public virtual void QuickFlap()
  {
    raising = false;
    lowering = false;
    quickFlapUp = true;
    quickFlapDown = true;
    // Each half of the flap gets half the statue's spawnRate, so a full flap takes one spawnRate.
    // For example, 0.8 gives 0.4 s down and 0.4 s back up.
    ssh = SmoothStepHelper.CreateWithDuration(statue.spawnRate * 0.5f);
  }
  
  public virtual void BecomeTeal()
  {
    sr.sprite = spriteGrey;
    Color temp = sr.color;
    temp.a = 1;
    sr.color = temp;
    
    sr2.sprite = spriteTeal;
    temp = sr2.color;
    temp.a = 0;
    sr2.color = temp;
    
    sshColor = SmoothStepHelper.CreateWithDuration(1);
    // BecomeTeal is the only colour step that re-enables this component.
    GetComponent<LevelUpStatueWing>().enabled = true;
  }
  
  public virtual void BecomeRed()
  {
    sr.sprite = spriteTeal;
    Color temp = sr.color;
    temp.a = 1;
    sr.color = temp;
    
    sr2.sprite = spriteRed;
    temp = sr2.color;
    temp.a = 0;
    sr2.color = temp;
    
    // The red fade is stretched by spawnRate. For example, 0.5 gives a 1.5 s fade.
    sshColor = SmoothStepHelper.CreateWithDuration(1 + statue.spawnRate);
  }
  
  public virtual void BecomeGreen()
  {
    sr.sprite = spriteRed;
    Color temp = sr.color;
    temp.a = 1;
    sr.color = temp;
    
    sr2.sprite = spriteGreen;
    temp = sr2.color;
    temp.a = 0;
    sr2.color = temp;
    
    sshColor = SmoothStepHelper.CreateWithDuration(1 - statue.spawnRate);
  }
  
  public virtual void BecomePurple()
  {
    sr.sprite = spriteGreen;
    Color temp = sr.color;
    temp.a = 1;
    sr.color = temp;
    
    sr2.sprite = spritePurple;
    temp = sr2.color;
    temp.a = 0;
    sr2.color = temp;
    
    sshColor = SmoothStepHelper.CreateWithDuration(1 - statue.spawnRate);
  }
  
  public virtual void BecomeGrey()
  {
    sr.sprite = spritePurple;
    Color temp = sr.color;
    temp.a = 1;
    sr.color = temp;
    
    sr2.sprite = spriteGrey;
    temp = sr2.color;
    temp.a = 0;
    sr2.color = temp;
    
    sshColor = SmoothStepHelper.CreateWithDuration(3);
  }
  
  public virtual void  Update(){
    // Both alphas are driven from the same progress value, so sr reaches 0 exactly as sr2 reaches
    // 1.
    float num = Mathf.SmoothStep(1, 0, sshColor.GetPercentage());
    Color temp1 = sr.color;
    temp1.a = num;
    sr.color = temp1;
    float num1 = Mathf.SmoothStep(0, 1, sshColor.GetPercentage());
    Color temp2 = sr2.color;
    temp2.a = num1;
    sr2.color = temp2;
    
    float num2 = Mathf.SmoothStep(0, 1, ssh.GetPercentage());
    
    if(raising)
    {
      transform.parent.localRotation = Quaternion.Lerp(parentQOrig, Quaternion.identity, num2);
      
      float num3 = Mathf.SmoothStep(1, 0, ssh.GetPercentage());
      Color temp3 = sr.color;
      temp3.a = num3;
      sr.color = temp3;
      
      float num4 = Mathf.SmoothStep(0, 1, ssh.GetPercentage());
      Color temp4 = sr2.color;
      temp4.a = num4;
      sr2.color = temp4;
      
      if(ssh.IsDone())
        raising = false;
    }
    else if(quickFlapUp)
    {
      transform.parent.localRotation = Quaternion.Lerp(Quaternion.identity, parentQOrig, num2);
    
      if(ssh.IsDone())
      {
        // The up half has ended, so the timer restarts for the quickFlapDown half with the same
        // duration.
        quickFlapUp = false;
        ssh = SmoothStepHelper.CreateWithDuration(statue.spawnRate * 0.5f);
      }
    }
    else if(quickFlapDown)
    {
      transform.parent.localRotation = Quaternion.Lerp(parentQOrig, Quaternion.identity, num2);
      
      if(ssh.IsDone())
        quickFlapDown = false;
      
    }
    // Or lower them.
    else if(lowering)
    {
      transform.parent.localRotation = Quaternion.Lerp(Quaternion.identity, parentQOrig, num2);
      
      if(ssh.IsDone())
        lowering = false;
    }
  }
}
