/*
 * Base popup window: Init stores the message, and ClosePopup hands it to PopupCaller, which calls
 * Dissipate to destroy this object.
 */
using UnityEngine;

public class PopupBase : MonoBehaviour
{
    protected PopupMessageBase myMessage;

    public void Init(PopupMessageBase _message)
    {
        myMessage = _message;
    }

    public void ClosePopup()
    {
        Singleton<PopupCaller>.Instance.CloseRequest(myMessage);
    }

    public void Dissipate()
    {
        Destroy(gameObject);
    }

    public void TimingRelay()
    { }

    public void AnimationFinished(string _name)
    { }
}
