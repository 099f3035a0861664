/*
 * Fills a fighter summary card. FillData shows a fighter's level, face icon, name, association,
 * flag, and win counts with percentages. FillGymData reuses the name, association and flag widgets
 * for a gym opponent and sets a gym preview sprite instead.
 */
using Assets.Scripts.User;
using Common.Operations.DataTransferObjects;
using Common.Operations.RequestAndResponse;
using UnityEngine;
public class FighterInfoTable: MonoBehaviour
{
    #region variables
    [SerializeField]
    public UITexture portrait;
    [SerializeField]
    public UISprite gymPreview;
    [SerializeField]
    public UILabel fighterName;
    [SerializeField]
    public UILabel association;
    [SerializeField]
    public UISprite from;
    [SerializeField]
    public UILabel kotko;
    [SerializeField]
    public UILabel kotkoPercentage;
    [SerializeField]
    public UILabel sub;
    [SerializeField]
    public UILabel subPercentage;
    [SerializeField]
    public UILabel dec;
    [SerializeField]
    public UILabel decPercentage;
    [SerializeField]
    public UILabel winsPercentage;
    [SerializeField]
    public UILabel record;

    [SerializeField]
    private LevelBar levelBar;
    #endregion

    /// <summary>
    /// Public entry point; all the work happens in UpdateInformation.
    /// </summary>
    public void FillData(FighterInfo figterInfo)
    {
        UpdateInformation(figterInfo);
    }
    /// <summary>
    /// Here the name and association labels show the manager and gym names. The preview sprite name
    /// is GymPreRenders_ followed by the gym type.
    /// </summary>
    public void FillGymData(GetGymVsGymOpponentResponse response)
    {
        fighterName.text = response.ManagerName;
        association.text = response.GymName;
        from.spriteName = Singleton<Assets.Common.Helpers.FighterHelper>.Instance.GetFlagSpriteName(response.NationalityId);
        gymPreview.spriteName = "GymPreRenders_" + response.GymType;
    }

    private void UpdateInformation(FighterInfo fighterInfo)
    {
        levelBar.Init(fighterInfo);
        portrait.mainTexture = Singleton<IconManager>.Instance.GetIcon(IconType.FighterFace, fighterInfo.ID);
        // The name is the first and last name joined by one space.
        fighterName.text = fighterInfo.fighterSimpleDTO.FighterInfo().FirstName + " " + fighterInfo.fighterSimpleDTO.FighterInfo().LastName;
        association.text = Util.UppercaseFirst(fighterInfo.fighterSimpleDTO.Association);
        from.spriteName = Singleton<Assets.Common.Helpers.FighterHelper>.Instance.GetFlagSpriteName(fighterInfo.fighterSimpleDTO.FighterInfo().NatonalityId);

        kotko.text = fighterInfo.fighterSimpleDTO.KoTkoWins().ToString();
        // Percentages arrive as fractions and are shown as whole percents: 0.456 becomes
        // Mathf.Round(45.6) = 46%. Mathf.Round sends a .5 to the even neighbour, so 0.125 shows
        // 12%.
        kotkoPercentage.text = string.Format("{0}%", Mathf.Round(fighterInfo.GetKOWinsPercentage() * 100));
        sub.text = fighterInfo.fighterSimpleDTO.SubmissionWins().ToString();
        subPercentage.text = string.Format("{0}%", Mathf.Round(fighterInfo.GetSubmissionsWinsPercentage() * 100));
        dec.text = fighterInfo.fighterSimpleDTO.PointsWins().ToString();
        decPercentage.text = Mathf.Round(fighterInfo.GetPointsWinsPercentage() * 100) + "%";
        winsPercentage.text = Mathf.Round(fighterInfo.fighterSimpleDTO.GetWinsPercentage() * 100) + "%";
        record.text = fighterInfo.fighterSimpleDTO.GetProfessionalRecordString();
    }

    /// <summary>
    /// Overrides the texture UpdateInformation set; a later FillData replaces it again.
    /// </summary>
    public void SetPortrait(Texture tex)
    {
        portrait.mainTexture = tex;
    }
}
