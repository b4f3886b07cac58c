/// <summary>
/// Sizes a loading bar to the room creator's progress, step/totalSteps times the screen width,
/// capped at the screen width minus two, and makes sure the bar is active. Hide hides the
/// generation text and deactivates both bar objects.
/// </summary>
[System.Serializable()]
public class LoadingBar : UnityEngine.MonoBehaviour {
    public RoomCreator roomCreator;
    public UnityEngine.GUITexture bar;
    public UnityEngine.RectTransform canvasBar;
    public virtual void SetBarSize() {
        // E.g. step 3 of 12 gives 0.25, so an 800-pixel-wide screen gets a 200-pixel inset.
        float percent = roomCreator.step * 1f / (roomCreator.totalSteps * 1f);
        UnityEngine.Rect inset = bar.pixelInset;
        inset.width = UnityEngine.Screen.width * percent;
        bar.pixelInset = inset;
        int maxWidth = UnityEngine.Screen.width - 2;
        if (!(bar.pixelInset.width <= maxWidth)) {
            inset = bar.pixelInset;
            inset.width = maxWidth;
            bar.pixelInset = inset;
        } else if (!(bar.pixelInset.width >= 0)) {
            UnityEngine.Vector2 size = canvasBar.sizeDelta;
            size.x = 0;
            canvasBar.sizeDelta = size;
        }
        if (!((UnityEngine.Component)(this)).gameObject.activeSelf) {
            ((UnityEngine.Component)(this)).gameObject.SetActive(true);
        }
    }
    public virtual void Hide() {
        GeneratingNewDungeon.HideText();
        ((UnityEngine.Component)(canvasBar)).gameObject.SetActive(false);
        ((UnityEngine.Component)(this)).gameObject.SetActive(false);
    }
    public virtual void Main() {
    }
}
