/*
 * Keeps a row of indicator sprites in an NGUI grid, one per screen, and highlights the current
 * one. Init must run first, because it creates the list and sizes the grid cells from the prefab.
 * SetIndicators rebuilds the sprites and then calls ResetIndicators, which marks index 0 as
 * active. UpdateIndicator tweens the highlight from the last active index to the new one over 0.2
 * seconds.
 */
using UnityEngine;

public class IndicatorGrid : MonoBehaviour
{

    [SerializeField]
    private UIGrid IndicatorsGrid;
    [SerializeField]
    private GridItem IndicatorPrefab;

    private Color passiveColor = new Color(0.37f, 0.37f, 0.37f, 1.0f);
    private Color activeColor = Color.white;
    private Vector3 passiveScale = Vector3.one;
    /// <summary>
    /// Both scales are equal, so the scale tweens leave the size unchanged and only the color
    /// changes visibly.
    /// </summary>
    private Vector3 activeScale = Vector3.one;

    private System.Collections.Generic.List<UISprite> Indicators;
    private int prevScrollActiveScreen = 0;
    private int assumedAmount;

    public void Init()
    {
        Indicators = new System.Collections.Generic.List<UISprite>();
        // Spacing is the item size plus padding: a width of 20 with padding 4 gives 24 per cell.
        IndicatorsGrid.cellWidth = IndicatorPrefab.ItemWidth + IndicatorPrefab.Pading;
        IndicatorsGrid.cellHeight = IndicatorPrefab.ItemHeight + IndicatorPrefab.Pading;
        IndicatorsGrid.pivot = UIWidget.Pivot.Center;
        IndicatorsGrid.GetComponent<UIPanel>().SetAnchor(ScreensManager.Instance.UIRoot);
    }

    public void ResetIndicators(int amount)
    {
        assumedAmount = amount;
        prevScrollActiveScreen = 0;
        // The grid is hidden when there are zero screens or one screen.
        IndicatorsGrid.gameObject.SetActive(amount > 1);
        if (Indicators.Count > 0)
        {
            Indicators[0].transform.localScale = activeScale;
            Indicators[0].color = activeColor;
        }
        for (int i = 1; i < Indicators.Count; i++)
        {
            Indicators[i].transform.localScale = passiveScale;
            Indicators[i].color = passiveColor;
        }
    }

    public void UpdateIndicator(int newIndex)
    {
        int prevIndex = prevScrollActiveScreen;
        if (prevIndex == newIndex)
        {
            return;
        }
        prevScrollActiveScreen = newIndex;

        // Both indexes must lie within the list's range, or the indexer throws.
        UISprite prevIndicator = Indicators[prevIndex];
        if (prevIndicator != null)
        {
            TweenColor.Begin(prevIndicator.gameObject, 0.2f, passiveColor);
            TweenScale.Begin(prevIndicator.gameObject, 0.2f, passiveScale);
        }

        UISprite indicator = Indicators[newIndex];
        if (indicator != null)
        {
            TweenColor.Begin(indicator.gameObject, 0.2f, activeColor);
            TweenScale.Begin(indicator.gameObject, 0.2f, activeScale);
        }
    }

    public void SetIndicators(int amount)
    {
        assumedAmount = amount;
        while (Indicators.Count > 0)
        {
            // Sprites are removed from the end, and DestroyImmediate deletes them at once rather
            // than at the end of the frame.
            DestroyImmediate(Indicators[Indicators.Count - 1].gameObject);
            Indicators.RemoveAt(Indicators.Count - 1);
        }
        for (var i = 0; i < amount; i++)
        {
            var obj = NGUITools.AddChild(IndicatorsGrid.gameObject, IndicatorPrefab.gameObject);
            Indicators.Add(obj.GetComponent<UISprite>());
        }
        ResetIndicators(assumedAmount);
    }

}
