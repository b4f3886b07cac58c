/*
 * Splits a number of seconds into whole hours, minutes and seconds by truncating, so 3725.9 gives
 * 1 h, 2 min, 5 s, while time keeps the exact input.
 */
using UnityEngine;

[System.Serializable]
public class HoursMinsSecs	{
	
	public float time;
	public int hours;
	public int mins;
	public int secs;
	
	public static HoursMinsSecs CreateFromFloat(float time)	{
		HoursMinsSecs hms = new HoursMinsSecs();
		
		hms.time = time;
		hms.hours = Mathf.FloorToInt(time * 1f / 3600);
		hms.mins = Mathf.FloorToInt((time - (hms.hours * 3600)) * 1f / 60);
		hms.secs = (int) (time - (hms.hours * 3600) - (hms.mins * 60));
		
		return hms;
	}
}
