using UnityEngine;
using System;

// The developer console: the DevConsole action (`) opens and closes it. This build holds no console commands.
[Serializable]
public class DevConsole : MonoBehaviour
{
	public GameObject console;		// What is shown while the console is open.
	public GUIText cheatLines;		// Shown once a cheat has been used; achievements and save files check it.
	public int monstersToSpawn = 0;	// Monsters a room spawns when a cheat sets it; 0 leaves rooms as they are.
	public DevConsoleState state = DevConsoleState.Hidden;
	public MyUI ui;

	public virtual void Awake()
	{
		cheatLines.gameObject.SetActive(false);
		console.SetActive(false);
	}

	public virtual void Start()
	{
		ui = MyUI.GetUI();
	}

	public virtual bool IsOpen()
	{
		return state != DevConsoleState.Hidden;
	}

	public virtual void Update()
	{
		if (HeroInput.GetActionDown(MimAction.DevConsole, ui.hero))
		{
			state = IsOpen() ? DevConsoleState.Hidden : DevConsoleState.Showing;
			console.SetActive(IsOpen());
		}
	}
}
