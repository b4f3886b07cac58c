/*
 * Each frame, the script hides itself once the death screen is active. Otherwise it rebuilds the
 * warning text from every fallen or low-health hero, copies it to the shadow, and shows the glow
 * only while there is text. It then sizes the glow to the number of heroes counted.
 */
using UnityEngine;

[System.Serializable]
public class WarningMessage : MonoBehaviour {

	public MyUI ui;
	public GUIText text;
	public GUIText shadow;
	public GUITexture glow;
	
	void LateUpdate () {

		if(ui.youHaveDied.gameObject.activeSelf) {

			gameObject.SetActive(false); 
		
		} else {

			text.text = string.Empty;
			int lowHealthDudeCount = 0;

			foreach(Hero h in ui.gameInfo.heroes) {

				if(!h.isAlive) {

					// With one hero, a fallen hero adds no text but is still counted. Names are
					// indexed from player number minus one, so player 2 uses playerNames[1].
					text.text += ui.gameInfo.heroes.Count != 1 ? ui.gameInfo.playerNames[h.player.number - 1] + " has fallen!\n" : string.Empty;
					lowHealthDudeCount += 1;

				} else if(h.HealthIsLow()) {

					text.text += ui.gameInfo.heroes.Count != 1 ? ui.gameInfo.playerNames[h.player.number - 1] + "'s health is low!\n" : "Your health is low!";
					lowHealthDudeCount += 1;

				}

			}

			shadow.text = text.text;

			// Turn on or off glow
			if(text.text.Length > 0 && !glow.gameObject.activeSelf) {

				glow.gameObject.SetActive(true);

			} else if(text.text.Length == 0 && glow.gameObject.activeSelf) {

				glow.gameObject.SetActive(false);

			}

			if(glow.gameObject.activeSelf) {

				Rect inset = glow.pixelInset;

				// Counts above four leave the glow's inset as it was.
				if(lowHealthDudeCount == 1) {

					inset.y = -82;
					inset.height = 147;
					glow.pixelInset = inset;

				} else if(lowHealthDudeCount == 2) {

					inset.y = -102;
					inset.height = 147;
					glow.pixelInset = inset;

				} else if(lowHealthDudeCount == 3) {

					inset.y = -124;
					inset.height = 161;
					glow.pixelInset = inset;

				} else if(lowHealthDudeCount == 4) {

					inset.y = -160;
					inset.height = 207;
					glow.pixelInset = inset;

				}

			}

		}

	}
	void Main () {}
}
