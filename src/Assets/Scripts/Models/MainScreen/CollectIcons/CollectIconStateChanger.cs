/*
 * Passes state-changing on/off calls to the receiver icon, but ignores them while the tutorial is
 * running.
 */
using UnityEngine;

public class CollectIconStateChanger : MonoBehaviour {
    [SerializeField]
    CollectIconBase receiver;

    public void StateChangingOn() {
        if (!Singleton<TutorialManager>.Instance.isTutorial)
        {
            receiver.ChangingState(true);
        }
    }

    public void StateChangingOff() {
        if (!Singleton<TutorialManager>.Instance.isTutorial)
        {
            receiver.ChangingState(false);
        }
    }
}
