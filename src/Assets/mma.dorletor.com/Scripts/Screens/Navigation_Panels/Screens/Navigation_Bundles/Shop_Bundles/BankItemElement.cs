/*
 * Fills a shop grid cell for one bank offer: the iap flag picks which storage grid the byte id is
 * looked up in, and with it the labels and the icon name. A click passes the element and that same
 * flag back to the owner's callback.
 */
using System;
using Common.Models.StorageModels.GridStorageItems;
using UnityEngine;
using Obravel.Storage;

// A bank offer of the shop: an in-app purchase of credits or cash bought with credits.
public class BankItemElement : GridItem
{
    [SerializeField]
    private UILabel nameLabel;

    [SerializeField]
    private UILabel priceLabel;

    [SerializeField]
    private UISprite icon;

    private bool isIap;
    private Action<BankItemElement, bool> onClick;

    public byte PurchaseItemID { get; private set; }

    public void Init(byte purchaseItemID, Action<BankItemElement, bool> onClick, bool iap, float textureScale, UIAtlas atlas)
    {
        PurchaseItemID = purchaseItemID;
        this.onClick = onClick;
        isIap = iap;

        string spriteName = "SmallSelect_";
        if (iap)
        {
            PurchasesGRSI bankItem = Storage.GetGrid<PurchasesGSI>().Get(purchaseItemID);
            nameLabel.text = bankItem.DisplayName;
            priceLabel.text = bankItem.PriceStr + "$";
            spriteName += "Credits";
        }
        else
        {
            BankItemGRSI bankItem = Storage.GetGrid<BankItemGSI>().Get(purchaseItemID);
            nameLabel.text = bankItem.Name;
            priceLabel.text = bankItem.Price[0].Count.ToString();
            spriteName += "Cash";
        }

        if (atlas != null)
        {
            icon.atlas = atlas;
        }
        // For example, an in-app offer with id 3 gets the sprite SmallSelect_Credits3, and a bank
        // offer with id 3 gets SmallSelect_Cash3.
        icon.spriteName = spriteName + purchaseItemID;
        icon.MakePixelPerfect();
        // The scale multiplies whatever size MakePixelPerfect leaves, and the int casts truncate:
        // a 64x45 icon at scale 1.5 becomes 96x67.
        icon.width = (int)(icon.width * textureScale);
        icon.height = (int)(icon.height * textureScale);
    }

    void OnClick()
    {
        if (onClick != null)
        {
            onClick(this, isIap);
        }
    }
}
