/*
 * Holds one key and text pair for a dropdown entry and shows the text on its label. When the entry
 * is clicked, it hands the pair to the callback set by SetCallback. Its height is the background
 * widget's height.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// One selectable entry of a DropDownGrid
public class DropdownGridItem : MonoBehaviour
{
    [SerializeField]
    private UILabel valueLabel;
    [SerializeField]
    private UIWidget background;

    private KeyValuePair<byte, string> value;
    private Action<KeyValuePair<byte, string>, bool> onSelected;

    public int GetHeight()
    {
        return background.height;
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }

    public void SetValue(byte key, string text)
    {
        value = new KeyValuePair<byte, string>(key, text);
        valueLabel.text = text;
    }

    public KeyValuePair<byte, string> GetValue()
    {
        return value;
    }

    public void SetCallback(Action<KeyValuePair<byte, string>, bool> callback)
    {
        onSelected = callback;
    }

    /// <summary>
    /// With no callback set, a click is ignored; every click passes false as the second argument.
    /// </summary>
    void OnClick()
    {
        if (onSelected != null)
            onSelected(value, false);
    }
}
