/*
 * Draws one chat message in a looping list from a ChatMessageDTO. UpdateData stores the message
 * and fills the labels. Names and text are passed through the bad-word filter. The name color
 * comes from an explicit packed color, or else from the author's authorization level. Clicking
 * opens the sender's profile. Mute and ExpandItem change only what is displayed, not the stored
 * message.
 */
using UnityEngine;
using Common.Operations.DataTransferObjects;
using Common.Helpers;


public class ChatItem : LoopBaseItem {
    [SerializeField]
    UILabel managerName;
    [SerializeField]
    UILabel gymName;
    [SerializeField]
    UILabel timeSince;
    [SerializeField]
    UILabel messageText;
    [SerializeField]
    UISprite background;
    [SerializeField]
    UISprite muteIcon;
    [SerializeField]
    UISprite unmuteIcon;
    [SerializeField]
    GameObject managerProfilePrefab;
    [SerializeField]
    UITexture portrait;
    [SerializeField]
    GameObject expandBtn;

    ChatMessageDTO data;

    public override void UpdateData(object updateData) {
        data = (ChatMessageDTO)updateData;
        UpdateContent();
    }

    public void UpdateContent() {
        // The name is filtered for bad words first, then its first letter is uppercased.
        managerName.text = Util.UppercaseFirst(StringHelper.FilterBadWords(data.ManagerName));
        UpdateNameColor();
        gymName.text = Util.UppercaseFirst(StringHelper.FilterBadWords(data.GymName));
        // Elapsed time is CustomDate.Now minus the message's Created value, formatted by
        // IntToTimeString.
        timeSince.text = Util.IntToTimeString(Obravel.Common.CustomDate.Now - data.Created, 3) + " ago";
        // The message arrives as bytes and is decoded as UTF-8 before filtering.
        messageText.text = StringHelper.FilterBadWords(System.Text.Encoding.UTF8.GetString(data.MessageBytes));
    }

    public void ExpandItem() {
        // A max line count of 0 lifts the line limit. The table then repositions so the rows below
        // move down, and the expand button is hidden.
        messageText.maxLineCount = 0;
        GetComponentInParent<UITable>().Reposition();
        expandBtn.SetActive(false);
    }

    void UpdateNameColor() {
        if (data.NameColor != null) {
            // NameColor packs the color as 0xRRGGBB. For 0x3366FF this gives r = 51, g = 102 and b
            // = 255. Alpha is always 255, and bits above the low 24 are dropped.
            byte r = (byte)((data.NameColor >> 16) & 0xFF);
            byte g = (byte)((data.NameColor >> 8) & 0xFF);
            byte b = (byte)(data.NameColor & 0xFF);

            managerName.color = new Color32 (r, g, b, 0xFF);
            gymName.color = new Color32 (r, g, b, 0xFF);
        } else {
            // Without an explicit color, levels 3, 2 and 1 get the developer, admin and moderator
            // colors, and any other level gets the normal color.
            switch(data.AuthorizationLevel) {
                case 3:
                    managerName.color = Assets.Common.Helpers.DefaultNameColors.Developer;
                    gymName.color = Assets.Common.Helpers.DefaultNameColors.Developer;
                    break;
                case 2:
                    managerName.color = Assets.Common.Helpers.DefaultNameColors.Admin;
                    gymName.color = Assets.Common.Helpers.DefaultNameColors.Admin;
                    break;
                case 1:
                    managerName.color = Assets.Common.Helpers.DefaultNameColors.Moderator;
                    gymName.color = Assets.Common.Helpers.DefaultNameColors.Moderator;
                    break;
                default:
                    managerName.color = Assets.Common.Helpers.DefaultNameColors.Normal;
                    gymName.color = Assets.Common.Helpers.DefaultNameColors.Normal;
                    break;
            }
        }
    }

    public long GetSender() {
        return data.UserId;
    }

    public void OnClick() {
        // The profile is created under the UI root and opened for this message's sender.
        NGUITools.AddChild(Singleton<ScreensManager>.Instance.UIRoot, managerProfilePrefab)
            .GetComponent<ManagerProfile>().Init(data.UserId);
    }

    public void OnMute() {
    }

    public void Mute() {
        // The stored message is not touched, so a later UpdateData brings back the text and gym
        // name, but not the portrait or the icon states.
        messageText.text = "*mumbles inaudibly*";
        gymName.text = string.Empty;
        portrait.mainTexture = null;
        muteIcon.enabled = false;
        unmuteIcon.enabled = true;

        expandBtn.gameObject.SetActive(false);
    }

    public void TimingRelay() {
    }

    public ChatMessageDTO GetData() {
        return data;
    }
}
