/*
 * Shows only the title and description at one index by disabling every label and then enabling
 * that pair.
 */
using UnityEngine;

public class GameplanContentSwitcher : MonoBehaviour {
    public UILabel[] titles;
    public UILabel[] descriptions;

    /// <summary>
    /// The index must be valid for both arrays, or it throws after the labels were already
    /// disabled.
    /// </summary>
    public void SwitchContent(int _content) {
        foreach (var t in titles) {
            t.enabled = false;
        }
        titles[_content].enabled = true;

        foreach (var d in descriptions) {
            d.enabled = false;
        }
        descriptions[_content].enabled = true;
    }
}
