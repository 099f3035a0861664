/*
 * Tints for gym item selection: half-transparent green or red, opaque white by default, and an
 * opaque mid-grey background.
 */
using UnityEngine;

public static class Constants
{
    public static readonly Color GYM_ITEM_DEFAULT_COLOR = Color.white;
    public static readonly Color GYM_ITEM_SELECTION_CORRECT_COLOR = new Color(0f, 1f, 0f, 0.5f);
    public static readonly Color GYM_ITEM_SELECTION_INCORRECT_COLOR = new Color(1f, 0f, 0f, 0.5f);
    public static readonly Color DEFAULT_BG_COLOR = new Color(0.5f, 0.5f, 0.5f, 1f);
}
