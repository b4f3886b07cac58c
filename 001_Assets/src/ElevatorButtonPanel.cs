/// <summary>
/// Moves an elevator between two heights 54 units apart and carries every hero with it. Activate
/// closes the door at the current end, parents the heroes to the elevator and schedules
/// PlayStartMovingSound and StartMoving with Invoke. StartMoving starts a 2.5 second
/// SmoothStepHelper and enables this component. Update then eases the height until the helper is
/// done, releases the heroes, opens the other door and flips elevator.isUp.
/// </summary>
[System.Serializable]
public class ElevatorButtonPanel : UnityEngine.MonoBehaviour {
	public Hero hero;
	public Elevator elevator;
	public SmoothStepHelper ssh;
	public UnityEngine.Vector3 elevatorOrigPosition;
	public UnityEngine.Vector3 elevatorTargetPosition;
	public UnityEngine.SpriteRenderer glow;
	
	public virtual void Awake() {
		hero = Hero.GetHero();
		elevatorOrigPosition = elevator.transform.position;
		// The second height is 54 units below the starting one; Update moves from the start
		// towards it while isUp is true, and back while isUp is false.
		elevatorTargetPosition = elevatorOrigPosition + new UnityEngine.Vector3(0, -54, 0);
	}
	
	public virtual void Activate(Hero newHero) {
		hero = newHero;
		hero.ui.combatLog.AddEntry("<color=#ebebc6>You activated the elevator.</color>");
		
		elevator.topDoor.playSound = true;
		elevator.bottomDoor.playSound = true;
		
		if (elevator.isUp) {
			elevator.topDoor.Close();
		} else {
			elevator.bottomDoor.Close();
		}
		
		hero.transform.parent = elevator.transform;
		// Other heroes are first moved onto the activating hero and then parented, so all of them
		// ride together.
		foreach (Hero heroToMove in hero.ui.gameInfo.heroes) {
			if (heroToMove != hero) {
				heroToMove.transform.position = hero.transform.position;
				heroToMove.transform.parent = elevator.transform;
			}
		}
		
		((UnityEngine.BoxCollider2D)GetComponent(typeof(UnityEngine.BoxCollider2D))).enabled = false;
		hero.ui.vm.PlaySoundEffect(audio);
		
		glow.gameObject.SetActive(true);
		
		Invoke("PlayStartMovingSound", 0.5f);
		Invoke("StartMoving", 1.1f);
	}
	
	public virtual void PlayStartMovingSound() {
		hero.ui.vm.PlaySoundEffect(elevator.startSound);
	}
	
	public virtual void StartMoving() {
		// ssh is assigned before this component is enabled, and Update reads it on every frame.
		ssh = SmoothStepHelper.CreateWithDuration(2.5f);
		elevator.sparksBottom.enableEmission = true;
		elevator.sparksBottom.Play();
		elevator.sparksTop.enableEmission = true;
		elevator.sparksTop.Play();
		hero.ui.vm.PlaySoundEffect(elevator.movingSound);
		((ElevatorButtonPanel)GetComponent(typeof(ElevatorButtonPanel))).enabled = true;
	}
	
	public virtual void Update() {
		if (elevator.isUp) {
			// With a start height of 100 and a target of 46, a percentage of 0.5 gives a
			// SmoothStep result of 73.
			var temp = UnityEngine.Mathf.SmoothStep(elevatorOrigPosition.y, elevatorTargetPosition.y, ssh.GetPercentage());
			var temp2 = elevator.transform.position;
			temp2.y = temp;
			elevator.transform.position = temp2;
		} else {
			var temp = UnityEngine.Mathf.SmoothStep(elevatorTargetPosition.y, elevatorOrigPosition.y, ssh.GetPercentage());
			var temp2 = elevator.transform.position;
			temp2.y = temp;
			elevator.transform.position = temp2;
		}

		// At the end every hero is unparented and shakes the screen, the collider that was off
		// since Activate is turned on again, and this component is disabled so Update stops until
		// the next StartMoving.
		if (ssh.IsDone()) {
			foreach (Hero heroWithinElevator in hero.ui.gameInfo.heroes) {
				heroWithinElevator.transform.parent = null;
				heroWithinElevator.ShakeScreen();
			}
			
			if (elevator.isUp) {
				elevator.bottomDoor.Open();
				elevator.isUp = false;
			} else {
				elevator.topDoor.Open();
				elevator.isUp = true;
			}
			
			elevator.sparksBottom.enableEmission = false;
			elevator.sparksTop.enableEmission = false;
			elevator.sparksBottom.Emit(100);
			elevator.sparksTop.Emit(100);
			elevator.movingSound.Stop();
			hero.ui.vm.PlaySoundEffect(elevator.endSound);
			glow.gameObject.SetActive(false);
			((UnityEngine.BoxCollider2D)GetComponent(typeof(UnityEngine.BoxCollider2D))).enabled = true;
			((ElevatorButtonPanel)GetComponent(typeof(ElevatorButtonPanel))).enabled = false;
		}
	}	
}
