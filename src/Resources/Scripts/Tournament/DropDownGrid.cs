/*
 * Builds a drop-down list of byte-keyed labels and reports selections to one callback. Init
 * positions the grid, creates one item per entry with ValueSelected as its callback, selects the
 * first and reports it with false. ToggleOpen switches between Expand, which shows every item
 * except the selected one, and Collapse, which tweens back or flattens the grid. A pick reports
 * with true and closes the list. The ExternalSelection overloads only change the stored selection,
 * without calling the callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DropDownGrid : MonoBehaviour
{
    [SerializeField]
    private UIGrid theGrid;
    [SerializeField]
    private int padding;
    [SerializeField]
    private int extraOffset;
    [SerializeField]
    private GameObject elementPrefab;
    private List<DropdownGridItem> gridElements;
    private System.Action<KeyValuePair<byte, string>, bool> onChanged;
    private KeyValuePair<byte, string> selectedValue;
    private int offset;

    /// <summary>
    /// The grid is shifted up by half this object's sprite height plus extraOffset, and each row is
    /// the item height plus padding.
    /// </summary>
    public void Init(Dictionary<byte, string> _values, System.Action<KeyValuePair<byte, string>, bool> _onChanged)
    {
        onChanged = _onChanged;
        if (GetComponent<UISprite>() != null)
            offset = GetComponent<UISprite>().height / 2;
        offset += extraOffset;
        var comp = elementPrefab.GetComponent<DropdownGridItem>();
        theGrid.transform.localPosition = new Vector3(0, theGrid.transform.localPosition.y + offset, 0);
        theGrid.cellHeight = comp.GetHeight() + padding;
        gridElements = new List<DropdownGridItem>();
        foreach (var item in _values)
        {
            var obj = NGUITools.AddChild(theGrid.gameObject, comp.GetGameObject()).GetComponent<DropdownGridItem>();
            obj.SetValue(item.Key, item.Value);
            obj.SetCallback(ValueSelected);
            gridElements.Add(obj);
        }

        if (gridElements.Count > 0)
        {
            selectedValue = gridElements[0].GetValue();
        }
        // With no entries, selectedValue keeps its default pair, and that default is still
        // reported.
        ValueInit(selectedValue);
        theGrid.Reposition();
    }

    /// <summary>
    /// True while the list is open; ToggleOpen flips it after each Expand or Collapse.
    /// </summary>
    private bool isUp;
    public void ToggleOpen()
    {
        if (isUp)
        {
            Collapse();
        }
        else
        {
            Expand();
        }
        isUp = !isUp;
    }

    void Collapse()
    {
        if (theGrid.GetComponent<MultiTweener>() != null)
        {
            theGrid.GetComponent<MultiTweener>().TweenAllReverse();
        }
        else
        {
            theGrid.transform.localScale = new Vector3(1, 0, 1);
        }
    }

    void Expand()
    {
        gridElements.ForEach((o) => o.GetGameObject().SetActive(true));
        // The selected value's key must match a created item, since Find returns null otherwise
        // and the next call would fail.
        gridElements.Find((o) => o.GetValue().Key == selectedValue.Key).GetGameObject().SetActive(false);
        // Repositioning after hiding the selected item closes the gap it leaves in the grid.
        theGrid.Reposition();
        if (theGrid.GetComponent<MultiTweener>() != null)
        {
            theGrid.GetComponent<MultiTweener>().TweenAll();
        }
        else
        {
            theGrid.transform.localScale = Vector3.one;
        }
    }

    void ValueInit(KeyValuePair<byte, string> value)
    {
        selectedValue = value;
        if (onChanged != null)
        {
            onChanged(selectedValue, false);
        }
    }

    void ValueSelected(KeyValuePair<byte, string> value, bool invisible = false)
    {
        selectedValue = value;
        if (onChanged != null)
        {
            onChanged(selectedValue, true);
        }
        // A selection with invisible set only reports and leaves the list open or closed as it is.
        if (!invisible) ToggleOpen();
    }

    public void ExternalSelection(KeyValuePair<byte, string> value)
    {
        selectedValue = value;
    }
    /// <summary>
    /// The key must belong to a created item, since the lookup result is used directly.
    /// </summary>
    public void ExternalSelection(byte value)
    {
        selectedValue = gridElements.Find((o) => o.GetValue().Key == value).GetValue();
    }

    public KeyValuePair<byte, string> GetSelectedValue()
    {
        return selectedValue;
    }
}
