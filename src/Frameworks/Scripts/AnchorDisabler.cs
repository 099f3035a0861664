using UnityEngine;
using System.Collections;

public class AnchorDisabler : MonoBehaviour {

    private Vector3 startPosition;
    private UIRect anchorsRect;

    [SerializeField]
    private bool resetPosition = false;

    /// <summary>
    /// Called when the script instance is being loaded.
    /// </summary>
    private void Awake() {
        startPosition = gameObject.transform.localPosition;
    }

    /// <summary>
    /// Start is called on the frame when a script is enabled just before
    /// any of the Update methods is called the first time.
    /// </summary>
    private void Start() {
        UIWidget widget = GetComponent<UIWidget>();
        UIPanel panel = GetComponent<UIPanel>();
        if(widget != null || panel != null) {
            if(widget != null && panel != null) {
                Obravel.Logger.Log.e("[AnchorDisabler] There're both widgets and panels on gameobject, using the panel mode");
                anchorsRect = panel;
            } else if(panel != null) {
                anchorsRect = panel;
            } else {
                anchorsRect = widget;
            }

            if(anchorsRect.updateAnchors == UIRect.AnchorUpdate.OnEnable) {
                StartCoroutine(DisableAnchorsCoroutine(anchorsRect));
            } else if(anchorsRect.updateAnchors == UIRect.AnchorUpdate.OnStart) {
                StartCoroutine(DisableAnchorsCoroutine(anchorsRect));
            }
        } else {
            Obravel.Logger.Log.e("[AnchorDisabler] Din't find no panel and widget");
        }
    }

    /// <summary>
    /// Sometimes there's not enough time for the widgets to update their position
    /// before the anchor is disabled. This way they won't end up in the wrong place.
    /// </summary>
    /// <returns>And IEnumerator</returns>
    private IEnumerator DisableAnchorsCoroutine(UIRect rect) {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        DisableAnchor(rect);
    }

    /// <summary>
    /// This sets the parent to null, since the NGUI anchors function is tied to the parent
    /// field of a widget or panel. The anchors update function use LateUpdate so it will
    /// stop anchoring after that.
    /// 
    /// For some reason this functions doesn't always set the position back to 0 that's
    /// one of the reasons why "position reset" option is here.
    /// </summary>
    /// <param name="rect">a widget or a panel</param>
    private void DisableAnchor(UIRect rect) {
        rect.SetAnchor((Transform)null);
        rect.ResetAndUpdateAnchors();

        if(resetPosition) {
            rect.transform.localPosition = Vector3.zero;
        }
    }
}
