/*
 * Popup placing its text label 100 units above the given local position, refreshing the background
 * sprite's anchors before showing.
 */
using UnityEngine;

public class TouchInfoPopup : PopupPanel
{
    [SerializeField]
    UILabel InfoLabel;
    [SerializeField]
    UISprite BackSprite;
    public void Show(Vector2 transformPosition, string showText)
    {
        InfoLabel.text = showText;
        InfoLabel.transform.localPosition = new Vector2(transformPosition.x, transformPosition.y + 100);
        BackSprite.ResetAndUpdateAnchors();
        Show();
    }
}
