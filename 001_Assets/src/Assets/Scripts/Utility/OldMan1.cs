/*
 * Drives an old-man character who talks to the hero through a Conversation component and tracks
 * the level-up vials spawned for him. Init assigns the hero and activates the object, which runs
 * OnEnable. OnEnable rebuilds the dialogue, swaps each live spawned vial for a fresh prefab copy,
 * and returns a moving door to its start. PrepareConversation chooses the dialogue from the
 * sayWellDone flag and the home-town laxative quest state; the Tell methods replace it with a
 * single line and play it at once. OnDisable clears the flag and closes any open bubble.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class OldMan1 : MonoBehaviour
{
	public Conversation conversation;
	public Hero hero;
	public TalkingPoint talkingPoint;
	public int soulsRequiredToOpenDoor;
	public bool hasIntroducedHimself;
	public GameObject stickTip;
	public LockedBlockTrigger door;
	public GameObject keyholeSoul;
	public GameObject soulDoorExplosionPrefab;
	public int vialsHeroHasConsumed;
	public List<LevelUpVial> vialsSpawned = new List<LevelUpVial>();
	public AudioSource maxSoulsIncreasedSound;
	public GameObject laxativeSpawnPoint;
	public bool sayWellDone;
	
	public virtual void Init( Hero newHero  )
	{
		hero = newHero;
		// Copied from a static on Hero when Init runs; nothing in this class changes it
		// afterwards.
		soulsRequiredToOpenDoor = Hero.maxSoulsIncrement;
		// hero is assigned before activation so that OnEnable uses it rather than looking one up.
		this.gameObject.SetActive(true);
	}
	
	
	public virtual void OnEnable()
	{
		if( !hero ){
			hero = Hero.GetHero();
		}
		
		PrepareConversation( false );
		
		List<LevelUpVial> toBeRemoved = new List<LevelUpVial>();
		List<LevelUpVial> newVials = new List<LevelUpVial>();
		LevelUpVial newVial;
		// Each vial still alive gets a new copy from the prefab, with the same position, parent
		// and vial type, linked back to this old man. Destroyed entries test false and are dropped
		// when the list is cleared below.
		foreach( LevelUpVial existingVial in vialsSpawned ){
		    if( existingVial ){
		
		        newVial = (LevelUpVial)((GameObject)Instantiate( hero.ui.prefabMaster.levelUpVial, existingVial.transform.position, Quaternion.identity )).GetComponent(typeof(LevelUpVial));
		        newVial.transform.parent = existingVial.transform.parent;
		        newVial.SetVialType( existingVial.vialType );
		        newVial.oldMan = ((OldMan1)(GetComponent(typeof(OldMan1))));
		        
		        newVials.Add( newVial );
		        toBeRemoved.Add( existingVial );
		    }
		}
		LevelUpVial v;
		// Old vials are removed from both lists before Destroy, which Unity carries out at the end
		// of the frame.
		while( toBeRemoved.Count > 0 ){
			v = toBeRemoved[0];
			vialsSpawned.Remove( v );
			toBeRemoved.Remove( v );
			Destroy( v.gameObject );
		}
		vialsSpawned.Clear();
		
		foreach( LevelUpVial vial in newVials ){
		    vialsSpawned.Add( vial );
		}
		newVials.Clear();
		
		
		// Puts a door left mid-move back to its starting state: the keyhole soul is shown again
		// and its parent moves back to origPosition.
		if( door && door.phase != 0 ){
			door.phase = 0; // make it stop moving
			keyholeSoul.SetActive( true );
			door.transform.parent.position = door.origPosition;
		}
	}
	
	/// <summary>
	/// Replaces any queued dialogue with one non-important line and starts it at once; the next
	/// OnEnable or PrepareConversation call restores the normal dialogue.
	/// </summary>
	public virtual void TellHeroAboutMysteryUpgrade( string message )
	{
		conversation.sentences.Clear();
		conversation.isImportant = false;
		conversation.sentences.Add( CreateSentence( 6, message ) );
		hero.currentConversation = conversation;
		conversation.enabled = true;
		conversation.Advance();
	}
	
	public virtual void TellHeroAboutIncreasedAttackPower( int previousAmount, int newAmount  )
	{
		conversation.sentences.Clear();
		conversation.isImportant = false;
		
		int increaseAmount = newAmount - previousAmount;
		// Wording is plural unless the increase is exactly 1: going from 10 to 13 reads "increased
		// by 3 points".
		conversation.sentences.Add( CreateSentence( 5, "Your attack power increased by "+increaseAmount+" "+(increaseAmount != 1 ? "points" : "point")+"!" ) );
		hero.currentConversation = conversation;
		conversation.enabled = true;
		conversation.Advance();
	}
	
	public virtual void TellHeroAboutIncreasedHealth( int previousAmount, int newAmount  )
	{
		conversation.sentences.Clear();
		conversation.isImportant = false;
		
		int increaseAmount = newAmount - previousAmount;
		conversation.sentences.Add( CreateSentence( 5, "Your maximum health increased by "+increaseAmount+" "+(increaseAmount != 1 ? "points" : "point")+"!" ) );
		hero.currentConversation = conversation;
		conversation.enabled = true;
		conversation.Advance();
	}
	
	public virtual void Jump()
	{
		// Upward push using Unity's default ForceMode2D.Force.
		GetComponent<Rigidbody2D>().AddForce( new Vector2( 0f, 200f ) );
	}
	
	/// <summary>
	/// Disables the conversation's circle collider, then rebuilds the dialogue; with the flag set,
	/// PrepareConversation plays the well-done line immediately. OnDisable turns the collider back
	/// on only while a speech bubble is open.
	/// </summary>
	public virtual void SayWellDone()
	{
		sayWellDone = true;
		((CircleCollider2D)conversation.GetComponent(typeof(CircleCollider2D))).enabled = false;
		
		PrepareConversation( false );
	}
	
	/// <summary>
	/// Branch order matters: sayWellDone takes precedence over the laxative quest, which takes
	/// precedence over the default lore lines. heroIsTalkingToOldMan only decides whether the
	/// collectables instruction text fades out.
	/// </summary>
	public virtual void PrepareConversation( bool heroIsTalkingToOldMan  )
	{
		conversation.sentences.Clear();
		
		if (sayWellDone) {
		    conversation.sentences.Add(CreateSentence(7, "Well done, hero!  Drink up, drink up!"));
		    conversation.isImportant = false;
		}
		else if(hero.ui.homeTownManager.biggunsNeedsLaxative) {
		    if (hero.ui.homeTownManager.heroHasLaxativeForBigguns) {
		        conversation.isImportant = false;
		        conversation.sentences.Add(CreateSentence(6, "Have you given my elixir to Mr Bigguns yet?"));
		        conversation.sentences.Add(CreateSentence(4, "Nobody likes a constipated kitty."));
		        
		    }
		    else {
		        conversation.isImportant = true; // this is important!
		        if(heroIsTalkingToOldMan){
		            if(hero.ui.heroCollectablesInstructions.gameObject.activeSelf){
		                FadeOutTextAndBackground.ApplyToGameObject(hero.ui.collectablesText.instructionsText.gameObject, this.gameObject);
		            }
		        }
		        conversation.sentences.Add(CreateSentence(3, "...  Mr Bigguns needs a laxative?"));
		        conversation.sentences.Add(CreateSentence(1, "Again?"));
		        conversation.sentences.Add(CreateSentence(4, "What's he eaten this time?"));
		        conversation.sentences.Add(CreateSentence(3, "...  Oh bother, nevermind."));
		        conversation.sentences.Add(CreateSentence(6, "Give this elixir to him; usually does the trick."));
		        // Index 4 is the elixir line, so the GiveLaxativeToHero event fires on that
		        // sentence; adding or removing lines above it would attach the event to a
		        // different sentence.
		        conversation.sentences[4].@event = ((GiveLaxativeToHero)(conversation.GetComponent(typeof(GiveLaxativeToHero))));
		    }
		}
		else {
		    conversation.sentences.Add(CreateSentence(9, "Legend says these solidified demons still thirst for blue souls."));
		    conversation.sentences.Add(CreateSentence(7, "If a cluster of souls starts following you..."));
		    conversation.sentences.Add(CreateSentence(7, "...try touching a demon and see what happens."));
		    conversation.isImportant = false;
		}
		
		// Runs after the branch above has set isImportant, so it sees the final value.
		conversation.CheckForImportance();
		if (sayWellDone) {
		    conversation.Advance();
		}
	}
	
	/// <summary>
	/// Every sentence this creates shares this old man's talking point.
	/// </summary>
	public virtual ConversationSentence CreateSentence( int vocalPlays, string words  )
	{
		ConversationSentence sentence = new ConversationSentence();
		sentence.vocalPlays = vocalPlays;
		sentence.words = words;
		sentence.talkingPoint = talkingPoint;
		return sentence;
	}
	
	
	public virtual void OnDisable()
	{
		// Cleared first so the next enable falls back to the quest or lore dialogue.
		sayWellDone = false;
		
		if( conversation.currentSpeechBubble ){
			conversation.EndImmediately();
			conversation.sentences.Clear();
			((CircleCollider2D)conversation.GetComponent(typeof(CircleCollider2D))).enabled = true;
		}
		
		
		// Runs while the laxative quest is open, the hero has no elixir and no instruction is
		// showing; it points the hero back to the old man.
		if(hero.ui.homeTownManager.biggunsNeedsLaxative && !hero.ui.homeTownManager.heroHasLaxativeForBigguns && !hero.ui.collectablesText.instructionsText.gameObject.activeSelf){
		    hero.ui.collectablesText.SetInstructionText("Return home and talk to Old Man Mazaar.");
		    hero.ui.heroCollectablesInstructions.ChangeBackgroundFromBlueToBlack();
		}
	}
}
