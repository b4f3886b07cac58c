/// <summary>
/// Plays a short head flinch. Flinch tilts the neck to 16.4 degrees and turns this component off so
/// the tilt holds. A timed StopFlinching, after a stun-reduced 0.3 s, turns the component back on.
/// LateUpdate then eases the neck to 0 over 0.3 s and switches the component off again.
/// </summary>
[System.Serializable]
public class HeroIsFlinching : UnityEngine.MonoBehaviour
{
    public Hero hero;
    public UnityEngine.GameObject neck;
    public bool isFlinching;
    public float healthyStartTime;
    public float healthyEndTime;
    
    public virtual void Flinch()
    {
        hero.isFlinching = true;
        ((HeroIsFlinching)GetComponent(typeof(HeroIsFlinching))).enabled = false;
        float newRotation = 16.4f;
        UnityEngine.Vector3 euler = neck.transform.localEulerAngles;
        euler.z = newRotation;
        neck.transform.localEulerAngles = euler;
        // Cancels a pending StopFlinching, so a repeated flinch restarts the timer instead of
        // ending early.
        CancelInvoke();
        Invoke("StopFlinching", hero.passives.GetReducedStunDuration(0.3f));
        hero.interactionText.gameObject.SetActive(false);
    }
    
    public virtual void StopFlinching()
    {
        hero.isFlinching = false;
        healthyStartTime = UnityEngine.Time.time;
        healthyEndTime = healthyStartTime + 0.3f;
        ((HeroIsFlinching)GetComponent(typeof(HeroIsFlinching))).enabled = true;
    }
    
    public virtual void LateUpdate()
    {
        // For example, 0.15 s into recovery the percentage is 0.5 and the neck sits at 8.2
        // degrees.
        float percentage = (UnityEngine.Time.time - healthyStartTime) / 0.3f;
        float newRotation = UnityEngine.Mathf.SmoothStep(16.4f, 0, percentage);
        UnityEngine.Vector3 euler = neck.transform.localEulerAngles;
        euler.z = newRotation;
        neck.transform.localEulerAngles = euler;
        // At or after the end time the neck snaps to exactly 0, and updates stop until the next
        // StopFlinching.
        if(!(UnityEngine.Time.time < healthyEndTime))
        {
            int newHeadRotationZ;
            newHeadRotationZ = 0;
            UnityEngine.Vector3 euler1 = neck.transform.localEulerAngles;
            euler1.z = newHeadRotationZ;
            neck.transform.localEulerAngles = euler1;
            ((HeroIsFlinching)GetComponent(typeof(HeroIsFlinching))).enabled = false;
        }
    }
    
}
