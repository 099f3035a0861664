/*
 * Shows queued popup messages one at a time. A message is displayed at once when no popup is
 * active. Each close destroys the current window, drops its message and opens the next in the
 * queue, or ends with a closing message from BobCaller when the queue is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupCaller : Singleton<PopupCaller>
{
    public List<PopupMessageBase> dataQueue;
    /// <summary>
    /// The open window, or null; it decides whether QueuePopup displays at once.
    /// </summary>
    private PopupBase activePopup;

    public void QueuePopup(PopupMessageBase _data)
    {
        if (dataQueue == null)
        {
            dataQueue = new List<PopupMessageBase>();
        }
        else
        {
            dataQueue.Add(_data);
        }

        if (activePopup == null)
        {
            DisplayPopup(_data);
        }
    }

    private void DisplayPopup(PopupMessageBase _data)
    {
        // Each message type picks its prefab from Resources, instantiated under the ScreensManager
        // UI root; any other type shows nothing.
        switch (_data.myType)
        {
            case PopupMessageBase.PopupTypes.PROMOTION:
                {
                    PromotionData data = (PromotionData)_data;
                    GameObject popupGO = (GameObject)NGUITools.AddChild(Singleton<ScreensManager>.Instance.UIRoot, (GameObject)Resources.Load("GUI/PromotionPopupPrefab"));
                    PromotionPopupWindow popup = popupGO.GetComponent<PromotionPopupWindow>();
                    popup.Init(data);
                    activePopup = popup;
                }
                break;
            case PopupMessageBase.PopupTypes.QUICK_RESULT:
                {
                    QuickChallengeMessage data = (QuickChallengeMessage)_data;
                    GameObject popupGO = (GameObject)NGUITools.AddChild(Singleton<ScreensManager>.Instance.UIRoot, (GameObject)Resources.Load("GUI/QuickChallengePopupPrefab"));
                    QuickChallengePopupWindow popup = popupGO.GetComponent<QuickChallengePopupWindow>();
                    popup.Init(data);
                    activePopup = popup;
                }
                break;
        }
    }

    public void CloseRequest(PopupMessageBase _message)
    {
        activePopup.Dissipate();
        // Cleared before the next display so DisplayPopup can set the new window.
        activePopup = null;

        // Removal is by reference, so the closed message leaves the list and the next one sits at
        // index 0.
        dataQueue.Remove(_message);

        if (dataQueue.Count > 0)
        {
            DisplayPopup(dataQueue[0]);
        }
        else
        {
            Singleton<BobCaller>.Instance.CallBob("Thats all the news for now, boss!\nCheck back later!", 3, "bobPortrait");
        }
    }
}
