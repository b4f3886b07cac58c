using UnityEngine;
using UnityEngine.SceneManagement;
using UI = UnityEngine.UI;

[System.Serializable]
public class VsyncTerminal : MonoBehaviour {

	/*
 	 * Script for the VSync terminal in the shop.
	 * The player interacts with the terminal to enable / disable VSync.
	 * The terminal's dot changes color when VSync is enabled / disabled.
	 * Changes are saved in PlayerPrefs (cross-game save data).
	*/
	
	
	public SpriteRenderer dot;
	public Color greenColor;
	public Color redColor;
	public AudioSource enableSound;
	public AudioSource disableSound;
	public Hero hero;
	
	void Start () {

		// Either load the existing vsync value
		if(PlayerPrefs.HasKey("EnableVsync")) {

			if(PlayerPrefs.GetInt("EnableVsync") == 1) {

				QualitySettings.vSyncCount = 1;

			} else {

				QualitySettings.vSyncCount = 0;

			}

		// Or default to 1 and save it as the key
		} else {

			QualitySettings.vSyncCount = 1;
			PlayerPrefs.SetInt("EnableVsync", 1);
			PlayerPrefs.Save();

		}

		SetDotColor();
		hero = Hero.GetHero();
	}

	public void ToggleVsync() {

		if(QualitySettings.vSyncCount == 1) {

			QualitySettings.vSyncCount = 0;
			hero.ui.vm.PlaySoundEffect(disableSound);
			FloatingText.CreateFloatingText(transform.position, "VSync disabled!", Color.white, FloatingText.HealthReceivedFontSize, hero);
			hero.ui.combatLog.AddEntryWithTextures("You disabled Vertical Sync.", hero.ui.combatLog.vsyncTerminalTexture, null, null);

		} else {

			QualitySettings.vSyncCount = 1;
			hero.ui.vm.PlaySoundEffect(enableSound);
			FloatingText.CreateFloatingText(transform.position, "VSync enabled!", Color.white, FloatingText.HealthReceivedFontSize, hero);
			hero.ui.combatLog.AddEntryWithTextures("You enabled Vertical Sync.", hero.ui.combatLog.vsyncTerminalTexture, null, null);

		}

		SetDotColor();
		PlayerPrefs.SetInt("EnableVsync", QualitySettings.vSyncCount);
		PlayerPrefs.Save();

	}
	void SetDotColor () {
		if(QualitySettings.vSyncCount == 1) {

			dot.color = greenColor;

		} else {

			dot.color = redColor;

		}
	}
	void Main () {}
}
