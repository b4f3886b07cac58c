/*
 * Shows a loot popup over a treasure chest: SetText has the base class fill the text and report
 * whether the loot is an upgrade, then centres the box above the chest lid, hangs the triangle
 * under it and activates the object, which Update deactivates again whenever it runs.
 */
using UnityEngine;

[System.Serializable]
public class TreasureChestPopUp : HeroEquipmentText
{
	public TreasureChest chest;
	public GUITexture triangle;
	public bool lootIsAnUpgrade;
	
	public TreasureChestPopUp()
	{
		return;
	}

	public override bool SetText(string newTitleText, Color newTitleColor, int newStars, string newDescription, GameObject correspondingGameObject, Hero hero)
	{
		// Show or hide the non-art graphics (and the text).
		lootIsAnUpgrade = base.SetText(newTitleText, newTitleColor, newStars, newDescription, correspondingGameObject, hero);
		
		// Position the popup.
		Vector2 chestScreenPos = Camera.main.WorldToScreenPoint(chest.transform.position);
		Vector2 lidPos = Camera.main.WorldToScreenPoint(new Vector2(chest.transform.position.x, ((Renderer) chest.lid).bounds.max.y));
		
		// Dividing by screen width turns pixels into a 0–1 viewport fraction; e.g. chest at x 400,
		// box 200 wide, screen 800 gives (400 - 10 - 100) / 800 = 0.3625.
		float popUpX = (chestScreenPos.x - 10 - background.pixelInset.width * 0.5f) / Screen.width;
		
		Vector3 tempPos = transform.position;
		tempPos.x = popUpX;
		transform.position = tempPos;
		
		float popUpY = ((lidPos.y + 10 + 5 + 14 + Mathf.Abs(background.pixelInset.height)) / Screen.height);
		tempPos = transform.position;
		tempPos.y = popUpY;
		transform.position = tempPos;
		
		// Position the triangle.
		float triangleX = background.pixelInset.x + background.pixelInset.width * 0.5f - triangle.pixelInset.width * 0.5f;
		Rect triangleRect = triangle.pixelInset;
		triangleRect.x = triangleX;
		triangle.pixelInset = triangleRect;
		
		// Abs keeps the triangle below the box whether the inset height is stored positive or
		// negative.
		float triangleY = background.pixelInset.y - Mathf.Abs(background.pixelInset.height) - triangle.pixelInset.height;
		triangleRect = triangle.pixelInset;
		triangleRect.y = triangleY;
		triangle.pixelInset = triangleRect;
		
		// Re-enable this game object.
		gameObject.SetActive(true);
		
		return lootIsAnUpgrade;
	}

	public override void  Update()
	{
		gameObject.SetActive(false);
	}

}
