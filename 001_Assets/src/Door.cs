/// <summary>
/// InteractiveObject holding references to a paired Door and a LevelCreatorRoom.
/// </summary>
[System.Serializable]
public class Door : InteractiveObject {
	public Door sisterDoor;
	public LevelCreatorRoom roomToCreate;
}
