/*
 * Fills one campaign opponent tile with the fighter's name, face icon and reward amounts decoded
 * from the fighter's reward bytes. It also shows visuals for the beaten, free or locked state.
 * Clicks are passed back through the callback given to Init, with this item as the argument.
 */
using UnityEngine;
using Obravel.Operations;
using Obravel.Extentions;
using System;

using Obravel.Common;
using Common.Operations.DataTransferObjects;
using Common.Operations.Enums;
using Common.Helpers;


public class CampaignItem : GridItem {

    [SerializeField] private UILabel name;
    [SerializeField] private UILabel priceGold;
    [SerializeField] private UILabel pricePopularity;
    [SerializeField] private UILabel priceCredits;

    [SerializeField] private GameObject priceGoldObject;
    [SerializeField] private GameObject pricePopularityObject;
    [SerializeField] private GameObject priceCreditsObject;

    [SerializeField] private UISprite background;
    [SerializeField] private UISprite nameBackground;
    [SerializeField] private GameObject DollarsCenterTransform;

    [SerializeField] private UITexture iconDisplay;
    [SerializeField] private GameObject chains;
    [SerializeField] private GameObject star;
    [SerializeField] private UIWidget alphaContainer;
    [SerializeField] private GameObject glow;

    [SerializeField] private GameObject CostPurchaseAnchor;

    /// <summary>
    /// The state passed to Init chooses which overlay is shown.
    /// </summary>
    public enum CampaignAIstate {BEATEN, FREE, LOCKED}

    private System.Action<CampaignItem> ClickAction;
    public FacilityData facilityData;
    public CampaignFighterInfo fighter;

    public bool isBoss;
    
    public void Init(CampaignFighterInfo f, System.Action<CampaignItem> clickAction, CampaignAIstate _state, bool nextUp, bool _boss)
    {
        isBoss = _boss;

        ClickAction = clickAction;

        name.gameObject.SetActive(true);

        name.text = f.GetDTO ().Info.GetFighterInfo ().GetFullname ();

        // nextUp controls only the glow.
        glow.SetActive(nextUp);

        var p = CampaignHelper.ReadRewardData(f.GetDTO().RewardBytes);

        // Reward keys are compared with the enum values as ints, and unknown types are ignored.
        // Each known type turns its price object on; Init never turns these off.
        foreach(var e in p) 
        {
            switch(e.Key)
            {
                case ((int)CampaignRewardTypeEnum.GOLD):
                    priceGoldObject.SetActive(true);
                    priceGold.text = e.Value.ToString();
                    break;

                case ((int)CampaignRewardTypeEnum.CREDITS):
                    priceCreditsObject.SetActive(true);
                    priceCredits.text = e.Value.ToString();
                    break;

                case ((int)CampaignRewardTypeEnum.POPULARITY):
                    pricePopularityObject.SetActive(true);
                    pricePopularity.text = e.Value.ToString();
                    break;

                default:
                    break;
            }
        }

        fighter = f;

        iconDisplay.mainTexture = Singleton<IconManager>.Instance.GetIcon(IconType.FighterFace, f.GetDTO().Id);

        // LOCKED hides the real name and icon, replacing the name with the localized locked text
        // and drawing the icon in black. BEATEN and LOCKED both dim the tile to half alpha.
        switch(_state)
        {
            case CampaignAIstate.BEATEN: star.SetActive(true);
                                         alphaContainer.alpha = 0.5f;
                                         break;

            case CampaignAIstate.FREE:   CostPurchaseAnchor.SetActive(true);
                                         break;

            case CampaignAIstate.LOCKED: chains.SetActive(true);
                                         iconDisplay.color = Color.black;
                                         name.text = I2.Loc.ScriptLocalization.Game_Common.locked;
                                         alphaContainer.alpha = 0.5f;
                                         break;

            default: break;
        }

        // Every tile gets the same UI depth of 2.
        this.GetComponent<UIWidget>().depth = 2;
    }

    public void SetAnimSpeed(float speed)
    {
        this.GetComponent<Animator>().speed = speed;
    }

    /// <summary>
    /// Does nothing if Init has not supplied a callback.
    /// </summary>
    public void OnClickItem()
    {
        if (ClickAction != null) ClickAction(this);
    }
}
