/*
 * A Unity scene component for previewing campaign fighters and editing their hair, beard and
 * colour choices. Start asks the server for the campaign fighter list and fills campaignFighters
 * when the response arrives. Loading by ID or by index then builds the model from the chosen
 * fighter and copies its stored appearance into four index fields. Each switch or randomize call
 * changes those fields and reapplies them to the model through RefreshAppearance. PrepareRenderers
 * then pushes cubemap and fog settings onto the model's materials.
 */
using Common.Enums;
using Common.Operations.CustomOperations;
using Common.Operations.DataTransferObjects;
using Common.Operations.RequestAndResponse;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FighterBuilderScene : MonoBehaviour {

    [SerializeField] private UIInput fighterIDinput;
    [SerializeField] private UIInput fighterIndexinput;
    [SerializeField] private CustomFighter model;

    [SerializeField] private Cubemap customCubemap;
    [SerializeField] private Texture customFogMask;
    [SerializeField] private UILabel nameLabel;


    [SerializeField] private UIPanel everything;

    /// <summary>
    /// The fighter currently shown on the model; LoadInFighter and ApplyIndex set it, and ShowInfo
    /// and SetDefaultValues read it.
    /// </summary>
    CampaignFighterSimpleDTO activeFighter;

    private byte hairIndex = 0;
    private byte beardIndex = 0;
    private byte hairColorIndex = 0;
    private byte beardColorIndex = 0;

    /// <summary>
    /// Position in campaignFighters used by ApplyIndex and advanced by LoadNextFighter.
    /// </summary>
    int index = 0;

    //range of how many beards/hairs the builder has available
    private byte hairMax;
    private byte beardMax;

    //range of how many HairColor / beardHairs the builder has available
    private byte hairColorMax;
    private byte beardColorMax;

    /// <summary>
    /// Filled asynchronously by the response callback in Start, so it stays empty until the server
    /// answers.
    /// </summary>
    private List<CampaignFighterSimpleDTO> campaignFighters;

    void Start()
    {
        // Each switch method treats these maxima as inclusive, so hair steps through 23 styles (0
        // to 22).
        hairMax = 22;
        beardMax = 15;
        hairColorMax = 9;
        beardColorMax = 9;
        campaignFighters = new List<CampaignFighterSimpleDTO>();

        CustomNetwork.Operations.GetCampaignFightersOp.SendRequest(
            (response) => {
                // The callback appends the fighters, so entries already in the list are kept.
                foreach(CampaignFighterSimpleDTO fighter in response.GetFighters())
                {
                    campaignFighters.Add(fighter);
                }
            },
            new GetCampaignFightersRequest());
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.I))
        {
            everything.enabled = !everything.enabled;
            // Visibility is flipped from activeInHierarchy, which also reads false when a parent
            // object is inactive.
            model.gameObject.SetActive(!model.gameObject.activeInHierarchy);
        }
    }

    /// <summary>
    /// public method that loads in the fighter with the specified results from the ID input field
    /// </summary>
    public void LoadInFighter()
    {
        // A non-numeric ID text makes Convert.ToInt64 throw, and Find returns null when no fighter
        // has that Id, which leads to the log branch.
        activeFighter = campaignFighters.Find(o => o.Id == System.Convert.ToInt64(fighterIDinput.value));
        if (activeFighter != null)
        {
            FighterBuilder.FighterCustomizer(model.gameObject, activeFighter);
            model.SetSkinColor(activeFighter.Info.GetFighterInfo().SkinType, activeFighter.Info.GetFighterInfo().isMale());

            // Defaults are read before RefreshAppearance so the model first shows the fighter's
            // stored hair and beard rather than leftover indexes.
            SetDefaultValues();
            RefreshAppearance();
            // This runs again after RefreshAppearance has already prepared renderers, so materials
            // set up by FighterCustomizer are covered a second time.
            PrepareRenderers(model.gameObject);

        }
        else
        {
            Debug.Log("Theres no campaign fighter with that id!");
        }
    }

    /// <summary>
    /// public method that loads in the fighter with the specified results from the index input field
    /// </summary>
    public void LoadInIndex()
    {
        index = System.Convert.ToInt32(fighterIndexinput.value);
        ApplyIndex();
    }

    private void ApplyIndex()
    {
        // The list indexer is used directly, so index must lie in 0 to Count-1 and the list must
        // already be filled. An out-of-range index throws rather than reaching the null check.
        activeFighter = campaignFighters[index];
        if (activeFighter != null)
        {
            // Unlike LoadInFighter, this path also shows the fighter's full name.
            nameLabel.text = activeFighter.Info.GetFighterInfo().GetFullname();
            FighterBuilder.FighterCustomizer(model.gameObject, activeFighter);
            model.SetSkinColor(activeFighter.Info.GetFighterInfo().SkinType, activeFighter.Info.GetFighterInfo().isMale());

            SetDefaultValues();
            RefreshAppearance();
            PrepareRenderers(model.gameObject);

        }
        else
        {
            Debug.Log("Theres no campaign fighter with that id!");
        }
    }

    public void LoadNextFighter()
    {
        index++;
        // Wraps round the list, e.g. with 3 fighters index 2 becomes 3 and is reset to 0.
        if (index >= campaignFighters.Count)
        {
            index = 0;
        }
        ApplyIndex();
    }

    public void Randomize()
    {
        // The integer overload of Random.Range excludes its upper bound, so beardIndex falls in 0
        // to 14 and hairIndex in 0 to 21.
        beardIndex = (byte)Random.Range(0, beardMax);
        hairIndex = (byte)Random.Range(0, hairMax);
        beardColorIndex = (byte)Random.Range(0, beardColorMax);
        hairColorIndex = (byte)Random.Range(0, hairColorMax);


        RefreshAppearance();
    }

    //this method sets the initial values for the hair/beard indexes in case you wanna alter for a read instance
    void SetDefaultValues()
    {
        var appearance = activeFighter.Info.GetFighterInfo().GetAppearance();
        // TryGetValue writes straight into the field and sets it to 0 when the key is missing, so
        // a fighter with no Beard entry starts at beard 0.
        appearance.TryGetValue(AppearanceTypes.Beard, out beardIndex);
        appearance.TryGetValue(AppearanceTypes.Hair, out hairIndex);
        appearance.TryGetValue(AppearanceTypes.HairColor, out hairColorIndex);
        appearance.TryGetValue(AppearanceTypes.BeardColor, out beardColorIndex);
    }

    //updates the appearance
    void RefreshAppearance()
    {
        // Swapping the meshes can add new renderers, which is why PrepareRenderers runs at the end
        // of this method.
        FighterBuilder.SetBeard(model.gameObject, beardIndex);
        FighterBuilder.SetHair(model.gameObject, hairIndex);

        model.SetHairColor(hairColorIndex);
        model.SetBeardColor(beardColorIndex);
        PrepareRenderers(model.gameObject);
    }

    //Hairstyle changers
    public void SwitchHairUp()
    {
        // Stepping up wraps from the maximum to 0: with hairMax 22, index 22 goes to 0.
        if (hairIndex < hairMax)
        {
            hairIndex++;
        }
        else
        {
            hairIndex = 0;
        }
        RefreshAppearance();
    }

    public void SwitchHairDown()
    {
        // Stepping down wraps from 0 to the maximum, so the range is the same inclusive one used
        // by SwitchHairUp.
        if (hairIndex > 0)
        {
            hairIndex--;
        } else
        {
            hairIndex = hairMax;
        }
        RefreshAppearance();
    }

    //Beardstyle changers
    public void SwitchBeardUp()
    {
        // Same wrap as the hair switch, over 0 to beardMax (16 styles).
        if (beardIndex < beardMax)
        {
            beardIndex++;
        }
        else
        {
            beardIndex = 0;
        }
        RefreshAppearance();
    }

    public void SwitchBeardDown()
    {
        if (beardIndex > 0)
        {
            beardIndex--;
        }
        else
        {
            beardIndex = beardMax;
        }
        RefreshAppearance();
    }


    //HairColor changers
    public void SwitchHairColorUp()
    {
        // Wraps over 0 to hairColorMax, giving 10 hair colour values.
        if (hairColorIndex < hairColorMax)
        {
            hairColorIndex++;
        }
        else
        {
            hairColorIndex = 0;
        }
        RefreshAppearance();
    }

    public void SwitchHairColorDown()
    {
        if (hairColorIndex > 0)
        {
            hairColorIndex--;
        }
        else
        {
            hairColorIndex = hairColorMax;
        }
        RefreshAppearance();
    }

    //BeardColor changers
    public void SwitchBeardColorUp()
    {
        // Wraps over 0 to beardColorMax, giving 10 beard colour values.
        if (beardColorIndex < beardColorMax)
        {
            beardColorIndex++;
        }
        else
        {
            beardColorIndex = 0;
        }
        RefreshAppearance();
    }

    public void SwitchBeardColorDown()
    {
        if (beardColorIndex > 0)
        {
            beardColorIndex--;
        }
        else
        {
            beardColorIndex = beardColorMax;
        }
        RefreshAppearance();
    }

    //collects the current hair and beard indexes into an appearance dictionary
    public void SaveFighterAppearance()
    {
        // Each of the four appearance keys is added once, so Add never meets a duplicate here.
        Dictionary<AppearanceTypes, byte> appearance = new Dictionary<AppearanceTypes, byte>();
        appearance.Add(AppearanceTypes.Hair, hairIndex);
        appearance.Add(AppearanceTypes.Beard, beardIndex);
        appearance.Add(AppearanceTypes.HairColor, hairColorIndex);
        appearance.Add(AppearanceTypes.BeardColor, beardColorIndex);
    }

    public void ShowInfo()
    {
        // activeFighter must already be loaded. The extra data is fetched first, and the
        // information screen opens only in the success callback, with a new FighterInfo built from
        // the same fighter.
        Singleton<GymManager>.Instance.Gym.LoadSingleAdditionalDTO(new Assets.Scripts.User.FighterInfo(activeFighter),
            () =>
            {
                FighterInformation info = (FighterInformation)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Fighter_Information, true, true, true);
                info.Init(new Assets.Scripts.User.FighterInfo(activeFighter), false);
            },
            (errorCode) => {
                // On failure no screen opens and the error code goes to a popup.
                OperationErrorHandler.SimpleMessageShowPopup(errorCode);
            }
            );
    }

    private void PrepareRenderers(GameObject cameraScreenshotObject, bool spectral = false)
    {
        var material = cameraScreenshotObject;

        // Reading renderer.material makes Unity give each renderer its own material instance, so
        // these settings do not change the shared material asset.
        foreach (MeshRenderer renderer in material.GetComponentsInChildren<MeshRenderer>())
        {

            // Only materials whose shader name contains "BPCML" are changed, and other mesh
            // renderers are left alone.
            if (renderer != null && renderer.material.shader.name.Contains("BPCML"))
            {

                if (customCubemap != null)
                {
                    renderer.material.SetTexture("_Cube", customCubemap);
                }
                if (customFogMask != null)
                {
                    renderer.material.SetTexture("_FogCloudTex", customFogMask);
                }

                // The cubemap position follows this scene object's local position, with w fixed at
                // 0.
                renderer.material.SetVector("_CubemapPosition", new Vector4(this.transform.localPosition.x, this.transform.localPosition.y, this.transform.localPosition.z, 0));

                renderer.material.SetVector("_CubemapScale", new Vector4(250, 250, 10, 1));
                renderer.material.SetColor("_FogColor", new Color32(158, 170, 184, 101));
                // The fog height is twice the local y, e.g. a local y of 1.5 gives a fog height of
                // 3.
                renderer.material.SetFloat("_FogHeight", this.transform.localPosition.y * 2);

                if (spectral)
                {
                    // The tint is applied only when spectral is true, and it defaults to false.
                    renderer.material.color = UIstandardColors.Spectral();
                }
            }
        }

        // Skinned renderers get the same treatment, plus a second branch for shaders whose name
        // contains "Lightmap".
        foreach (SkinnedMeshRenderer skinnedrenderer in material.GetComponentsInChildren<SkinnedMeshRenderer>())
        {

            if (skinnedrenderer != null && skinnedrenderer.material.shader.name.Contains("BPCML"))
            {

                if (customCubemap != null)
                {
                    skinnedrenderer.material.SetTexture("_Cube", customCubemap);
                }
                if (customFogMask != null)
                {
                    skinnedrenderer.material.SetTexture("_FogCloudTex", customFogMask);
                }

                skinnedrenderer.material.SetVector("_CubemapPosition", new Vector4(this.transform.localPosition.x, this.transform.localPosition.y, this.transform.localPosition.z, 0));

                skinnedrenderer.material.SetVector("_CubemapScale", new Vector4(250, 250, 10, 1));
                skinnedrenderer.material.SetColor("_FogColor", new Color32(158, 170, 184, 101));
                skinnedrenderer.material.SetFloat("_FogHeight", this.transform.localPosition.y * 2);

                if (spectral)
                {
                    skinnedrenderer.material.color = UIstandardColors.Spectral();
                }
            }
            else if (skinnedrenderer != null && skinnedrenderer.material.shader.name.Contains("Lightmap"))
            {
                if (customCubemap != null)
                {
                    skinnedrenderer.material.SetTexture("_Cube", customCubemap);
                }
                if (customFogMask != null)
                {
                    skinnedrenderer.material.SetTexture("_FogCloudTex", customFogMask);
                }

                skinnedrenderer.material.SetVector("_CubemapPosition", new Vector4(this.transform.localPosition.x, this.transform.localPosition.y, this.transform.localPosition.z, 0));

                skinnedrenderer.material.SetVector("_CubemapScale", new Vector4(250, 250, 10, 1));
                skinnedrenderer.material.SetColor("_FogColor", new Color32(158, 170, 184, 101));
                skinnedrenderer.material.SetFloat("_FogHeight", this.transform.localPosition.y * 2);
            }
        }
    }
}
