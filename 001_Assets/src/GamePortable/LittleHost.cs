/// <summary>
/// Sends a newly connected player the wall vectors of the hero's latest room, one "x,y" line each,
/// through the CreateRoomLikeHost RPC.
/// </summary>
[System.Serializable()]
public class LittleHost : UnityEngine.MonoBehaviour {
    public Hero hero;
    public virtual void OnPlayerConnected(UnityEngine.NetworkPlayer networkPlayer) {
        // Needs at least one created room; an empty list gives index -1.
        LevelCreatorRoom room = hero.levelCreator.roomsCreated[hero.levelCreator.roomsCreated.Count - 1];
        string levelDefinition = string.Empty;
        foreach (UnityEngine.Vector2 wallVector in room.wallVectors) {
            levelDefinition += wallVector.x + "," + wallVector.y + "\n";
        }
        ((UnityEngine.Component)(this)).networkView.RPC("CreateRoomLikeHost", networkPlayer, new object[] {levelDefinition});
    }
    public virtual void Main() {
    }
}
