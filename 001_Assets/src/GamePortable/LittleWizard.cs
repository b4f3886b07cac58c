/// <summary>
/// Fills a shared Conversation with scripted sentences: either a short gamepad small talk or a full
/// controller-setup walkthrough. Both prep methods set the ending hooks, then call
/// ResetConversation to empty the sentences, destroy any exclamation mark and mark the conversation
/// unplayed. They then append sentences built by CreateSentence, which stamps each with this
/// object's talkingPoint. Each finishes by clearing isImportant and calling CheckForImportance on
/// the conversation.
/// </summary>
[System.Serializable()]
public class IxreNex : UnityEngine.MonoBehaviour {
    public Conversation conversation;
    public Hero hero;
    public TalkingPoint talkingPoint;
    public virtual void PrepForSmallTalk() {
        conversation.controllerSetup = null;
        conversation.ending = null;
        this.ResetConversation();
        conversation.sentences.Add(this.CreateSentence(4, "Do you have a gamepad?"));
        conversation.sentences.Add(this.CreateSentence(5, "If so, I can help you set it up."));
        conversation.sentences.Add(this.CreateSentence(7, "Choose a gamepad type and let\'s get started!"));
        conversation.isImportant = false;
        conversation.CheckForImportance();
    }
    public virtual void PrepForControllerSetup(ControllerSetup controllerSetup) {
        conversation.controllerSetup = null;
        // The setup's SaveControllerButtons component becomes the conversation ending; if that
        // component is missing, GetComponent yields null and the ending stays empty.
        conversation.ending = ((SaveControllerButtons)(((UnityEngine.Component)(controllerSetup)).GetComponent(typeof(SaveControllerButtons))));
        this.ResetConversation();
        conversation.sentences.Add(this.CreateSentence(4, "Let\'s set up your gamepad!"));
        conversation.sentences.Add(this.CreateSentence(6, "I\'ll prompt you to press each button in a moment."));
        conversation.sentences.Add(this.CreateSentence(5, "If you ever want to exit, press Escape."));
        conversation.sentences.Add(this.CreateSentence(6, "Or if a button isn\'t responding, press Spacebar to skip."));
        conversation.sentences.Add(this.CreateSentence(7, "Oh, and if your thumbstick, triggers, or D-Pad aren\'t working..."));
        conversation.sentences.Add(this.CreateSentence(7, "...you\'ll need to set them up on the pre-game launcher\'s Input tab."));
        conversation.sentences.Add(this.CreateSentence(3, "Anyway.  Ready?  Let\'s begin..."));
        // One prompt is added per button, in the order of controllerSetup.buttons, so the spoken
        // prompts follow that order.
        foreach (ControllerSetupButton idx in controllerSetup.buttons) {
            string displayName = idx.displayName;
            string temp = displayName.ToUpper();
            if ((((temp == "UP") || (temp == "DOWN")) || (temp == "LEFT")) || (temp == "RIGHT")) {
                displayName = Boo.Lang.Runtime.RuntimeServices.op_Addition("D-PAD ", displayName);
            }
            conversation.sentences.Add(this.CreateSentence(3, Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Please press ", displayName.ToUpper()), ".")));
        }
        conversation.sentences.Add(this.CreateSentence(5, "...  Okay, my work here is done."));
        conversation.sentences.Add(this.CreateSentence(6, "If you need further assistance, visit www.gamepad-help.example/gamepad for help."));
        conversation.sentences.Add(this.CreateSentence(3, "Good luck out there!"));
        conversation.isImportant = false;
        conversation.CheckForImportance();
    }
    /// <summary>
    /// vocalPlays is stored as given, and every sentence shares the same talkingPoint reference
    /// held by this component.
    /// </summary>
    public virtual ConversationSentence CreateSentence(int vocalPlays, string words) {
        ConversationSentence sentence = new ConversationSentence();
        sentence.vocalPlays = vocalPlays;
        sentence.words = words;
        sentence.talkingPoint = talkingPoint;
        return sentence;
    }
    public virtual void ResetConversation() {
        conversation.sentences.Clear();
        // Unity's object truth test skips Destroy when the exclamation mark is unassigned or
        // already destroyed.
        if (conversation.exclamationMark) {
            UnityEngine.Object.Destroy(((UnityEngine.Component)(conversation.exclamationMark)).gameObject);
        }
        // Clearing hasBeenPlayed lets the rebuilt conversation play again.
        conversation.hasBeenPlayed = false;
    }
    public virtual void Main() {
    }
}
