using UnityEngine;

/// <summary>
/// Sets the parent to be the anchor parent.
/// NGUI widgets purely do this at the Awake, but
/// this is done at Start. Useful for widgets with
/// children widgets that are relative to their own size,
/// so the parent isn't the first anchor.
/// </summary>
[RequireComponent(typeof(UIPanel))]
public class AnchorParent : MonoBehaviour {

    private void Start() {
        GetComponent<UIPanel>().SetAnchor(transform.parent);
    }
}
