/// <summary>
/// Spins the hero once around Z each time this component is enabled. OnEnable starts a timer, and
/// Update turns the hero through a full circle, then resets the rotation and disables itself.
/// </summary>
[System.Serializable]
public class HeroIsSpinning : UnityEngine.MonoBehaviour
{
    public Hero hero;
    public SmoothStepHelper ssh;
    public virtual void OnEnable()
    {
        if(!hero)
        {
            hero = (Hero)GetComponent(typeof(Hero));
        }
        // Gear movement speed shortens the spin; a value of 20 gives 0.3 × 0.8 = 0.24 s.
        float movementBonus1 = (hero.passives.gear_movementSpeed * 1f) / 100f;
        ssh = SmoothStepHelper.CreateWithDuration(0.3f * (1 - movementBonus1));
    }
    
    public virtual void Update()
    {
        // A negative X scale spins toward +360, and any other scale spins toward -360.
        float newRotation = UnityEngine.Mathf.SmoothStep(0, transform.localScale.x < 0 ? 360f : -360f, ssh.GetPercentage());
        UnityEngine.Vector3 euler = transform.localEulerAngles;
        euler.z = newRotation;
        transform.localEulerAngles = euler;
        if(!(UnityEngine.Time.time < ssh.endTime))
        {
            int newRotationZ;
            newRotationZ = 0;
            UnityEngine.Vector3 euler1 = transform.localEulerAngles;
            euler1.z = newRotationZ;
            transform.localEulerAngles = euler1;
            ((HeroIsSpinning)GetComponent(typeof(HeroIsSpinning))).enabled = false;
        }
    }
    
}
