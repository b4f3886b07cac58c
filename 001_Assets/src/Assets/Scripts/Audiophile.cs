/*
 * Drives a character who reacts to the game's audio settings: each talk after her greeting moves
 * the enableMusic and enableSoundEffects PlayerPrefs one step around a cycle (both on, music off,
 * both off, then both on again). PrepareConversation rewrites the shared Conversation's sentences
 * and calls SetMood. SetMood applies the listener volume, note particles, facing and a pair of
 * neck rotations. Update then swings the neck between those two rotations, timed by the ssh that
 * SetMood created.
 */
using UnityEngine;

public class Audiophile : MonoBehaviour {

	public Conversation conversation;
	public bool hasIntroducedHerself;
	public TalkingPoint talkingPoint;
	public GameObject neck;
	public AudiophileMood mood;
	public SmoothStepHelper ssh;
	public Quaternion neckQA;
	public Quaternion neckQB;
	public ParticleSystem musicNotes;
	public ParticleSystem soundEffectNotes;
	public Hero hero;

	// Use this for initialization
	public void Start () {
		hero = Hero.GetHero();

		// The mood is restored from the saved settings, where 1 means on and -1 off. Music on with
		// sound effects off matches no branch, so the mood keeps whatever value it already had.
		if (PlayerPrefs.GetInt("enableMusic") == 1 && PlayerPrefs.GetInt("enableSoundEffects") == 1) SetMood(AudiophileMood.Happy);
		else if (PlayerPrefs.GetInt("enableMusic") == -1 && PlayerPrefs.GetInt("enableSoundEffects") == 1) SetMood(AudiophileMood.Sad);
		else if (PlayerPrefs.GetInt("enableMusic") == -1 && PlayerPrefs.GetInt("enableSoundEffects") == -1) SetMood(AudiophileMood.Depressed);
	}

	public void PrepareConversation () {
		// Once she has introduced herself, each talk advances the cycle. Both on turns music off
		// (Sad), music off also turns sound effects off (Depressed), and both off turns both back
		// on (Happy).
		if (hasIntroducedHerself) {
			if (PlayerPrefs.GetInt("enableMusic") == 1 && PlayerPrefs.GetInt("enableSoundEffects") == 1) {
				PlayerPrefs.SetInt("enableMusic", -1);
				conversation.sentences.Clear();
				conversation.sentences.Add(CreateSentence (5, "I've turned the music off for you."));
				conversation.sentences.Add(CreateSentence (5, "This makes me a little sad, but it's cool."));
				SetMood(AudiophileMood.Sad);
			}
			else if (PlayerPrefs.GetInt("enableMusic") == -1 && PlayerPrefs.GetInt("enableSoundEffects") == 1) {
				PlayerPrefs.SetInt("enableSoundEffects", -1);
				conversation.sentences.Clear();
				conversation.sentences.Add(CreateSentence (5, "Both the music and sound effects are turned off now."));
				conversation.sentences.Add(CreateSentence (4, "This makes me REALLY sad."));
				conversation.sentences.Add(CreateSentence (4, "It's like I've gone deaf."));
				conversation.sentences.Add(CreateSentence (3, "I hope you're happy."));
				SetMood(AudiophileMood.Depressed);
			}
			else if (PlayerPrefs.GetInt("enableMusic") == -1 && PlayerPrefs.GetInt("enableSoundEffects") == -1) {
				PlayerPrefs.SetInt("enableMusic", 1);
				PlayerPrefs.SetInt("enableSoundEffects", 1);
				conversation.sentences.Clear();
				conversation.sentences.Add(CreateSentence (5, "You're letting me turn the music and sound effects back on?!"));
				conversation.sentences.Add(CreateSentence (2, "Happy days!"));
				SetMood(AudiophileMood.Happy);
			}
		}
		else {
			// First talk: the greeting depends on the current mood. Happy keeps the sentences
			// already in the conversation and only turns her toward the hero.
			switch (mood) {
				case AudiophileMood.Happy:
					GetComponent<ObjectAlwaysFacesHero>().FaceHero();
					break;
				case AudiophileMood.Sad:
					conversation.sentences.Clear();
					conversation.sentences.Add(CreateSentence (1, "Hey."));
					conversation.sentences.Add(CreateSentence (5, "Life is dull with only sound effects, but I'll survive."));
					break;
				case AudiophileMood.Depressed:
					conversation.sentences.Clear();
					conversation.sentences.Add(CreateSentence (2, "Oh, it's you."));
					conversation.sentences.Add(CreateSentence (2, "Hello, I guess."));
					conversation.sentences.Add(CreateSentence (3, "I miss my tunes..."));
					break;
			}
			
			// Set after the greeting, so the next talk enters the settings cycle above.
			hasIntroducedHerself = true;
		}
	}

	/// <summary>
	/// Builds one line of dialogue spoken at this character's talkingPoint, with vocalPlays stored
	/// unchanged beside the words.
	/// </summary>
	public ConversationSentence CreateSentence (int vocalPlays, string words) {
		ConversationSentence sentence = new ConversationSentence();
		sentence.vocalPlays = vocalPlays;
		sentence.words = words;
		sentence.talkingPoint = talkingPoint;
		return sentence;
	}

	/// <summary>
	/// Each pose is made by writing the neck's local z angle and reading back localRotation. The
	/// neck is therefore left at the second pose when this returns.
	/// </summary>
	public void SetMood (AudiophileMood newMood) {
		mood = newMood;
		switch (mood) {
			case AudiophileMood.Happy:
				AudioListener.volume = 1;
				musicNotes.enableEmission = true;
				soundEffectNotes.enableEmission = false;
				
				float bobA = 4;
				Vector3 vqbA = neck.transform.localEulerAngles;
				vqbA.z = bobA;
				neck.transform.localEulerAngles = vqbA;
				neckQA = neck.transform.localRotation;
				
				float bobB = -1.53f;
				Vector3 vqbB = neck.transform.localEulerAngles;
				vqbB.z = bobB;
				neck.transform.localEulerAngles = vqbB;
				neckQB = neck.transform.localRotation;
				
				// Happy swings between z 4 and -1.53 degrees, 0.6 s per half swing, the quickest
				// of the three moods.
				ssh = SmoothStepHelper.CreateWithDuration(0.6f);

				GetComponent<ObjectAlwaysFacesHero>().FaceHero();

				// The hop and the restart of the level music happen only once she has introduced
				// herself, so a mood restored before any talk triggers neither.
				if (hasIntroducedHerself) {
					rigidbody2D.AddForce (new Vector2 (0, Random.Range (125f, 135f)));
					LevelCreator.GetLevelCreator().currentLevelContainer.audio.Play();
				}
				break;
			case AudiophileMood.Sad:
				musicNotes.enableEmission = false;
				soundEffectNotes.enableEmission = true;
				
				// Sad swings from the neutral rotation to z -2.83 over 1.2 s. It leaves
				// AudioListener.volume as it is and only stops the level music.
				neckQA = Quaternion.identity;
				float bobC = -2.83f;
				Vector3 vqbC = neck.transform.localEulerAngles;
				vqbC.z = bobC;
				neck.transform.localEulerAngles = vqbC;
				neckQB = neck.transform.localRotation;
				
				ssh = SmoothStepHelper.CreateWithDuration(1.2f);
				
				(GetComponent<ObjectAlwaysFacesHero>() as ObjectAlwaysFacesHero).enabled = true;

				if (hasIntroducedHerself) LevelCreator.GetLevelCreator().currentLevelContainer.audio.Stop();
				break;
			case AudiophileMood.Depressed:
				// Depressed mutes everything through the listener volume and disables the
				// hero-facing script so she stays turned away.
				AudioListener.volume = 0;
				(GetComponent<ObjectAlwaysFacesHero>() as ObjectAlwaysFacesHero).enabled = false;
				GetComponent<ObjectAlwaysFacesHero>().FaceAwayFromHero();
				musicNotes.enableEmission = false;
				soundEffectNotes.enableEmission = false;
				
				float bobD = -5.86f;
				Vector3 vqbD = neck.transform.localEulerAngles;
				vqbD.z = bobD;
				neck.transform.localEulerAngles = vqbD;
				neckQA = neck.transform.localRotation;
				
				float bobE = -9.23f;
				Vector3 vqbE = neck.transform.localEulerAngles;
				vqbE.z = bobE;
				neck.transform.localEulerAngles = vqbE;
				neckQB = neck.transform.localRotation;
				
				// Depressed has the slowest swing, between z -5.86 and -9.23 over 1.8 s.
				ssh = SmoothStepHelper.CreateWithDuration(1.8f);
				break;
		}
	}
	
	public void Update () {
		// SmoothStep eases the 0..1 progress so the neck slows at both ends of each swing.
		neck.transform.localRotation = Quaternion.Lerp (neckQA, neckQB, Mathf.SmoothStep(0, 1, ssh.GetPercentage()));
		
		// When a half swing ends, the endpoints swap and timing restarts with the same duration.
		// For example, Happy goes 4 → -1.53 in 0.6 s, then -1.53 → 4.
		if (Time.time >= ssh.endTime) {
			Quaternion tempQ = neckQB;
			Quaternion tempQB = neckQA;
			neckQA = tempQ;
			neckQB = tempQB;
			ssh = SmoothStepHelper.CreateWithDuration(ssh.duration);
		}
	}
}
