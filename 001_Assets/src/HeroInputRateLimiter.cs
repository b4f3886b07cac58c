/// <summary>
/// Keeps a list of recently added entries and, in each frame, drops every one that is more than 0.1
/// seconds old.
/// </summary>
[System.Serializable]
public class HeroInputRateLimiter : UnityEngine.MonoBehaviour
{
    public System.Collections.Generic.List<HeroInputRateLimiterEntry> entries;
        
    public HeroInputRateLimiter ()
    {
        entries = new System.Collections.Generic.List<HeroInputRateLimiterEntry>();
        
    }
    
    public virtual void Update()
    {
        // Removes one expired entry per scan and then rescans, because changing the list inside
        // the foreach would throw. The loop ends when a full scan finds nothing to remove, and an
        // entry exactly 0.1 s old is kept.
        while(true)
        {
            HeroInputRateLimiterEntry entryToRemove = null;
            foreach(HeroInputRateLimiterEntry entry in entries)
            {
                if(entry.timeAdded + 0.1f < UnityEngine.Time.time) // 0.1s
                {
                    entryToRemove = entry;
                    break;
                }
            }
            if(null != entryToRemove)
            {
                entries.Remove(entryToRemove);
                continue;
            }
                
            break;
        }
    
    }
    
}
