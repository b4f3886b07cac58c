/*
 * Fills an attached conversation with lines about whether the running build is current, rebuilding
 * them each time the component is enabled. Awake fetches the level creator before OnEnable runs,
 * and PrepareConversation compares the version checker's latest version with this build's to pick
 * outdated, unknown (-1) or up-to-date lines, each tied to the same talking point.
 */
using UnityEngine;

[System.Serializable]
public class Versionia : MonoBehaviour
{
	[System.NonSerialized]
	public static string fontColor = "#ab5d93";
	public Conversation conversation;
	public TalkingPoint talkingPoint;
	public LevelCreator levelCreator;
	public WWW www;
	
	public Versionia()
	{}
	
	public virtual void  Awake()
	{
		levelCreator = LevelCreator.GetLevelCreator();
	}
	
	public virtual void OnEnable()
	{
		PrepareConversation();
	}

	public virtual void  PrepareConversation()
	{
		// Clearing first stops repeated enables from stacking copies of the lines.
		conversation.sentences.Clear();
		
		if (ClientIsOutdated())
		{
			conversation.sentences.Add(CreateSentence(5, "A new version of Tallowmere is available in another dimension..."));
			conversation.sentences.Add(CreateSentence(5, "But don't tell her that; she'd probably get upset."));
			conversation.sentences.Add(CreateSentence(5, "You're using version " + levelCreator.versionChecker.thisVersion + ".  Version " + levelCreator.versionChecker.latestVersion + " has been released."));
			conversation.sentences.Add(CreateSentence(5, "Anyway, please visit www.dungeon-game.example to download."));
			// Only the outdated case is flagged important before the conversation re-checks its
			// importance.
			conversation.isImportant = true;
		}
		else if (levelCreator.versionChecker.latestVersion == -1)
		{
			conversation.sentences.Add(CreateSentence(5, "I wish this dungeon had Internet access."));
			conversation.isImportant = false;
		}
		else
		{
			conversation.sentences.Add(CreateSentence(5, "Cellular reception isn't great down here, but..."));
			conversation.sentences.Add(CreateSentence(7, "According to my feed, this is the latest version of Tallowmere."));
			conversation.sentences.Add(CreateSentence(6, "I'll let you know when a new build is out."));
			conversation.isImportant = false;
		}
		conversation.CheckForImportance();
	}

	public virtual bool  ClientIsOutdated()
	{
		// Only a strictly greater latest version counts as outdated, so equal versions take the
		// up-to-date branch.
		return levelCreator.versionChecker.latestVersion > levelCreator.versionChecker.thisVersion;
	}

	public virtual ConversationSentence CreateSentence(int vocalPlays, string words)
	{
		ConversationSentence sentence = new ConversationSentence();
		sentence.vocalPlays = vocalPlays;
		sentence.words = words;
		sentence.talkingPoint = talkingPoint;
		return sentence;
	}

}
