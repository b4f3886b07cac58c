/*
 * CatLady is a talking character whose conversation PrepConvo rebuilds from the home town state
 * and the kitten basket. ResetConversation runs first, so lines from an earlier build don't pile
 * up and the conversation can be played again. Awake mirrors the sprite horizontally.
 */
#pragma warning disable 168
#pragma warning disable 219
[System.Serializable]
public class CatLady : UnityEngine.MonoBehaviour
{
	public Conversation conversation;
	public Hero hero;
	public TalkingPoint talkingPoint;
	public PixelKittenBasket basket;
	public CatLady()
	{
		return;
	}

	public virtual void Awake()
	{
		// Negating the x scale flips the character to face the other way; running this a second
		// time would flip it back.
		var scaleX = transform.localScale.x * - 1;
		var scale = transform.localScale;
		scale.x = scaleX;
		transform.localScale = scale;
		return;
	}

	/// <summary>
	/// Every sentence is bound to this character's talkingPoint, and vocalPlays is passed through
	/// with the words.
	/// </summary>
	public virtual ConversationSentence CreateSentence( int vocalPlays, string words )
	{
		ConversationSentence sentence = new ConversationSentence();
		sentence.vocalPlays = vocalPlays;
		sentence.words = words;
		sentence.talkingPoint = talkingPoint;
		return sentence;
	}

	public virtual void ResetConversation()
	{
		conversation.sentences.Clear();
		if ( conversation.exclamationMark )
		{
			// An existing exclamation mark is destroyed so the rebuilt conversation starts without
			// one.
			UnityEngine.Object.Destroy(conversation.exclamationMark.gameObject);
		}
		conversation.hasBeenPlayed = false;
		return;
	}

	public virtual void PrepConvo()
	{
		ResetConversation();
		HomeTownManager h = hero.ui.homeTownManager;
		// First branch: ladyTIsCaged, or she has escaped but not yet returned home; the follow-up
		// line depends on whether any bottom-row kittens remain.
		if ( h.ladyTIsCaged || (h.ladyTHasEscapedFromCage && ! h.ladyTHasReturnedHomeFromCage) )
		{
			conversation.sentences.Add(CreateSentence(8, "Aww, is Lady Tallowmere not here to heal you?"));
			if ( basket.bottomRowKittens.Count > 0 )
			{
				conversation.sentences.Add(CreateSentence(6, "You could always sacrifice a kitten instead..."));
			}
			else
			{
				conversation.sentences.Add(CreateSentence(6, "And there\'s no more kittens to sacrifice."));
				conversation.sentences.Add(CreateSentence(3, "Such a pity."));
			}
		}
		else if ( basket.topRowKittens.Count == 4 )
		{
			conversation.sentences.Add(CreateSentence(3, "Life getting you down?"));
			conversation.sentences.Add(CreateSentence(3, "Dying too often?"));
			conversation.sentences.Add(CreateSentence(5, "...  Sacrifice a kitten for +10 Max Health!"));
			conversation.sentences.Add(CreateSentence(6, "The more you kill, the easier the dungeon gets."));
			conversation.sentences.Add(CreateSentence(6, "No one will judge you up here, don\'t worry."));
			conversation.sentences.Add(CreateSentence(6, "However, each sacrifice will damn you to a different score board."));
			conversation.sentences.Add(CreateSentence(7, "Keep this in mind when contemplating their rejuvenating tastiness!"));
			conversation.sentences.Add(CreateSentence(6, "For the greatest reward, though, heed your morals..."));
		}
		else
		{
			conversation.sentences.Add(CreateSentence(4, "That feels better, doesn\'t it?"));
			conversation.sentences.Add(CreateSentence(4, "Your secret\'s safe with me."));
			conversation.sentences.Add(CreateSentence(5, "I\'ll clean the mess up later..."));
			conversation.sentences.Add(CreateSentence(6, "Kittens usually go quite well with garlic, by the way."));
		}
		return;
	}

	public virtual void Main()
	{
		return;
	}

}
