/*
 * Shows a room title with an optional subtitle, fades them in over 1 s, holds them, then fades
 * them out over 1.1 s and deactivates. Show fills in the texts and colour targets, and Update
 * drives each fade from ssh. When the fade-in finishes, Update schedules Hide, whose fade-out ends
 * with the object inactive. The component is disabled after each fade, so Update only runs while a
 * fade is in progress.
 */
using UnityEngine;

public class BigRoomText : MonoBehaviour {
	
	public GUIText roomText;
	public GUIText roomTextShadow;
	public GUITexture roomTextBackground;
	public GUIText subtitle;
	public GUIText subtitleShadow;
	public GUITexture subtitleBackground;
	public bool isShowing;
	public SmoothStepHelperRealTime ssh;
	public Color roomTextColor;
	public Color roomTextShadowColor;
	public Color roomTextBackgroundColor;
	public Color subtitleColor;
	public Color subtitleShadowColor;
	public Color subtitleBackgroundColor;
	public LevelCreator levelCreator;
	
	public void Show () {
		if (!levelCreator) levelCreator = LevelCreator.GetLevelCreator();

		LevelCreatorRoom currentRoom = ((LevelCreatorRoom) levelCreator.currentLevelContainer.GetComponent(typeof(LevelCreatorRoom)));
		int realCurrentRoomNumber = levelCreator.GetCurrentRoomNumber();
		// The Home room shows its name; any other room shows its number, for example "Room 3".
		if (currentRoom.roomName == "Home")
			roomText.text = currentRoom.roomName;
		else
			roomText.text = "Room " + realCurrentRoomNumber;
		roomTextShadow.text = roomText.text;

		// A named room other than Home uses its own name and colours as the subtitle. Failing
		// that, room number 1 gets a fixed welcome line with the title's background colour.
		// Otherwise the subtitle is hidden.
		if (currentRoom.roomName.Length > 0 && currentRoom.roomName != "Home") {
			subtitle.text = currentRoom.roomName;
			subtitleColor = currentRoom.subtitleTextColor;
			subtitleShadow.text = subtitle.text;
			subtitleBackgroundColor = currentRoom.subtitleBackgroundColor;
			subtitle.gameObject.SetActive(true);
		}
		else if (realCurrentRoomNumber == 1) {
			subtitle.text = "Welcome to the Dungeon";
			subtitleColor = Color.white;
			subtitleShadow.text = subtitle.text;
			subtitleBackgroundColor = roomTextBackgroundColor;
			subtitle.gameObject.SetActive(true);
		}
		else subtitle.gameObject.SetActive(false);

		// The stored colours are the fade targets. The visible alpha starts at 0 and Update raises
		// it toward each target's alpha.
		roomText.color = roomTextColor;
		Color tempA = roomText.color;
		tempA.a = 0;
		roomText.color = tempA;

		subtitle.color = subtitleColor;
		Color tempB = subtitle.color;
		tempB.a = 0;
		subtitle.color = tempB;

		subtitleBackground.color = subtitleBackgroundColor;
		Color tempC = subtitleBackground.color;
		tempC.a = 0;
		subtitleBackground.color = tempC;

		isShowing = true;
		ssh = SmoothStepHelperRealTime.CreateWithDuration(1);
		(GetComponent<BigRoomText>() as BigRoomText).enabled = true;

		gameObject.SetActive(true);
	}
	
	public void Hide () {
		isShowing = false;
		ssh = SmoothStepHelperRealTime.CreateWithDuration(1.1f);
		(GetComponent<BigRoomText>() as BigRoomText).enabled = true;
	}
	
	public void Update () {
		float percentage = ssh.GetPercentage();

		if (isShowing) {
			// Fading in.
			float di1 = Mathf.SmoothStep(0, roomTextColor.a, percentage);
			Color tempA = roomText.color;
			tempA.a = di1;
			roomText.color = tempA;

			float di2 = Mathf.SmoothStep(0, roomTextShadowColor.a, percentage);
			Color tempB = roomTextShadow.color;
			tempB.a = di2;
			roomTextShadow.color = tempB;
			
			float di3 = Mathf.SmoothStep(0, roomTextBackgroundColor.a, percentage);
			Color tempC = roomTextBackground.color;
			tempC.a = di3;
			roomTextBackground.color = tempC;
			
			float di4 = Mathf.SmoothStep(0, subtitleColor.a, percentage);
			Color tempD = subtitle.color;
			tempD.a = di4;
			subtitle.color = tempD;
			
			float di5 = Mathf.SmoothStep(0, subtitleShadowColor.a, percentage);
			Color tempE = subtitleShadow.color;
			tempE.a = di5;
			subtitleShadow.color = tempE;
			
			float di6 = Mathf.SmoothStep(0, subtitleBackgroundColor.a, percentage);
			Color tempF = subtitleBackground.color;
			tempF.a = di6;
			subtitleBackground.color = tempF;
		}
		else {
			// Fading out.
			float do1 = Mathf.SmoothStep(roomTextColor.a, 0, percentage);
			Color tempA = roomText.color;
			tempA.a = do1;
			roomText.color = tempA;
			
			float do2 = Mathf.SmoothStep(roomTextShadowColor.a, 0, percentage);
			Color tempB = roomTextShadow.color;
			tempB.a = do2;
			roomTextShadow.color = tempB;
			
			float do3 = Mathf.SmoothStep(roomTextBackgroundColor.a, 0, percentage);
			Color tempC = roomTextBackground.color;
			tempC.a = do3;
			roomTextBackground.color = tempC;
			
			float do4 = Mathf.SmoothStep(subtitleColor.a, 0, percentage);
			Color tempD = subtitle.color;
			tempD.a = do4;
			subtitle.color = tempD;
			
			float do5 = Mathf.SmoothStep(subtitleShadowColor.a, 0, percentage);
			Color tempE = subtitleShadow.color;
			tempE.a = do5;
			subtitleShadow.color = tempE;
			
			float do6 = Mathf.SmoothStep(subtitleBackgroundColor.a, 0, percentage);
			Color tempF = subtitleBackground.color;
			tempF.a = do6;
			subtitleBackground.color = tempF;
		}

		if (ssh.IsDone()) {
			// After the fade-in, the text holds for 1.8 s before Hide starts the fade-out, which
			// re-enables this component. After the fade-out, the object is deactivated.
			if (isShowing) Invoke ("Hide", 1.8f);
			else gameObject.SetActive(false);
			(GetComponent<BigRoomText>() as BigRoomText).enabled = false;
		}
	}
}
