/*
 * Drives one gym facility card in the shop grid: Init fills the name, price, preview sprite and
 * owned label, then locks the card when it is not owned and the user's popularity count is below
 * the prestige it needs. A locked card is greyed, hides its price, shows the required prestige if
 * that label exists, and ignores clicks; an unlocked card passes itself to the supplied click
 * action. Select and Unselect only swap the owned label text and the tick.
 */
using UnityEngine;
using Common.Models.StorageModels.GridStorageItems;
using System;
using Assets.Scripts;
using I2.Loc;
using Common.Models;

public class FacilityDataElement : GridItem
{
    public GymTypeGRSI gymData;
    [SerializeField]
    UILabel name;
    [SerializeField]
    UISprite background;
    [SerializeField]
    UISprite nameBackground;
    [SerializeField]
    GameObject CostPurchaseAnchor;
    [SerializeField]
    UISprite iconDisplay;
    [SerializeField]
    UISprite ownedTick;
    [SerializeField]
    UILabel ownedActiveLabel;
    [SerializeField]
    UILabel lockedPrestigeRecuired;
    [SerializeField]
    UISprite splashImage;
    /// <summary>
    /// Set only inside CheckLocked and never cleared.
    /// </summary>
    bool isLocked = false;

    public byte gymTypeGRSIkey;
    Action<FacilityDataElement> ClickAction;

    /// <summary>
    /// The price is drawn only for facilities not yet owned; the preview sprite name is built from
    /// the id, so id 3 looks up "GymPreRenders_3" in the given atlas.
    /// </summary>
    public void Init(GymTypeGRSI gymDataOb, UIAtlas atlas ,byte id, Action<FacilityDataElement> clickAction, bool _owned = false)
    {
        gameObject.name = "ShopGym_" + gymDataOb.Name;
        gymTypeGRSIkey = id;
        this.ClickAction = clickAction;
        
        name.gameObject.SetActive(true);

        // The owned label stays hidden for cards not owned, so Select and Unselect change text
        // that is only visible on owned cards.
        ownedActiveLabel.enabled = _owned;
        name.text = gymDataOb.Name;


        if (!_owned)
        {
            ScreenElementsHelper.GetCurrencyPriceObject(gymDataOb.GetGold(gymDataOb.Price), gymDataOb.GetTokens(gymDataOb.Price), CostPurchaseAnchor, Color.white, false);
        }
        gymData = gymDataOb;
        iconDisplay.atlas = atlas;
        iconDisplay.spriteName = "GymPreRenders_" + id;
        iconDisplay.MakePixelPerfect();
        var prestigeRecuired = gymDataOb.PrestigeToUnlock;
        CheckLocked(prestigeRecuired, _owned);
    }

    public void Select()
    {
        ownedActiveLabel.text = ScriptLocalization.Game_Gym.active;
        ownedTick.enabled = true;
    }

    public void Unselect()
    {
        ownedActiveLabel.text = ScriptLocalization.Game_Gym.owned;
        ownedTick.enabled = false;
    }

    public void OnClickItem()
    {
        if (!isLocked)
        {
            if (ClickAction != null)
                ClickAction(this);
        }
    }

    /// <summary>
    /// The prestige label is hidden first and shown again only on the locked path. Example:
    /// required 5000 and a popularity count of 4200 lock the card and show 5,000.
    /// </summary>
    void CheckLocked(int prestigeRecuired, bool isFacilityOwned)
    {
        if (lockedPrestigeRecuired != null)
        {
            lockedPrestigeRecuired.gameObject.SetActive(false);
        }
        if (!isFacilityOwned && AccountState.User.Popularity.Count < prestigeRecuired)
        {
            isLocked = true;
            name.text = ScriptLocalization.Game_Common.locked;
            CostPurchaseAnchor.SetActive(false);
            background.color = new Color32(100, 100, 100, 255);
            nameBackground.color = new Color32(100, 100, 100, 255);
            iconDisplay.color = new Color32(75, 75, 75, 255);
            splashImage.color = new Color32(100, 100, 100, 255);

            if (lockedPrestigeRecuired != null)
            {
                lockedPrestigeRecuired.text = Util.BigNumberCommas(prestigeRecuired);
                lockedPrestigeRecuired.gameObject.SetActive(true);
            }
        }
    }
}
