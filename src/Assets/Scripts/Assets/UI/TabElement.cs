/*
 * Init stores the tab number and the callback and resets the look. NGUI's OnClick then reports
 * that number, and the other methods set the visuals.
 */
using System;
using UnityEngine;

// One tab of a TabsPanel.
public class TabElement : MonoBehaviour
{
    [SerializeField]
    private UILabel titleLabel;
    [SerializeField]
    private UISprite background;
    [SerializeField]
    private GameObject tick;
    [SerializeField]
    private UITweener wobbleTween;
    [SerializeField]
    private UITweener flashTween;

    private int tabN;
    private Action<int> onPressed;

    public UIWidget Widget { get { return background; } }

    public void Init(int tabN, Action<int> onPressed)
    {
        this.tabN = tabN;
        this.onPressed = onPressed;
        SetState(TabElementState.normal);
        TickActive(false);
    }

    public void SetTitle(string title)
    {
        titleLabel.text = title;
    }

    public void SetState(TabElementState state)
    {
        // Only inactive tabs are dimmed; only the selected one gets a white title.
        background.alpha = state == TabElementState.inactive ? 0.5f : 1f;
        titleLabel.color = state == TabElementState.selected ? Color.white : UIstandardColors.LightGray();
    }

    public void TickActive(bool active)
    {
        tick.SetActive(active);
    }

    public void Wobble(bool wobble)
    {
        wobbleTween.enabled = wobble;
    }

    public void Flash()
    {
        // Rewound first so repeated flashes restart from the beginning.
        flashTween.ResetToBeginning();
        flashTween.PlayForward();
    }

    void OnClick()
    {
        // Before Init there is no callback, and clicks do nothing.
        if (onPressed != null)
            onPressed(tabN);
    }
}
