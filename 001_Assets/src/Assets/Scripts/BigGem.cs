/*
 * Gives each big gem a random colour not yet taken by another gem, drawn from a sprite pool shared
 * through the LevelCreator, and tints its glow to match.
 */
using UnityEngine;

public class BigGem : MonoBehaviour {
	
	public SpriteRenderer spriteRenderer;
	public SpriteRenderer glow;
	
	public Sprite blue;
	public Sprite gold;
	public Sprite green;
	public Sprite lime;
	public Sprite magenta;
	public Sprite orange;
	public Sprite pink;
	public Sprite purple;
	public Sprite red;
	public Sprite turquoise;
	
	public Color blueGlow;
	public Color goldGlow;
	public Color greenGlow;
	public Color limeGlow;
	public Color magentaGlow;
	public Color orangeGlow;
	public Color pinkGlow;
	public Color purpleGlow;
	public Color redGlow;
	public Color turquoiseGlow;

	public LevelCreator levelCreator;

	public void Start () {
		levelCreator = LevelCreator.GetLevelCreator();

		if (levelCreator.bigGemSpritesAvailable.Count > 0) {
			// The pick is removed from the pool so later gems can't repeat it. With three sprites
			// left, Random.Range(0, 3) returns 0, 1 or 2.
			spriteRenderer.sprite = levelCreator.bigGemSpritesAvailable[Random.Range(0, levelCreator.bigGemSpritesAvailable.Count)];
			levelCreator.bigGemSpritesAvailable.Remove(spriteRenderer.sprite);

			Sprite s = spriteRenderer.sprite;

			// A sprite matching none of the ten fields leaves the glow colour unchanged.
			if      (s == blue) glow.color = blueGlow;
			else if (s == gold) glow.color = goldGlow;
			else if (s == green) glow.color = greenGlow;
			else if (s == lime) glow.color = limeGlow;
			else if (s == magenta) glow.color = magentaGlow;
			else if (s == orange) glow.color = orangeGlow;
			else if (s == pink) glow.color = pinkGlow;
			else if (s == purple) glow.color = purpleGlow;
			else if (s == red) glow.color = redGlow;
			else if (s == turquoise) glow.color = turquoiseGlow;
		}
		else
			Debug.LogWarning ("Ran out of Big Gem colours to use!");
	}
	
	public void PlaceIntoHolder (GameObject holder) {
		// Reparents the gem and sits it 0.09 units above the holder's origin at three-quarter
		// size.
		transform.parent = holder.transform;
		transform.localPosition = new Vector3 (0, 0.09f, 0);
		transform.localScale = new Vector3 (0.75f, 0.75f, 1);
	}
}
