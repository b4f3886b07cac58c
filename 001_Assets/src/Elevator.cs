/// <summary>
/// Shared state for one elevator: which end it is at, its two doors, spark effects and sounds, all
/// driven by ElevatorButtonPanel.
/// </summary>
[System.Serializable]
public class Elevator : UnityEngine.MonoBehaviour {
	public ElevatorButtonPanel buttonPanel;
	public bool isUp;
	public UnityEngine.ParticleSystem sparksTop;
	public UnityEngine.ParticleSystem sparksBottom;
	public UnityEngine.AudioSource movingSound;
	public UnityEngine.AudioSource startSound;
	public UnityEngine.AudioSource endSound;
	public ElevatorDoor topDoor;
	public ElevatorDoor bottomDoor;	
}
