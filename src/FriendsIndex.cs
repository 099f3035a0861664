/*
 * Friends screen with a Friends tab and a Pending tab over an infinite grid. Both tabs request the
 * same relation list from the server. LoadFriends keeps accepted relations that have friend info
 * and counts pending ones, while LoadPending keeps pending relations and counts accepted ones, so
 * both tab titles show fresh counts whichever tab was loaded. GetData pages from the list that
 * matches the selected tab. Clicking an accepted friend opens a drawer whose actions read
 * selectedFriend. When the Facebook SDK is initialised, Facebook friend IDs are sent to the server
 * and the list is reloaded afterwards.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

using Obravel.Operations.CustomOperations;
using Common.Operations.RequestAndResponse;
using Common.Operations.DataTransferObjects;

public class FriendsIndex : InfiniteGridScreen
{
    [SerializeField]
    private UILabel yourID;
    [SerializeField]
    private UILabel friendName;
    [SerializeField]
    private TweenScale panelCollapser;
    [SerializeField]
    private TweenAlpha panelAlpha;
    [SerializeField]
    private GameObject addByID;
    [SerializeField]
    private UIInput idField;
    [SerializeField]
    private UILabel noFriendsLabel;

    /// <summary>
    /// The selected friend's wrapper, read by ShowProfile and RemoveFriend; TabPressed and a
    /// successful removal reset it to null.
    /// </summary>
    private FriendWrapper selectedFriend;
    /// <summary>
    /// Holds FriendWrapper instances as objects because the grid's data callback takes
    /// List&lt;object&gt;.
    /// </summary>
    private List<object> loadedFriends;
    private List<object> loadedPending;
    private FriendItem previouslySelectedItem;
    private FriendWrapper previouslySelectedData;

    /// <summary>
    /// The values match the tab indices passed to TabPressed; index 0 is the empty first title
    /// given in Init.
    /// </summary>
    private enum FriendTabs
    {
        Friends = 1,
        Pending = 2
    }

    [SerializeField]
    private TabsPanel tabsPanel;
    private int friendCount;
    private int pendingCount;

    [SerializeField]
    private GameObject managerProfilePrefab;

    Dictionary<string,string> idConnection;

    public override void Init()
    {
        Singleton<PopupSystem>.Instance.ShowLoadingAnimation();
        // The empty first title lines indices 1 and 2 up with the enum. On first Init both counts
        // are still zero until a load calls UpdateTabs.
        tabsPanel.InitWithTitles(new string[]{string.Empty,
            string.Format("{0} ({1})", I2.Loc.ScriptLocalization.Game_Social.friends, friendCount),
            string.Format("{0} ({1})", I2.Loc.ScriptLocalization.Game_Social.pending, pendingCount)}, TabPressed);
        yourID.text = string.Format(I2.Loc.ScriptLocalization.Game_Social.yourID, AccountState.User.Id);
        // This already starts LoadFriends; the Facebook branches below can trigger another load
        // once the social sync finishes.
        TabPressed((int)FriendTabs.Friends);

        // When Facebook is initialised but the user is neither logged in nor using Facebook as the
        // active login kind, no extra request is made and only the load from TabPressed runs. A
        // failed Facebook login shows a popup that loads friends when dismissed.
        if (FB.IsInitialized)
        {
            if(FB.IsLoggedIn)
            {
                CredentialsManager.ActiveCredential.GetUserFriendList(ReceiveFacebook);
            }
            else if(CredentialsManager.ActiveInfoKind == Common.Types.LoginInfoKind.Facebook)
            {
                CredentialsManager.Login(Common.Types.LoginInfoKind.Facebook, (succeed) =>
                {
                    if (succeed)
                    {
                        CredentialsManager.ActiveCredential.GetUserFriendList(ReceiveFacebook);
                    }
                    else
                    {
                        Singleton<PopupSystem>.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.Screens_Popup.game_fbConnectFail, LoadFriends, false);
                    }
                });
            }
        }
        else
        {
            LoadFriends();
        }
    }

    void UpdateTabs()
    {
        // Called after every load, so both counts reflect the latest server response.
        tabsPanel.UpdateTitles(new string[]{
            string.Format("{0} ({1})", I2.Loc.ScriptLocalization.Game_Social.friends, friendCount),
            string.Format("{0} ({1})", I2.Loc.ScriptLocalization.Game_Social.pending, pendingCount)});
    }

    void TabPressed(int tab)
    {
        switch (tab)
        {
            case (int)FriendTabs.Friends:
                LoadFriends();
                break;
            case (int)FriendTabs.Pending:
                LoadPending();
                // Pending items never open the drawer, so it is closed when that tab is shown.
                HideDrawer();
                break;
        }
        tabsPanel.SetSelectedTab(tab);

        // Any tab switch clears the visual and stored selection, so drawer actions cannot act on a
        // friend from the other tab.
        if (previouslySelectedItem != null)
        {
            previouslySelectedItem.Select(false);
        }
        selectedFriend = null;
        previouslySelectedItem = null;
    }

    public void ShowProfile()
    {
        GameObject a = NGUITools.AddChild(gameObject, managerProfilePrefab);
        // Requires a selected friend; selectedFriend is dereferenced without a null check.
        a.GetComponent<ManagerProfile>().Init(selectedFriend.dto.UserId);
    }

    protected override void TableCellCreated(GameObject _object)
    {
        FriendItem fi = _object.GetComponent<FriendItem>();
        // Every new grid cell reports clicks and its accept and decline buttons through
        // FriendClicked.
        fi.SetCallback(FriendClicked);
    }

    private void FriendClicked(FriendItem relation, FriendAction action)
    {
        switch (action)
        {
            case FriendAction.DEFAULT:
                {
                    // ExpandDrawer runs before selectedFriend is updated, so it can compare the
                    // clicked relation with the previous selection.
                    if (relation.GetRelation() != null && relation.GetRelation().Status == (byte)FriendStatus.Accepted)
                    {
                        ExpandDrawer(relation);
                    }

                    // The previous item is deselected, and its wrapper's selected flag is cleared
                    // so that flag stays true only on the current wrapper.
                    if (previouslySelectedItem != null)
                    {
                        previouslySelectedItem.Select(false);

                        if (previouslySelectedData != null)
                            previouslySelectedData.selected = false;
                    }
                    previouslySelectedItem = relation;
                    previouslySelectedData = relation.GetWrapper();

                    previouslySelectedItem.Select(true);
                    selectedFriend = relation.GetWrapper();
                    selectedFriend.selected = true;
                }
                break;
            case FriendAction.ACCEPT_REQUEST:
                {
                    CustomNetwork.Operations.FriendsAcceptOp.SendRequest(
                        (response) =>
                        {
                            // Reloading the pending list after accepting also recounts accepted
                            // friends for the tab titles.
                            LoadPending();
                        },
                        new FriendsAcceptRequest(relation.GetRelation().UserId),
                        (code) => 
                        {
                            OperationErrorHandler.SimpleMessageShowPopup(code);
                        }
                    );
                }
                break;
            case FriendAction.DECLINE_REQUEST:
                {
                    CustomNetwork.Operations.FriendsDeclineOp.SendRequest(
                        (response) =>
                        {
                            // Only a popup is shown after declining; the lists are not reloaded
                            // here.
                            Singleton<PopupSystem>.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.Screens_Popup.friends_declined);
                        },
                        new FriendsDeclineRequest(relation.GetRelation().UserId),
                        (code) => 
                        {
                            OperationErrorHandler.SimpleMessageShowPopup(code);
                        }
                    );
                }
                break;
        }
    }

    public void RemoveFriend()
    {
        Singleton<PopupSystem>.Instance.ShowConfirmationPopup(I2.Loc.ScriptLocalization.Screens_Popup.friends_remove,
        () =>
        {
            // Checked inside the confirmation callback, so confirming with no selection or with a
            // non-accepted relation sends nothing.
            if (selectedFriend != null && selectedFriend.dto.Status == (byte)FriendStatus.Accepted)
            {
                CustomNetwork.Operations.FriendsRemoveOp.SendRequest(
                    (response) =>
                    {
                        string name = selectedFriend.dto.Name;
                        Singleton<PopupSystem>.Instance.ShowMessagePopup(name + " removed!", null, false);
                        selectedFriend = null;
                        HideDrawer();
                        LoadFriends();
                    },
                    new FriendsRemoveRequest(selectedFriend.dto.UserId),
                    (code) => 
                    {
                        Singleton<PopupSystem>.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.Screens_Popup.game_errorRetry);
                    }
                );
            }
        }, null);
    }

    void LoadFriends()
    {
        // Unity's overloaded null comparison means this stops the request once the screen object
        // has been destroyed.
        if (gameObject == null)
        {
            return;
        }

        CustomNetwork.Operations.FriendsOp.SendRequest(
            
            (response) =>
            {
                loadedFriends = new List<object>();

                IEnumerable<FriendRelationDTO> list = response.GetList();
                // Reset before counting so repeated loads do not accumulate; a relation that is
                // accepted but has no friend info is neither listed nor counted.
                pendingCount = 0;
                foreach(var relation in list)
                {
                    if (relation.GetFriendInfo() != null && relation.Status == (byte)FriendStatus.Accepted)
                    {
                        loadedFriends.Add(new FriendWrapper(relation));
                    }
                    else if (relation.Status == (byte)FriendStatus.Pending)
                    {
                        pendingCount++;
                    }
                }

                friendCount = loadedFriends.Count;

                Singleton<PopupSystem>.Instance.HideLoadingAnimation(-0.001f);

                // The grid is reinitialised and its data reset before the new list is supplied, so
                // each load rebuilds it from scratch.
                base.Init();
                ResetData(false);
                TableDataReceived(loadedFriends);
                UpdateTabs();
                noFriendsLabel.enabled = loadedFriends.Count == 0;
            },
            new FriendsRequest(AccountState.User.Id),
            (code) => 
            {
                OperationErrorHandler.MessagePopupWithScreenBack(code);
            }
        );
    }

    void LoadPending()
    {
        // The list is replaced before the request is sent, so a GetData call for the Pending tab
        // returns nothing until the response fills it.
        loadedPending = new List<object>();

        CustomNetwork.Operations.FriendsOp.SendRequest(
            (response) =>
            {
                // Friends are only counted here, not listed, so loadedFriends keeps its previous
                // contents.
                friendCount = 0;
                IEnumerable<FriendRelationDTO> list = response.GetList();
                foreach (var relation in list)
                {
                    if (relation.Status == (byte)FriendStatus.Pending)
                    {
                        loadedPending.Add(new FriendWrapper(relation));
                    }
                    else if (relation.GetFriendInfo() != null && relation.Status == (byte)FriendStatus.Accepted)
                    {
                        friendCount++;
                    }
                }
                pendingCount = loadedPending.Count;

                Singleton<PopupSystem>.Instance.HideLoadingAnimation(-0.001f);

                base.Init();
                ResetData(false);
                TableDataReceived(loadedPending);
                UpdateTabs();

                // The empty-list label belongs only to the Friends tab and is hidden on Pending.
                noFriendsLabel.enabled = false;
            },
            new FriendsRequest(AccountState.User.Id),
            (code) => 
            {
                OperationErrorHandler.SimpleMessageShowPopup(code);
            }
        );
    }

    // Called from NGUI
    public void FetchFacebook()
    {
        CredentialsManager.Invite(Common.Types.LoginInfoKind.Facebook, (result) =>
        {
            if (result)
            {
                Obravel.Logger.Log.i("Invite succeed");
            }
            else
            {
                Obravel.Logger.Log.e("Invite failed");
            }
        });
    }

    private void ReceiveFacebook(Dictionary<string,string> result)
    {
        // Only the dictionary keys are sent to the server; the values are not used.
        List<string> ids = new List<string>();
        foreach (string key in result.Keys)
        {
            ids.Add(key);
        }

        CustomNetwork.Operations.UpdateFriendsFromSocialOp.SendRequest(
            (UpdateFriendsFromSocialResponse response) =>
            {
                LoadFriends();
            },
            new UpdateFriendsFromSocialRequest(Common.Types.LoginInfoKind.Facebook, ids.ToArray()),
            (code) => 
            {
                OperationErrorHandler.SimpleMessageShowPopup(code);
            });
    }

    void ExpandDrawer(FriendItem f)
    {
        // The open animation replays only when the clicked relation is a different object from the
        // current selection, so clicking the selected friend again leaves the drawer as it is.
        if (selectedFriend == null || f.GetRelation() != selectedFriend.dto)
        {
            panelCollapser.ResetToBeginning();
            panelCollapser.PlayForward();
            panelAlpha.ResetToBeginning();
            panelAlpha.PlayForward();

            if (f.GetRelation() != null && f.GetRelation().GetFriendInfo() != null)
            {
                friendName.text = f.GetRelation().GetFriendInfo().ManagerName.UppercaseFirst();
            }
        }
    }

    void HideDrawer()
    {
        // Reversing both tweens collapses and fades out the drawer.
        panelCollapser.PlayReverse();
        panelAlpha.PlayReverse();
    }

    public override void RefreshScreen()
    {
        NavigationPanelHelper.ChangeCrossPanelTitle(I2.Loc.ScriptLocalization.Screens_Titles.friends);
    }

    public override void GetData(int startPlace, int count, Action<List<object>> receivedCallback)
    {
        gotAllTheData = false;

        List<object> data = new List<object>();
        // Any tab other than Pending reads loadedFriends. For example, on the Pending tab with 3
        // pending relations, startPlace 0 and count 10 returns those 3.
        List<object> loaded = tabsPanel.CurrentSelectedTab == (int)FriendTabs.Pending ? loadedPending : loadedFriends;
        for (int i = startPlace; i < startPlace + count; i++)
        {
            if (loaded.Count > i)
            {
                data.Add(loaded[i]);
            }
        }
        receivedCallback(data);
    }

    public void ShowAddByID()
    {
        addByID.SetActive(true);
    }

    public void HideAddByID()
    {
        addByID.SetActive(false);
    }

    public void AddByID()
    {
        int id;
        // If parsing fails, id stays 0 and the request is still sent with 0; for example, "abc" or
        // a value outside the Int32 range becomes 0.
        Int32.TryParse(idField.value, out id);

        CustomNetwork.Operations.FriendsRequestOp.SendRequest(
            (FriendsRequestResponse response) =>
            {
                Singleton<PopupSystem>.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.Screens_Popup.friends_requestSent, () =>
                    {
                        HideAddByID();
                        // The pending list is reloaded after the popup only when that tab is open;
                        // the Friends tab is left as it is.
                        if (tabsPanel.CurrentSelectedTab == (int)FriendTabs.Pending)
                            LoadPending();
                    });
            },
            new FriendsRequestRequest(Convert.ToInt64(id)),
            (code) => 
            {
                OperationErrorHandler.SimpleMessageShowPopup(code);
            }
        );
    }
}
