/*
 * Shows one bank shop offer and starts buying it. Init reads the offer from one of two storage
 * grids, depending on whether it is an in-app purchase, and fills the labels and portrait. It also
 * keeps the offer id and that flag, which OnBuy later uses to choose its path. An in-app offer
 * goes through the store purchase tool. Any other offer is first checked against the user's
 * resources, then confirmed in a popup and sent to the server as a buy request.
 */
using System;
using Common.Models.StorageModels;
using Common.Operations;
using Common.Operations.RequestAndResponse;
using Common.Types;
using Common.Models.StorageModels.GridStorageItems;
using I2.Loc;
using UnityEngine;
using Obravel.Common;
public class ShopBankItemInfo : MMAScreen, AnimationListener
{
    [SerializeField]
    private UILabel ItemName;

    [SerializeField]
    private UILabel ItemDescription;

    [SerializeField]
    private UILabel WhatYouGet;

    [SerializeField]
    private UILabel ItemCost;

    [SerializeField]
    private UISprite portrait;

    /// <summary>
    /// Set by Init and read again by OnBuy, so Init must run before the buy button is used.
    /// </summary>
    byte PurchaseItemID;
    bool isIap;

    public void Init(byte purchaseItemID, bool iap)
    {
        isIap = iap;
        this.PurchaseItemID = purchaseItemID;
        ItemIdCount itemCount = new ItemIdCount();
        // The sprite name is this prefix, then "Credits" or "Cash", then the id; for example,
        // in-app id 3 gives "SmallSelect_Credits3".
        string atlasName = "SmallSelect_";
        if (iap)
        {
            Common.Models.StorageModels.GridStorageItems.PurchasesGRSI bankItem = Obravel.Storage.Storage.GetGrid<PurchasesGSI>().Get(purchaseItemID);
            ItemName.text = bankItem.DisplayName;
            ItemCost.text = bankItem.PriceStr + "$";
            atlasName += "Credits";
            // In-app offers report their credits from the second resource entry, while cash offers
            // below use the first.
            itemCount = bankItem.Resources[1];

            WhatYouGet.text = string.Format(ScriptLocalization.Game_Common.credits, Util.BigNumberCommas(itemCount.Count));
        }
        else
        {
            BankItemGRSI bankItem = Obravel.Storage.Storage.GetGrid<BankItemGSI>().Get(purchaseItemID);
            ItemName.text = bankItem.Name;

            // Only the count of the first price entry is shown, with no currency sign, unlike the
            // in-app price above.
            ItemCost.text = bankItem.Price[0].Count.ToString();
            atlasName += "Cash";
            itemCount = bankItem.Resources[0];

            WhatYouGet.text = string.Format(ScriptLocalization.Game_Common.cash, Util.BigNumberCommas(itemCount.Count));
        }
        atlasName += purchaseItemID.ToString();
        portrait.spriteName = atlasName;
        // Resizes the widget to the chosen sprite's own dimensions, since sprites differ per
        // offer.
        portrait.MakePixelPerfect();
        
        // Called after the labels are filled, so the navigation title is set for this screen.
        RefreshScreen();
    }

    public void OnBuy()
    {
        if (isIap)
        {
            string id = Obravel.Storage.Storage.GetGrid<PurchasesGSI>().Get(PurchaseItemID).InAppId;
            // The grid's in-app id is expanded to the full store product id; success shows a
            // purchase message, and a failure code goes to the shared error popup.
            Singleton<PurchasesTool>.Instance.BuyProduct(Singleton<PurchasesTool>.Instance.GetFullProductBundleID(id), BuyStoreResponseSucceed,
                code =>
                {
                    OperationErrorHandler.SimpleMessageShowPopup(code);
                });
        }
        else
        {
            // Affordability is checked on the client before any request, so an unaffordable offer
            // never reaches the confirmation popup.
            if (AccountState.User.CanBuy(Obravel.Storage.Storage.GetGrid<BankItemGSI>().Get(PurchaseItemID).Price))
            {
                Singleton<PopupSystem>.Instance.ShowConfirmationPopup(ScriptLocalization.Screens_Popup.purchase_confirm,
                        () =>
                        {
                            // The server request is sent only after the user confirms; its success
                            // callback does nothing here, and failures show the error popup.
                            CustomNetwork.Operations.BuyBankItemOp.SendRequest(response =>
                            {

                            },
                            new BuyBankItemRequest(this.PurchaseItemID),
                            code =>
                            {
                                OperationErrorHandler.SimpleMessageShowPopup(code);
                            });
                        }
                        , null, false, true);
            }
            else
            {
                Singleton<PopupSystem>.Instance.ShowMessagePopup(string.Format(ScriptLocalization.Screens_Popup.purchase_noCash,
                    Obravel.Storage.Storage.GetGrid<BankItemGSI>().Get(PurchaseItemID).Name));
            }
        }
    }

    void BuyStoreResponseSucceed()
    {
        Singleton<PopupSystem>.Instance.ShowMessagePopup(string.Format(ScriptLocalization.Screens_Popup.purchase_succeed));
    }

    public void OnCancel()
    {
        // Leaves this screen by reopening the previous one.
        Singleton<ScreensManager>.Instance.OpenPreviousBundleScreen(true);
    }

    void BuyComplete()
    {
        Singleton<PopupSystem>.Instance.HideLoadingAnimation();
        Singleton<PopupSystem>.Instance.ShowMessagePopup(string.Format(ScriptLocalization.Screens_Popup.purchase_succeed,
            !isIap ? Obravel.Storage.Storage.GetGrid<BankItemGSI>().Get(PurchaseItemID).Name : Obravel.Storage.Storage.GetGrid<PurchasesGSI>().Get(PurchaseItemID).DisplayName));
    }


    void BuyError(string error, string message)
    {
        Singleton<PopupSystem>.Instance.HideLoadingAnimation();
        Singleton<PopupSystem>.Instance.ShowMessagePopup(string.Format(ScriptLocalization.Screens_Popup.game_error, error));
    }


    public override void RefreshScreen()
    {
        base.RefreshScreen();
        NavigationPanelHelper.ChangeCrossPanelTitle(ScriptLocalization.Screens_Titles.information, true);
    }

    #region Animation Listeners
    public void AnimationFinished(string _name)
    {
        // Only the button-release animation starts the dissipate transition; other finished
        // animations are ignored.
        if (_name.Equals("ButtonReleased"))
        {
            this.GetComponent<Animator>().SetTrigger("dissipate");
        }
    }
    #endregion
}
