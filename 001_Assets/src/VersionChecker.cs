using UnityEngine;
using System;
using System.Collections.Generic;

// Knows this build's version and asks the game's server for the latest one (latestVersion stays -1 when it cannot be read: offline).
[Serializable]
public class VersionChecker : MonoBehaviour
{
	public int thisVersion = 303;
	public string dateText;			// When this build was made, for the About item.
	public int latestVersion = -1;
	public string url;			// The server's feed.
	public WWW www;

	// The feed's entries: one a line, fields separated by tabs, lines starting with # skipped.
	public static List<string[]> GetFeedEntries(string feedText)
	{
		List<string[]> entries = new List<string[]>();
		foreach (string line in feedText.Split('\n'))
		{
			string entry = line.TrimEnd('\r');
			if (entry.Length > 0 && !entry.StartsWith("#"))
			{
				entries.Add(entry.Split('\t'));
			}
		}
		return entries;
	}

	public virtual void Start()
	{
		www = new WWW(url);
	}

	public virtual void Update()
	{
		if (www == null || !www.isDone)
		{
			return;
		}
		if (string.IsNullOrEmpty(www.error))
		{
			foreach (string[] entry in GetFeedEntries(www.text))
			{
				int version;
				if (entry.Length == 2 && entry[0] == "version" && int.TryParse(entry[1], out version))
				{
					latestVersion = version;
				}
			}
		}
		www = null;
	}
}
