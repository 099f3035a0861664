/*
 * Shows and hides a panel by toggling its GameObject's active state, playing the notification
 * sound on each Show; IsActive reads activeSelf.
 */
using UnityEngine;

public class PopupPanel : MonoBehaviour
{
    public bool IsActive
    {
        get
        {
            return gameObject.activeSelf;
        }
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
        Singleton<AudioManager>.Instance.UIPlayOneShot(UIOneShots.NOTIFICATION);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }
}
