/*
 * Base for popup messages; myType selects which prefab PopupCaller instantiates.
 */
using UnityEngine;

public class PopupMessageBase
{
    public enum PopupTypes
    {
        PROMOTION = 0,
        QUICK_RESULT,
    }

    public PopupTypes myType;
}
