/*
 * Shows a chat history in an infinite table and lets the user send, receive and mute messages.
 * Init requests the history from the server, sorts it oldest first by Created and only then
 * initialises the base table, which pulls rows through GetData. Live messages arrive through a
 * CHAT_RECEIVED subscription made in Init and removed in Close, and each one is appended as a
 * single row. Muting is kept locally as a list of user IDs and applied to both the displayed and
 * the cached chat items.
 */
using System;
using UnityEngine;

using System.Collections.Generic;
using Obravel.Operations.CustomOperations;
using Common.Operations.DataTransferObjects;
using Common.Operations.RequestAndResponse;

public class ChatScreen : InfiniteTableScreen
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
    private UITable theTable;
    [SerializeField]
    private UIScrollView scrollView;
    [SerializeField]
    private GameObject chatItemPrefab;
    [SerializeField]
    private UIPanel inputPanel;
    [SerializeField]
    private UIInput textField;
    [SerializeField]
    private UIInput writeButtonField;
    [SerializeField]
    private UIWidget chatCache;
    [SerializeField]
    private int maxMessages;
    [SerializeField]
    private UILabel scrollUpLabel;

    /// <summary>
    /// IDs currently muted on this screen; UserMuted checks Contains before adding, so an ID
    /// appears at most once.
    /// </summary>
    private List<long> mutedIDs;

    private long selectedUser;

    private bool inputActive;

    private List<ChatItem> cachedChats;
    private List<ChatItem> displayedChats;

    private List<ChatMessageDTO> loadedChats;

    public override void Init()
    {
        // The history request is asynchronous, so the table is built later in its response
        // callback rather than in Init itself.
        LoadChats();

        yourID.text = string.Format(I2.Loc.ScriptLocalization.Game_Social.yourID, AccountState.User.Id);
        inputActive = inputPanel.gameObject.activeInHierarchy;

        cachedChats = new List<ChatItem>();
        displayedChats = new List<ChatItem>();
        mutedIDs = new List<long>();

        scrollView.verticalScrollBar.value = 0f;

        CustomNetwork.AddEventSubscription(CustomEventCode.CHAT_RECEIVED, LoadChatMessage);
    }

    public override void Close()
    {
        CustomNetwork.UnsubscribeEvent(CustomEventCode.CHAT_RECEIVED, LoadChatMessage);
        base.Close();
    }

    void LoadChats()
    {
        Singleton<PopupSystem>.Instance.ShowLoadingAnimation();

        ChatHistoryRequest chatHistoryRequest = new ChatHistoryRequest();
        CustomNetwork.Operations.ChatHistoryOp.SendRequest(
            (response) => 
            {
                Singleton<PopupSystem>.Instance.HideLoadingAnimation(0.1f);

                // If the screen was closed before the response arrived, the table is not built;
                // the loading animation has already been hidden above.
                if (!isOpen) return;


                loadedChats = new List<ChatMessageDTO>();
                loadedChats.AddRange(response.GetHistory());
                // Ascending order by Created puts the oldest message at index 0, so MoveToBottom
                // shows the newest one.
                loadedChats.Sort(delegate(ChatMessageDTO a, ChatMessageDTO b)
                {
                    return SortByTimeSent(a, b);
                });
                // The base table is initialised only here, after loadedChats is filled, because
                // GetData reads from loadedChats.
                base.Init();

                this.chatviewManager.MoveToBottom();

                Singleton<PopupSystem>.Instance.HideLoadingAnimation(0.1f);
            },
            chatHistoryRequest,
            (code) => 
            {
                OperationErrorHandler.MessagePopupWithScreenBack(code);
            }
        );
    }

    /// <summary>
    /// Turns the event parameters into one ChatMessageDTO and appends it as a single row.
    /// gotAllTheData is cleared first so the table accepts the new row.
    /// </summary>
    void LoadChatMessage(Dictionary<byte, object> parameters)
    {
        ChatMessageDTO result = parameters.ToDTO<ChatMessageDTO>();

        gotAllTheData = false;
        TableDataReceived(new List<object>() { result }, false);

        // The view scrolls to the bottom only when the last item is reported visible, so a user
        // reading older messages keeps their place.
        if (chatviewManager.LastItemVisible())
           this.chatviewManager.MoveToBottom(false);
    }

    int SortByTimeSent(ChatMessageDTO a, ChatMessageDTO b)
    {
        // Negative when a was created earlier, which gives the oldest-first order.
        return a.Created.CompareTo(b.Created);
    }

    private void UserClicked(LoopBaseItem lbi)
    {
        panelCollapser.ResetToBeginning();
        panelCollapser.PlayForward();
        panelAlpha.ResetToBeginning();
        panelAlpha.PlayForward();
    }

    public void ChannelToggle()
    {
        Singleton<PopupSystem>.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.Screens_ChatScreen.onlyGlobal);
    }

    /// <summary>
    /// Toggles muting for the author of the clicked item. The first call mutes every displayed and
    /// cached item from that user and records the ID. A second call removes the ID and redraws
    /// those items with UpdateContent.
    /// </summary>
    void UserMuted(LoopBaseItem lbi)
    {
        ChatItem item = (ChatItem)lbi;
        long userID = item.GetData().UserId;

        if (!mutedIDs.Contains(userID))
        {
            foreach (ChatItem chat in displayedChats)
            {
                if (chat.GetData().UserId == userID)
                {
                    chat.Mute();
                }
            }
            foreach (ChatItem chat in cachedChats)
            {
                if (chat.GetData().UserId == userID)
                {
                    chat.Mute();
                }
            }
            mutedIDs.Add(userID);
        }
        else
        {
            mutedIDs.Remove(userID);
            foreach (ChatItem chat in displayedChats)
            {
                if (chat.GetData().UserId == userID)
                {
                    chat.UpdateContent();
                }
            }

            foreach (ChatItem chat in cachedChats)
            {
                if (chat.GetData().UserId == userID)
                {
                    chat.UpdateContent();
                }
            }
        }
    }

    public override void RefreshScreen()
    {
        NavigationPanelHelper.ChangeCrossPanelTitle(I2.Loc.ScriptLocalization.Screens_Titles.chat);
    }

    public override void GetData(int startPlace, int count, Action<List<object>, bool> receivedCallback)
    {
        // Pages through loadedChats and skips indices past the end. For example, with 30 chats,
        // startPlace 25 and count 10 returns the five items at indices 25 to 29.
        gotAllTheData = false;

        List<object> data = new List<object>();
        for (int i = startPlace; i < startPlace + count; i++)
        {
            if (loadedChats.Count > i)
            {
                data.Add(loadedChats[i]);
            }
        }
        receivedCallback(data, false);
    }

    public void ToggleChatInput()
    {
        
    }

    public void InputChatData()
    {
        // Text of length zero or one is not sent.
        if (textField.label.text.Length <= 1)
            return;

        // The success response is ignored, and nothing is added to the table here.
        OperationResponseHandler<ChatSendResponse> response = (a) => { };
        byte[] message = System.Text.Encoding.UTF8.GetBytes(textField.label.text);
        CustomNetwork.Operations.ChatSendOp.SendRequest(
            response,
            new ChatSendRequest(message),
            (code) => 
            {
                OperationErrorHandler.SimpleMessageShowPopup(code);
            }
        );
        // The field is cleared as soon as the request is sent, without waiting for its result.
        writeButtonField.value = string.Empty;
    }
}
