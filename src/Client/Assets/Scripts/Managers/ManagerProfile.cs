/*
 * Shows a popup with another manager's profile. Init requests the profile for a user id, fills the
 * labels and sprites from the reply, and then toggles the alpha tween. A failed request shows an
 * error popup and passes a callback that destroys this object. AddFriend reuses the id stored by
 * Init, so Init must run first.
 */
using Common.Operations.RequestAndResponse;
using I2.Loc;
using UnityEngine;
using Obravel.Operations.CustomOperations;

public class ManagerProfile : MonoBehaviour
{
    [SerializeField] private UILabel managerNameLabel;
    [SerializeField] private UILabel gymNameLabel;
    [SerializeField] private UILabel currentRankLabel;
    [SerializeField] private UILabel bestRankLabel;
    [SerializeField] private UILabel cashLabel;
    [SerializeField] private UILabel prestigeLabel;
    [SerializeField] private UILabel membersLabel;
    [SerializeField] private UILabel fightersLabel;
    [SerializeField] private UISprite flag;
    [SerializeField] private UISprite gymType;
    [SerializeField] private TweenAlpha alphaTween;

    private long id;
    private ManagerProfileInfoResponse managerProfileResponse;

    public void Init(long userID)
    {
        id = userID;

        CustomNetwork.Operations.ManagerProfileInfoOp.SendRequest(
            new OperationResponseHandler<ManagerProfileInfoResponse>((response) =>
            {
                // The reply arrives asynchronously, so if the object compares null by then,
                // nothing is filled.
                if (gameObject == null)
                    return;


                this.managerProfileResponse = response;
                managerNameLabel.text = Util.UppercaseFirst(response.ManagerName);
                gymNameLabel.text = Util.UppercaseFirst(response.GymName);
                // Negative trophies display as 0; for example, -5 shows "0".
                currentRankLabel.text = Mathf.Max(0, response.Trophies).ToString();
                // The best rank is wrapped in parentheses: 1200 shows "(1200)".
                bestRankLabel.text = string.Format("({0})", response.MaxTrophies);
                cashLabel.text = response.Cash.ToString();
                prestigeLabel.text = response.Prestige.ToString();
                membersLabel.text = response.Members.ToString();
                fightersLabel.text = response.Fighters.ToString();
                flag.spriteName = Singleton<Assets.Common.Helpers.FighterHelper>.Instance.GetFlagSpriteName((byte)response.Nationality);
                // The sprite name is this prefix followed by the text of GymType.
                gymType.spriteName = "GymPreRenders_" + response.GymType;
                // The tween is toggled only after every field is set.
                alphaTween.Toggle();
            }),
            new ManagerProfileInfoRequest(userID),
            new FailCallback((errorCode) =>
            {
                OperationErrorHandler.SimpleMessageShowPopup(errorCode, () => { Destroy(gameObject); });
            }));
    }

    public void VisitPressed()
    {
        Singleton<PopupSystem>.Instance.ShowMessagePopup(ScriptLocalization.Screens_ManagerProfile.visitNotComplete, null);
    }

    public void BackgroundPressed()
    {
        Destroy(gameObject);
    }

    public void AddFriend()
    {
        // Sends a friend request for the id set by Init. Success shows a confirmation popup, and
        // failure shows an error popup with no follow-up action.
        CustomNetwork.Operations.FriendsRequestOp.SendRequest(
            new OperationResponseHandler<Common.Operations.RequestAndResponse.FriendsRequestResponse>((response) =>
            {
                Singleton<PopupSystem>.Instance.ShowMessagePopup(ScriptLocalization.Screens_Popup.friends_requestSent, null);
            }),
            new Common.Operations.RequestAndResponse.FriendsRequestRequest(id),
            new FailCallback((errorCode) =>
            {
                OperationErrorHandler.SimpleMessageShowPopup(errorCode, null);
            }));
    }
}
