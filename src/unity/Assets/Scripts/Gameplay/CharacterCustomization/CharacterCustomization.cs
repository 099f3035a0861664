/*
 * Screen for editing a fighter's name, gender, skin, hair and beard, with a rotating 3D preview.
 * Init reads option limits from storage grids and shows a popup for choosing an existing roster
 * fighter (SetExisting) or a new one (SetNew). Both paths end in LoadInFighter, which builds the
 * model, captures the starting appearance and renders it. Every change then goes through
 * RefreshAppearance, which rebuilds the model from five bytes and recomputes the cost label.
 * SaveFighterAppearance checks the name and sends the update, and SaveCoroutine then refreshes the
 * fighter and either returns to the main screen, opens point distribution or recruits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.User;
using Common.Enums;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations.DataTransferObjects;
using Common.Operations.RequestAndResponse;
using I2.Loc;
using Obravel.Operations.CustomOperations;
using UnityEngine;
using Obravel.Logger;
using Obravel.Storage;

public class CharacterCustomization : MMAScreen
{
    [SerializeField]
    private UIInput firstNameInput, lastNameInput;

    private CustomFighter model;
    [SerializeField] private Cubemap customCubemap;
    [SerializeField]
    private Texture customFogMask;
    [SerializeField]
    private UILabel nameLabel;
    [SerializeField]
    private UIPanel everything;
    [SerializeField]
    private UILabel buttonLabel;
    [SerializeField]
    private UIProgressBar hairColorBar;
    [SerializeField]
    private UIProgressBar beardColorBar;
    [SerializeField]
    private UISprite hairColorIndicator;
    [SerializeField]
    private UISprite beardColorIndicator;
    [SerializeField]
    private GameObject beardOptions;
    [SerializeField]
    private GameObject oldNewPopup;
    [SerializeField]
    private Transform avatarAnchor;
    [SerializeField]
    private GameObject revertButton;
    
    /// <summary>
    /// Current selection. Skin runs from 1 to skinColorMax; the other indices run from 0 to their
    /// max inclusive.
    /// </summary>
    private byte hairIndex, beardIndex, hairColorIndex, beardColorIndex, skinColorIndex;
    /// <summary>
    /// Set in Init from storage. Hair, beard and colour maxima are the highest valid index, while
    /// skinColorMax is the number of skin types.
    /// </summary>
    private byte hairMax, beardMax, hairColorMax, beardColorMax, skinColorMax;
    /// <summary>
    /// Names placed in the inputs on load; NameStatus compares the inputs against them to detect
    /// edits.
    /// </summary>
    private string presetFirst, presetLast;
    [SerializeField]
    private UILabel creditCostLabel;
    private int creditCost;
    /// <summary>
    /// True after a roster fighter is picked in SetExisting. It changes the preset names,
    /// NameStatus and the path taken after saving.
    /// </summary>
    private bool recruitedFighterMode;
    private FighterSimpleDTO activeFighter;
    private bool rosterFull;

    private bool male;

    [SerializeField]
    private Rotate fighterRotator;
    /// <summary>
    /// Snapshot taken in SetDefaultValues, used to price changes and to revert them.
    /// </summary>
    private byte startHair, startBeard, startHairColor, startBeardColor;

    public void Init(FighterSimpleDTO fighter, bool _rosterFull)
    {
        fighterRotator.Init(new Vector3(0, 0.01f, 0), true);
        rosterFull = _rosterFull;
        hairMax = (byte)(Storage.GetGrid<AppearanceGSI>().Get(AppearanceTypes.Hair).MaxValue);
        beardMax = (byte)(Storage.GetGrid<AppearanceGSI>().Get(AppearanceTypes.Beard).MaxValue);
        hairColorMax = (byte)(Storage.GetGrid<AppearanceGSI>().Get(AppearanceTypes.HairColor).MaxValue);
        beardColorMax = (byte)(Storage.GetGrid<AppearanceGSI>().Get(AppearanceTypes.BeardColor).MaxValue);
        skinColorMax = (byte)Storage.GetGrid<SkinTypeGSI>().Count;

        activeFighter = fighter;

        // One step per index 0..max. For example, with max 7 the bar has 8 steps, and
        // HairColorChanged maps bar values back by value*max.
        hairColorBar.numberOfSteps = hairColorMax + 1;
        beardColorBar.numberOfSteps = beardColorMax + 1;

        // Editing either name recomputes the cost.
        EventDelegate.Add(firstNameInput.onChange, UpdateCreditCost);
        EventDelegate.Add(lastNameInput.onChange, UpdateCreditCost);

        // The choice between an existing and a new fighter is shown first; nothing loads until
        // SetExisting or SetNew is chosen.
        oldNewPopup.SetActive(true);
    }

    public override void ReturnTo(bool shouldAnimate = true)
    {
        base.ReturnTo(shouldAnimate);
        // Coming back to this screen asks for the existing or new choice again.
        oldNewPopup.SetActive(true);
    }

    void UpdateCreditCost()
    {
        // Renaming is priced only when NameStatus reports new custom names (2).
        if (NameStatus() == 2)
            creditCost = 5;
        else
            creditCost = 0;
        // HairAndBeardCost also shows or hides the revert button, so it has to run on every cost
        // update.
        creditCost += HairAndBeardCost();

        //testu tikai!
        creditCost = 20;

        creditCostLabel.text = creditCost.ToString();
    }

    public void SetExisting()
    {
        oldNewPopup.SetActive(false);
        // Opens the roster as a picker; the lambda below runs when a fighter there is clicked.
        FighterSelect fighterSelect = (FighterSelect)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Roster_Index);

        fighterSelect.Init(null, fighter =>
        {
            // Closes the roster screen before the chosen fighter is loaded here.
            Singleton<ScreensManager>.Instance.CurrentScreen.OnBack();
            activeFighter = fighter.fighterSimpleDTO;
            recruitedFighterMode = true;
            LoadInFighter();

            oldNewPopup.SetActive(false);
        }, null, true, false, true, MMAScreen_Type.Roster_Index);
    }

    public void SetNew()
    {
        // With a full roster the popup stays open and nothing loads.
        if (rosterFull)
        {
            Singleton<PopupSystem>.Instance.ShowMessagePopup(ScriptLocalization.Screens_Popup.roaster_full);
        }
        else
        {
            oldNewPopup.SetActive(false);
            // A new fighter reuses activeFighter as given to Init, with placeholder names.
            recruitedFighterMode = false;
            LoadInFighter();
        }
    }

    public void LoadInFighter()
    {
        // Needs activeFighter, which comes from Init or from the SetExisting picker.
        if (activeFighter != null)
        {
            //destroy possible old fighter model
            if (model != null && model.gameObject != null)
                Destroy(model.gameObject);

            model = FighterBuilder.FighterMaterializer(activeFighter.FighterInfo(), InstantiationSituation.UI).GetComponent<CustomFighter>();
            model.transform.SetParent(avatarAnchor);
            // The model is reparented under the anchor and its local transform reset, so it sits
            // at the anchor.
            model.transform.ResetTransform();

            //update male / female variable, and hide beard preset options if female
            male = activeFighter.FighterInfo().isMale();
            RefreshBeardOptions();

            // New fighters get the literals "First" and "Last", which NameStatus treats as
            // unchanged until both are edited.
            firstNameInput.value = presetFirst = recruitedFighterMode ? activeFighter.FighterInfo().FirstName : "First";
            lastNameInput.value = presetLast = recruitedFighterMode ? activeFighter.FighterInfo().LastName : "Last";

            buttonLabel.text = activeFighter.IsRecruited ? "Apply" : "Recruit";

            // Order matters. The start values are captured first, so if ControlAllowed then moves
            // hair or beard off a disallowed combination, the move counts as a change in the cost.
            SetDefaultValues();
            ControlAllowed();
            RefreshAppearance();

            PrepareRenderers(model.gameObject);
        }
        else
        {
            Log.e("Theres no campaign fighter with that id!");
        }
    }

    public void OnRotatePressed()
    {
        fighterRotator.OnPressed();
    }

    public void OnRotateReleased()
    {
        fighterRotator.OnReleased(gameObject.transform);
    }

    /// <summary>
    /// For female fighters the beard controls are dimmed to 0.2 alpha and their colliders disabled,
    /// so they cannot be clicked; the model's beard is hidden too.
    /// </summary>
    public void RefreshBeardOptions()
    {
        beardOptions.GetComponent<UIWidget>().alpha = male ? 1f : 0.2f;
        model.ToggleBeard(male);

        foreach (BoxCollider child in beardOptions.GetComponentsInChildren<BoxCollider>())
        {
            child.enabled = male;
        }
    }

    /// <summary>
    /// Only steps upward, to the next hair or beard index that the current skin allows.
    /// </summary>
    void ControlAllowed()
    {
        //used to prevent bugs that make certain hair combos not visible on certain skintone combos
        if (!FighterBuilder.AllowedHair(skinColorIndex, hairIndex))
            SwitchHairUp();
        if (!FighterBuilder.AllowedBeard(skinColorIndex, beardIndex))
            SwitchBeardUp();
    }

    /// <summary>
    /// The beard costs 5 when a male's beard style changed or the beard colour changed at all; the
    /// hair costs 7 when the hair style or colour changed. For example, a male with a new beard and
    /// a new hair colour costs 12.
    /// </summary>
    int HairAndBeardCost()
    {
        int cost = 0;
        int beardcost = 5;
        int haircost = 7;

        if ((male && beardIndex != startBeard) || (beardColorIndex != startBeardColor))
            cost += beardcost;
        if ((hairIndex != startHair) || (hairColorIndex != startHairColor))
            cost += haircost;

        // The revert button is visible only while some hair or beard change is priced.
        revertButton.SetActive(cost > 0);

        return cost;
    }

    /// <summary>
    /// Skin and gender are not reverted. The refresh recomputes the cost, which hides the revert
    /// button again.
    /// </summary>
    public void RevertHairBeard()
    {
        hairIndex = startHair;
        beardIndex = startBeard;
        hairColorIndex = startHairColor;
        beardColorIndex = startBeardColor;
        RefreshAppearance();
    }

    public void Randomize()
    {
        // Random.Range with int bounds excludes the upper bound. For example, with hairMax 10 the
        // result is 0..9, so the top index is never picked. Skin is left as it is.
        beardIndex = (byte)UnityEngine.Random.Range(0, beardMax);
        hairIndex = (byte)UnityEngine.Random.Range(0, hairMax);
        beardColorIndex = (byte)UnityEngine.Random.Range(0, beardColorMax);
        hairColorIndex = (byte)UnityEngine.Random.Range(0, hairColorMax);
        RefreshAppearance();
    }

    private void SetDefaultValues()
    {
        var appearance = activeFighter.Info.GetFighterInfo().GetAppearance();

        // TryGetValue sets the out value to 0 when the key is missing, so a missing type defaults
        // to index 0.
        appearance.TryGetValue(AppearanceTypes.Beard, out beardIndex);
        appearance.TryGetValue(AppearanceTypes.Hair, out hairIndex);
        appearance.TryGetValue(AppearanceTypes.HairColor, out hairColorIndex);
        appearance.TryGetValue(AppearanceTypes.BeardColor, out beardColorIndex);

        skinColorIndex = activeFighter.Info.GetFighterInfo().SkinType;

        // These start values become the baseline for HairAndBeardCost and RevertHairBeard.
        startHair = hairIndex;
        startBeard = beardIndex;
        startHairColor = hairColorIndex;
        startBeardColor = beardColorIndex;
    }

    private void RefreshAppearance()
    {
        // Changes made before LoadInFighter only update the fields.
        if (model == null)
            return;

        // The byte order skin, hair, beard, hair colour, beard colour is the layout passed to
        // FighterCustomizerByBytes.
        FighterBuilder.FighterCustomizerByBytes(
                model.gameObject,
                new byte[] 
                { skinColorIndex, hairIndex, beardIndex, hairColorIndex, beardColorIndex },
                male, 0, false);

        hairColorIndicator.color = HairColors.GetColor(hairColorIndex);
        beardColorIndicator.color = HairColors.GetColor(beardColorIndex);

        UpdateCreditCost();
        // Renderer settings are applied again after each rebuild of the model.
        PrepareRenderers(model.gameObject);
    }

    public void SwitchSkinUp()
    {
        // Wraps from skinColorMax to 1. For example, with 4 skins: 4 goes to 1.
        if (skinColorIndex < skinColorMax)
            skinColorIndex++;
        else
            skinColorIndex = 1;

        // A new skin can disallow the current hair or beard, so they are moved on before
        // rendering.
        ControlAllowed();
        RefreshAppearance();
    }

    public void SwitchSkinDown()
    {
        // Wraps from 1 back to skinColorMax.
        if (skinColorIndex > 1)
            skinColorIndex--;
        else
            skinColorIndex = skinColorMax;
        ControlAllowed();
        RefreshAppearance();
    }

    public void ToggleGender()
    {
        // Only the flag flips; the appearance indices are unchanged, and SaveFighterAppearance
        // restores the beard values when female.
        male = !male;

        RefreshBeardOptions();
        RefreshAppearance();
    }

    public void SwitchHairUp()
    {
        // Wraps from hairMax to 0.
        if (hairIndex < hairMax)
            hairIndex++;
        else
            hairIndex = 0;
        // Indices that AllowedHair rejects are skipped recursively, so one press can move several
        // steps.
        if (FighterBuilder.AllowedHair(skinColorIndex, hairIndex))
            RefreshAppearance();
        else
            SwitchHairUp();
    }

    public void SwitchHairDown()
    {
        // Wraps from 0 to hairMax, and rejected indices are skipped downward.
        if (hairIndex > 0)
            hairIndex--;
        else
            hairIndex = hairMax;

        if (FighterBuilder.AllowedHair(skinColorIndex, hairIndex))
            RefreshAppearance();
        else
            SwitchHairDown();
    }

    public void SwitchBeardUp()
    {
        // Same wrap and skip as hair, checked with AllowedBeard.
        if (beardIndex < beardMax)
            beardIndex++;
        else
            beardIndex = 0;
        if (FighterBuilder.AllowedBeard(skinColorIndex, beardIndex))
            RefreshAppearance();
        else
            SwitchBeardUp();
    }

    public void SwitchBeardDown()
    {
        // Wraps from 0 to beardMax, skipping indices that AllowedBeard rejects.
        if (beardIndex > 0)
            beardIndex--;
        else
            beardIndex = beardMax;
        if (FighterBuilder.AllowedBeard(skinColorIndex, beardIndex))
            RefreshAppearance();
        else
            SwitchBeardDown();
    }

    public void HairColorChanged()
    {
        // The bar value is scaled to an index. For example, with max 7 and value 0.43: 3.01 rounds
        // to index 3.
        hairColorIndex = (byte)Mathf.RoundToInt(hairColorBar.value * hairColorMax);
        RefreshAppearance();
    }

    public void BeardColorChanged()
    {
        beardColorIndex = (byte)Mathf.RoundToInt(beardColorBar.value * beardColorMax);
        RefreshAppearance();
    }

    public void SwitchHairColorUp()
    {
        // Colour buttons wrap between 0 and the max inclusive; these buttons do not move the bar.
        if (hairColorIndex < hairColorMax)
            hairColorIndex++;
        else
            hairColorIndex = 0;
        RefreshAppearance();
    }

    public void SwitchHairColorDown()
    {
        if (hairColorIndex > 0)
            hairColorIndex--;
        else
            hairColorIndex = hairColorMax;
        RefreshAppearance();
    }

    public void SwitchBeardColorUp()
    {
        if (beardColorIndex < beardColorMax)
            beardColorIndex++;
        else
            beardColorIndex = 0;
        RefreshAppearance();
    }

    public void SwitchBeardColorDown()
    {
        if (beardColorIndex > 0)
            beardColorIndex--;
        else
            beardColorIndex = beardColorMax;
        RefreshAppearance();
    }

    private int NameStatus()
    {
        // 0 = the preset names are still being used
        // 1 = existing fighter with same name
        // 2 = new custom names
        if (recruitedFighterMode)
        {
            if (firstNameInput.value == presetFirst && lastNameInput.value == presetLast)
                return 1;
            return 2;
        }
        if (firstNameInput.value == presetFirst || lastNameInput.value == presetLast)
            return 0;
        return 2;
    }

    public void SaveFighterAppearance()
    {
        // Status 1 falls through with no name checks, keeping the existing fighter's names.
        switch (NameStatus())
        {
            case 0:
                Singleton<PopupSystem>.Instance.ShowMessagePopup(ScriptLocalization.Screens_CharacterCustomization.chooseName);
                return;

            case 2:
                // Each name needs at least 2 characters.
                if (firstNameInput.value.Length < 2 || lastNameInput.value.Length < 2)
                {
                    Singleton<PopupSystem>.Instance.ShowMessagePopup(ScriptLocalization.Screens_CharacterCustomization.longerName);
                    return;
                }
                // Each name is lowercased and rejected if it contains any stored word as a
                // substring.
                foreach (KeyValuePair<short, CurseWordGRSI> cursedWord in Storage.GetGrid<CurseWordGSI>().Values)
                {
                    if (firstNameInput.value.ToLower().Contains(cursedWord.Value.Word) ||
                        lastNameInput.value.ToLower().Contains(cursedWord.Value.Word))
                    {
                        Singleton<PopupSystem>.Instance.ShowMessagePopup(ScriptLocalization.Screens_CharacterCustomization.invalidName);
                        return;
                    }
                }
                break;
        }

        // The loading animation stays up through the request and the coroutine; BackToRecruit
        // hides it.
        Singleton<PopupSystem>.Instance.ShowLoadingAnimation();

        Dictionary<AppearanceTypes, byte> appearanceTypes = new Dictionary<AppearanceTypes, byte>();

        // Female fighters save their original beard values, so beard edits made before a gender
        // switch are dropped.
        if(!male)
        {
            beardIndex = startBeard;
            beardColorIndex = startBeardColor;
        }

        appearanceTypes.Add(AppearanceTypes.Hair, hairIndex);
        appearanceTypes.Add(AppearanceTypes.Beard, beardIndex);
        appearanceTypes.Add(AppearanceTypes.HairColor, hairColorIndex);
        appearanceTypes.Add(AppearanceTypes.BeardColor, beardColorIndex);

        byte gender = male ? (byte)GenderType.Male : (byte)GenderType.Female;

		CustomNetwork.Operations.UpdateAppearanceOp.SendRequest(delegate(UpdateAppearanceResponse appResponse)
        {                       
            Log.i("Appearance saved");

            //remove old icons, they will be redownloaded next time a fighter icon is fetched
            Singleton<IconManager>.Instance.RemoveIcon(IconType.FighterFace, activeFighter.Id);
            // The face and stand icons of this fighter id are cleared, so they are rebuilt with
            // the new look.
            Singleton<IconManager>.Instance.RemoveIcon(IconType.FighterStand, activeFighter.Id);

            StartCoroutine(SaveCoroutine());

        }, new UpdateAppearanceRequest(activeFighter.Id, appearanceTypes, skinColorIndex, gender, firstNameInput.value, lastNameInput.value),
        (short returnCode) => OperationErrorHandler.SimpleMessageShowPopup(returnCode));
    }

    private IEnumerator SaveCoroutine()
    {
        // Waits 0.2 seconds before asking the gym for the refreshed fighter.
        yield return new WaitForSeconds(0.2f);

        // Everything after this runs in the refresh callback, which replaces activeFighter with
        // the server's updated data.
        Singleton<GymManager>.Instance.Gym.RefreshSimpleDTO(activeFighter.Id, response =>
        {
            // Preloads icons for just this one fighter, keyed by its id.
            Singleton<IconManager>.Instance.PreloadFightersFromList(new Dictionary<long, FighterInfo>
                {
                    {
                        response.ID, response
                    }
                }, this, false);

            //refreshing of SimpleDTOs has to happen before we can proceed

            activeFighter = response.fighterSimpleDTO;

            // if the fighter has been recruited, assing right now,                       
            // if fighter hasn't been recruited, and no skill points have been used, go to skill point selection
            // if fighter hasn't been used, and some skill points have been allocated, proceed to recruitment

            if (recruitedFighterMode)
            {
                Singleton<PopupSystem>.Instance.ShowMessagePopup(ScriptLocalization.Screens_CharacterCustomization.success, delegate
                {
                    Singleton<ScreensManager>.Instance.OpenMainScreen();
                });
            }
            else if (response.fighterSimpleDTO.Skills == 0)
            {
                PointsDistribution pointsDistribution = (PointsDistribution)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Roster_PointsDistribution);
                // BackToRecruit runs when point distribution finishes; the panel opened below
                // shows a cross without a title.
                if (pointsDistribution != null)
                    pointsDistribution.Init(response, BackToRecruit);

                TitleWithCross titleWithCross = (TitleWithCross)Singleton<ScreensManager>.Instance.OpenNewNavigationPanel(MMANavigationPanel_Type.TitleWithCross);
                titleWithCross.SetNoTitleMode();
            }
            else
            {
                // A new fighter whose skill points are already allocated is recruited straight
                // away.
                RecruitFighter();
            }
        });

        yield break;
    }

    void BackToRecruit()
    {
        // Goes back one bundle screen. The fighter is handed over, and loading hidden, only if
        // that screen is a Recruit.
        Singleton<ScreensManager>.Instance.OpenPreviousBundleScreen();
        if (Singleton<ScreensManager>.Instance.CurrentScreen is Recruit)
        {
            Recruit recruitScreen = Singleton<ScreensManager>.Instance.CurrentScreen as Recruit;
            recruitScreen.PointsDistributed(new FighterInfo(activeFighter));
            
            //recruitet has been set from recruit screen, now we can hide popups
            Singleton<PopupSystem>.Instance.HideLoadingAnimation();
        }
    }

    void RecruitFighter()
    {
        // On success it returns to the Recruit screen; on error the handler shows a popup.
        CustomNetwork.Operations.FighterRecruitOp.SendRequest(delegate(FighterRecruitResponse recruitResponse)
        {
            BackToRecruit();
        }, new FighterRecruitRequest((int)activeFighter.Id), (short errorCode) => OperationErrorHandler.SimpleMessageShowPopup(errorCode));
    }

    /// <summary>
    /// Configures every mesh and skinned mesh renderer whose shader name contains "BPCML". Reading
    /// r.material gives each renderer its own material instance.
    /// </summary>
    void PrepareRenderers(GameObject cameraScreenshotObject)
    {
        foreach (MeshRenderer r in cameraScreenshotObject.GetComponentsInChildren<MeshRenderer>())
        {
            if (r != null && r.material.shader.name.Contains("BPCML"))
            {
                // Textures are set only when assigned in the inspector; otherwise the material
                // keeps its own.
                if (customCubemap != null)
                    r.material.SetTexture("_Cube", customCubemap);

                if (customFogMask != null)
                    r.material.SetTexture("_FogCloudTex", customFogMask);

                // The cubemap position follows this screen's local position, and below the fog
                // height is twice its local y.
                r.material.SetVector("_CubemapPosition", new Vector4(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z, 0));
                r.material.SetVector("_CubemapScale", new Vector4(250f,250f,10f,1));
                r.material.SetColor("_FogColor", new Color32(158, 170, 184, 101));
                r.material.SetFloat("_FogHeight", transform.localPosition.y*2);
                r.material.SetFloat("_FogEnd", 32f);
            
                // Matching renderers are moved to layer 8.
                r.gameObject.layer = 8;

            }
        }

        // Same settings for skinned meshes, which a search for MeshRenderer does not return.
        foreach (SkinnedMeshRenderer r in cameraScreenshotObject.GetComponentsInChildren<SkinnedMeshRenderer>())
        {
            if (r != null && r.material.shader.name.Contains("BPCML"))
            {
                if (customCubemap != null)
                    r.material.SetTexture("_Cube", customCubemap);

                if (customFogMask != null)
                    r.material.SetTexture("_FogCloudTex", customFogMask);

                r.material.SetVector("_CubemapPosition", new Vector4(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z, 0));
                r.material.SetVector("_CubemapScale", new Vector4(250f,250f,10f,1));
                r.material.SetColor("_FogColor", new Color32(158, 170, 184, 101));
                r.material.SetFloat("_FogHeight", transform.localPosition.y*2);
                r.material.SetFloat("_FogEnd", 32f);

                r.gameObject.layer = 8;

            }
        }
    }
}
