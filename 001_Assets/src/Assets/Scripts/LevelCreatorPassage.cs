using UnityEngine;

[System.Serializable]
public class LevelCreatorPassage : MonoBehaviour
{
	public LevelCreatorPassageSide side; //The side of the level creator map this passage is located on - facilitates room creation
	public LevelCreatorRoom nextRoom; //The rooms that this passage will spawn when a hero enters it
	public LevelCreatorPassage sisterPassage; //This passage's corresponding passage - the one that will be used to set the heroes start position, if switching from another level to this one
	public GameObject nextLevelContainer; //The level this passage will spawn. If this passage does not have a "next level container" it will simply spawn a room
	public bool createSisterPassageFromPreviousRoom; //Should this passage create it's sister passage in the next level?
	public bool startLocked; //Should this passage start locked, or be unlocked upon creation?
	public Vector2 heroSpawnVector; //Where the hero will spawn in the level when they enter this passage
	public PassageFadeToBlack fadeToBlack; //The PassageFadeToBlack object which will be created a little before a level is loaded when this passage is entered
	public bool createElevator; //Should an elevator be created in this passage's room
}
