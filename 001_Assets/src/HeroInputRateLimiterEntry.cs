/// <summary>
/// Records an action with the game time it was created; CreateEntry returns a new, time-stamped
/// entry and leaves the instance it is called on unchanged.
/// </summary>
[System.Serializable]
public class HeroInputRateLimiterEntry
{
    public float timeAdded;
    public MimAction mimAction;
    
    public virtual HeroInputRateLimiterEntry CreateEntry(MimAction newMimAction)
    {
        HeroInputRateLimiterEntry entry = new HeroInputRateLimiterEntry();
        entry.timeAdded = UnityEngine.Time.time;
        entry.mimAction = newMimAction;
        return entry;
        
    }
    
}
