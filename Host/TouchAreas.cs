// The hero's touch controls in the dungeon scene, under "/UI": the button area (its panel with the Shield, Attack
// and Jump images, the interact image; the pause text; the menu's triangle panel with its up, down, escape and
// confirm images; the "you acquired an item" hint) and the movement area with its box. The touch (iOS) build holds
// them active; elsewhere they are inactive and the hero drops them (Hero.Awake).
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class TouchAreas
	{
		// Layer 2, Ignore Raycast: the movement area's box only takes touches (see ProjectSettings).
		public const int Layer = 2;

		public static void Build(Transform parent, Hero hero)
		{
			bool touch = Application.platform == RuntimePlatform.IPhonePlayer;

			MobileButtonArea buttons = Kit.Child<MobileButtonArea>(parent, "MobileButtonArea");
			Transform t = buttons.transform;
			buttons.hero = hero;
			buttons.panel = Kit.Go("Panel", t);
			buttons.top = Kit.Child<Image>(buttons.panel.transform, "Top");
			buttons.bottomLeft = Kit.Child<Image>(buttons.panel.transform, "BottomLeft");
			buttons.bottomLeftText = Kit.Child<Text>(buttons.bottomLeft.transform, "BottomLeftText");
			buttons.bottomRight = Kit.Child<Image>(buttons.panel.transform, "BottomRight");
			buttons.interactImage = Kit.Child<Image>(buttons.panel.transform, "InteractImage");
			buttons.pauseText = Kit.Child<Text>(t, "PauseText");
			buttons.trianglePanel = Kit.Go("TrianglePanel", t);
			buttons.triangleUpImage = Kit.Child<Image>(buttons.trianglePanel.transform, "TriangleUp");
			buttons.triangleDownImage = Kit.Child<Image>(buttons.trianglePanel.transform, "TriangleDown");
			buttons.escapeImage = Kit.Child<Image>(buttons.trianglePanel.transform, "Escape");
			buttons.escapeImage.gameObject.AddComponent<RectTransform>();
			buttons.confirmImage = Kit.Child<Image>(buttons.trianglePanel.transform, "Confirm");
			buttons.confirmImage.gameObject.AddComponent<RectTransform>();
			buttons.youAcquiredAnItem = Kit.Go("YouAcquiredAnItem", t);
			buttons.youAcquiredAnItem.SetActive(false);
			buttons.gameObject.SetActive(touch);

			MobileMovementArea movement = Kit.Child<MobileMovementArea>(parent, "MobileMovementArea");
			movement.hero = hero;
			movement.gameObject.layer = Layer;
			movement.box = Kit.Box(movement.gameObject, 1, 1, true);
			movement.gameObject.SetActive(touch);

			hero.mobileButtonArea = buttons;
			hero.mobileMovementArea = movement;
		}
	}
}
