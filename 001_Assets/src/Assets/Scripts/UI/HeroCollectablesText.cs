/*
 * Lays out the HUD counter row of kittens, punishments, small keys, souls and coins from right to
 * left each frame. UpdateSizes places every element from the position and measured width of the
 * one to its right, so its steps must keep their order. The static helpers fill the soul and coin
 * strings, and SetInstructionText sizes the instruction box to its text.
 */
using UnityEngine;

[System.Serializable]
public class HeroCollectablesText : MonoBehaviour
{
	public GUIText kittenText;
	public GUITexture kittenTexture;
	public GUIText punishmentsText;
	public GUITexture punishmentsTexture;
	public GUIText smallKeyText;
	public GUITexture smallKeyBackground;
	public GUITexture smallKeyTexture;
	public GUIText soulText;
	public GameObject soul;
	public GUIText coinText;
	public GUITexture coin;
	public Camera aboveTheUiCamera;
	public GUIText instructionsText;
	public GUITexture instructionsBackground;
	public Hero hero;
	
	public HeroCollectablesText() {
	}
	
	public virtual void Awake() {
		// Fetched once, before any Update reads it.
		hero = Hero.GetHero();
	}
	
	public virtual void UpdateSizes() {
		var r = new Rect();
		var r2 = new Rect();
		// Offsets are negative, counted leftwards from the right anchor; -20 is the first slot.
		var ttop = -20;
		var smallKeyOffset = smallKeyText.pixelOffset;
		smallKeyOffset.x = ttop;
		smallKeyText.pixelOffset = smallKeyOffset;
		if(hero && hero.kittensSacrificed > 0) {
			kittenText.text = hero.kittensSacrificed.ToString();
			r = kittenText.GetScreenRect();
			var kittenInset = kittenTexture.pixelInset;
			// The icon sits left of the measured text: offset -20 and width 12 give -51, and the
			// small key text then moves to -68.
			kittenInset.x = kittenText.pixelOffset.x - r.width - 19;
			kittenTexture.pixelInset = kittenInset;
			if(!kittenText.gameObject.activeSelf) {
				kittenText.gameObject.SetActive(true);
			}
			smallKeyOffset = smallKeyText.pixelOffset;
			smallKeyOffset.x = kittenTexture.pixelInset.x - 17;
			smallKeyText.pixelOffset = smallKeyOffset;
		}
		if((hero && hero.ui) && hero.ui.punisher) {
			if(hero.ui.punisher.finalPunishments.activeCount > 0) {
				punishmentsText.text = hero.ui.punisher.finalPunishments.activeCount.ToString();
				var punishmentsOffset = punishmentsText.pixelOffset;
				// Punishments follow the kitten icon when it is shown; the kitten text is never
				// hidden again in this method.
				if(kittenText.gameObject.activeSelf) {
					punishmentsOffset.x = kittenTexture.pixelInset.x - 16;
				} else {
					punishmentsOffset.x = ttop;
				}
				punishmentsText.pixelOffset = punishmentsOffset;
				if(!punishmentsText.gameObject.activeSelf) {
					punishmentsText.gameObject.SetActive(true);
				}
				r2 = punishmentsText.GetScreenRect();
				var punishmentsInset = punishmentsTexture.pixelInset;
				punishmentsInset.x = punishmentsText.pixelOffset.x - r2.width - 21;
				punishmentsTexture.pixelInset = punishmentsInset;
				smallKeyOffset = smallKeyText.pixelOffset;
				smallKeyOffset.x = punishmentsTexture.pixelInset.x - 14;
				smallKeyText.pixelOffset = smallKeyOffset;
			} else if(punishmentsText.gameObject.activeSelf) {
				punishmentsText.gameObject.SetActive(false);
			}
		}
		// Starting from whichever of these is leftmost, the small key icon, soul text, coin text
		// and coin icon chain leftwards with gaps of 13, 17, 11 and 7.
		r = smallKeyText.GetScreenRect();
		var smallKeyInset = smallKeyTexture.pixelInset;
		smallKeyInset.x = smallKeyText.pixelOffset.x - r.width - 13;
		smallKeyTexture.pixelInset = smallKeyInset;
		var soulOffset = soulText.pixelOffset;
		soulOffset.x = smallKeyTexture.pixelInset.x - 17;
		soulText.pixelOffset = soulOffset;
		r = soulText.GetScreenRect();
		// The soul is a world object, placed through aboveTheUiCamera 9 pixels inside the soul
		// text's left edge; the six leading spaces in UpdateSoulText leave room for it.
		soul.transform.position = aboveTheUiCamera.ScreenToWorldPoint(new Vector3(r.x + 9, r.center.y + 1, 0));
		// ScreenToWorldPoint with z 0 lands at the camera's depth, so the local z is forced
		// afterwards.
		var soulZ = -2300;
		var soulPosition = soul.transform.localPosition;
		soulPosition.z = soulZ;
		soul.transform.localPosition = soulPosition;
		var coinOffset = coinText.pixelOffset;
		coinOffset.x = soulText.pixelOffset.x - r.width - 11;
		coinText.pixelOffset = coinOffset;
		r = coinText.GetScreenRect();
		var coinInset = coin.pixelInset;
		coinInset.x = coinText.pixelOffset.x - r.width - 7;
		coin.pixelInset = coinInset;
		var backgroundInset = smallKeyBackground.pixelInset;
		// Negative like the offsets, so the panel extends leftwards: a coin x of -100 gives a
		// width of -111.
		backgroundInset.width = coin.pixelInset.x - 11;
		smallKeyBackground.pixelInset = backgroundInset;
	}
	
	public virtual void Update() {
		UpdateSizes();
	}
	
	public virtual void SetInstructionText(string newText) {
		instructionsText.text = newText;
		// With one hero the box keeps its place and grows leftwards by the text width plus 20.
		// Otherwise the text and box are re-anchored to the lower left and grow rightwards.
		if(hero.ui.gameInfo.heroes.Count == 1) {
			var inset = instructionsBackground.pixelInset;
			inset.width = - instructionsText.GetScreenRect().width - 20;
			instructionsBackground.pixelInset = inset;
		} else {
			instructionsText.anchor = TextAnchor.LowerLeft;
			instructionsText.alignment = TextAlignment.Left;
			var textPosition = instructionsText.transform.localPosition;
			textPosition.x = 0;
			textPosition.y = 1;
			instructionsText.transform.localPosition = textPosition;
			var textOffset = instructionsText.pixelOffset;
			textOffset.x = 20;
			textOffset.y = -35;
			instructionsText.pixelOffset = textOffset;
			var inset = instructionsBackground.pixelInset;
			inset.width = instructionsText.GetScreenRect().width + 20;
			instructionsBackground.pixelInset = inset;
			var backgroundPosition = instructionsBackground.transform.localPosition;
			backgroundPosition.x = 0;
			backgroundPosition.y = 0;
			instructionsBackground.transform.localPosition = backgroundPosition;
			inset = instructionsBackground.pixelInset;
			inset.x = 10;
			inset.y = -43;
			instructionsBackground.pixelInset = inset;
		}
		instructionsText.gameObject.SetActive(true);
	}
	
	public static void UpdateSoulText(Hero newHero) {
		if(newHero && newHero.ui) {
			newHero.ui.collectablesText.soulText.text = ("      " + NumberHelper.NumberFormat(newHero.souls)) + (" / " + NumberHelper.NumberFormat(newHero.maxSouls));
		}
	}
	
	public static void UpdateCoinText(Hero newHero) {
		// Requires a non-null newHero and ui.
		newHero.ui.collectablesText.coinText.text = NumberHelper.NumberFormat(newHero.coins);
	}
	
	public virtual void Main() {
	}
	
}
