/*
 * Fills the conversation's first sentence with a greeting chosen by the local hour. When a best
 * room number is stored in PlayerPrefs, it also fills the next two sentences.
 */
using UnityEngine;

[System.Serializable]
public class Scorekeeper : MonoBehaviour
{

  public Conversation conversation;

  public virtual void PrepareConversation()
  {
    //set the greeting text in the first sentence based on time of day.
    System.DateTime currentTime = System.DateTime.Now;
    string timeOfDay = null;
    // Hours 6–11 give morning, 12–17 give afternoon, and any other hour gives evening, so 2 a.m.
    // reads "Good evening".
    if (currentTime.Hour >= 6 && currentTime.Hour < 12)
    {
      timeOfDay = "morning";
    }
    else if (currentTime.Hour >= 12 && currentTime.Hour < 18)
    {
      timeOfDay = "afternoon";
    }
    else
    {
      timeOfDay = "evening";
    }
    conversation.sentences[0].words = "Good "+timeOfDay+", sir.";

    //set the Room # stuff:
    int roomNumber = PlayerPrefs.GetInt("highScoreRoomNumber");
    // GetInt returns 0 when the key is missing, so sentences 1 and 2 keep their existing text.
    if (roomNumber != 0)
    {
      conversation.sentences[1].words = "On your best run, you reached Room "+roomNumber+".";
      conversation.sentences[2].words = "I bet you can go even farther.  Keep trying!";
    }
  }
}
