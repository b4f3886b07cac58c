using UnityEngine;
using System;

// Reads the news (Tips & Tricks) from the game's server and lists them in the menu's news category.
[Serializable]
public class NewsParser : MonoBehaviour
{
	public string url;			// The server's feed.
	public Hero hero;
	public WWW www;

	public virtual void Init(Hero newHero)
	{
		hero = newHero;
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
			MassiveGui massiveGui = hero.ui.massiveGui;
			foreach (string[] entry in VersionChecker.GetFeedEntries(www.text))
			{
				if (entry.Length == 4 && entry[0] == "news")
				{
					MassiveGuiPanelItem item = massiveGui.leftPanel.CreateItem(entry[2], "#ffffff", entry[3].Replace("\\n", "\n"), null, massiveGui.newsCat, null);
					item.newsUpdateId = entry[1];
				}
			}
			massiveGui.UpdateUnreadNewsCount();
		}
		www = null;
	}
}
