/*
 * A scrolling-list row for one friend relation. UpdateData takes a FriendWrapper, applies its
 * selected flag, sets up the request buttons or status text from the relation status, and fills in
 * the manager and gym names. Taps, accepts and declines are forwarded to the callback set by
 * SetCallback, together with this item and a FriendAction.
 */
using Common.Operations.DataTransferObjects;
using I2.Loc;
using System;
using UnityEngine;

public class FriendItem : LoopBaseItem
{
	[SerializeField]
	private UILabel managerName;

    [SerializeField]
    private UILabel gymName;

    [SerializeField]
    private UILabel connection;

    [SerializeField]
    private UILabel statusLabel;

    [SerializeField]
    private UISprite selectedBg;

    [SerializeField]
    private UITexture portrait;

    [SerializeField]
    private GameObject acceptDeclineBtns;

    private FriendWrapper thisFriend;

    private bool selected = false;

    protected Action<FriendItem, FriendAction> myCallback;

    /// <summary>
    /// updateData must be a FriendWrapper; any other type throws InvalidCastException.
    /// </summary>
    public override void UpdateData(object updateData)
    {
        thisFriend = (FriendWrapper)updateData;

        UpdateContent();
    }

    private void UpdateContent()
    {
        Select(thisFriend.selected);
        // Status 16 hides both the buttons and the status label, and any unlisted status leaves
        // both as they were.
        switch (thisFriend.dto.Status)
        {
            case 10:
                //show the accept/decline buttons
                acceptDeclineBtns.SetActive(true);
                statusLabel.gameObject.SetActive(false);
                break;
            case 6:
                //we have sent the request and waiting for response
                acceptDeclineBtns.SetActive(false);
                statusLabel.gameObject.SetActive(true);
                statusLabel.text = ScriptLocalization.Screens_Popup.friends_requestSent;
                break;
            case 16:
                acceptDeclineBtns.SetActive(false);
                statusLabel.gameObject.SetActive(false);
                break;
            default:
                break;
        }

        FillBase(thisFriend.dto);
    }

    /// <summary>
    /// Both names come from GetFriendInfo on the relation, with the first letter upper-cased.
    /// </summary>
    private void FillBase(FriendRelationDTO theFriend)
    {
        managerName.text = theFriend.GetFriendInfo().ManagerName.UppercaseFirst();
        gymName.text = theFriend.GetFriendInfo().GymName.UppercaseFirst();
    }

    public FriendRelationDTO GetRelation()
    {
        return thisFriend.dto;
    }

    public FriendWrapper GetWrapper()
    {
        return thisFriend;
    }

    public void SetCallback(Action<FriendItem, FriendAction> cb)
    {
        myCallback = cb;
    }

    public void OnClicked()
    {
        if (myCallback != null) myCallback(this, FriendAction.DEFAULT);
    }

    public void OnAccept()
    {
        if (myCallback != null)
            myCallback(this, FriendAction.ACCEPT_REQUEST);
    }

    public void OnDecline()
    {
        if (myCallback != null)
        {
            myCallback(this, FriendAction.DECLINE_REQUEST);
        }
    }

    /// <summary>
    /// Acts only when the requested state differs from the current one, so repeated calls with the
    /// same value do not restyle the row. Selected rows show the background, a black manager name
    /// and dark-gray secondary text; unselected rows use white and light gray.
    /// </summary>
    public void Select(bool _selected)
    {
        if (_selected != selected)
        {
            selected = !selected;

            if (selected)
            {
                selectedBg.enabled = true;
                managerName.color = Color.black;
                connection.color = gymName.color = UIstandardColors.DarkGray();
            }
            else
            {
                selectedBg.enabled = false;
                managerName.color = Color.white;
                connection.color = gymName.color = UIstandardColors.LightGray();
            }
        }
    }
}
