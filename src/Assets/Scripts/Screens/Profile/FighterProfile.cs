/*
 * Shows a fighter's public profile from a single server request made in Init. On success, the
 * response sets the manager's user ID, starts a coroutine that sets the portrait once the icon
 * manager is ready, and fills labels, bars and circles in UpdateInformation. A failure shows an
 * error popup. ManagerPressed later opens the manager profile using the stored user ID.
 */
using Assets.Scripts.User;
using Common.Helpers;
using Common.Models;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations.DataTransferObjects;
using System.Collections;
using UnityEngine;
using Obravel.Operations.CustomOperations;
using Obravel.Operations.DataTransferObjects;
using Obravel.Storage;
using Assets.Common.Helpers;

public class FighterProfile : MMAScreen
{
	[SerializeField]
	private UITexture portrait;
	[SerializeField]
	private UIProgressBar tkoCircle;
	[SerializeField]
	private UIProgressBar subCircle;
	[SerializeField]
	private UIProgressBar decCircle;
	[SerializeField]
	private UIWidget topPanel;
	[SerializeField]
	private GameObject levelBarPrefab;
	[SerializeField]
	private GameObject levelBarAnchor;
	[SerializeField]
	private GameObject managerProfilePrefab;
	[SerializeField]
	private UILabel rankLabel;
	[SerializeField]
	private UILabel trophiesLabel;
	[SerializeField]
	private UILabel maxTrophiesLabel;
	[SerializeField]
	private UILabel managerNameLabel;
	[SerializeField]
	private UILabel gymNameLabel;
	[SerializeField]
	private UISprite managerFlag;
	[SerializeField]
	private UIElements.FighterInformation informationData = new UIElements.FighterInformation();
	private LevelBar levelBarInstance;
	/// <summary>
	/// Stays at its default of 0 until the profile response arrives.
	/// </summary>
	private long userID;

	public FighterProfile()
	{
	}

	public void Init(long fighterID)
	{
		CustomNetwork.Operations.FighterProfileInfoOp.SendRequest(new OperationResponseHandler<Common.Operations.RequestAndResponse.FighterProfileInfoResponse>(delegate(Common.Operations.RequestAndResponse.FighterProfileInfoResponse response)
		{
			this.userID = response.UserId;
			base.StartCoroutine(this.SetRTdelayed(response.FighterInfo.GetFighterInfo()));
			this.UpdateInformation(response);
		}), new Common.Operations.RequestAndResponse.FighterProfileInfoRequest(fighterID), new FailCallback((short errorCode) => OperationErrorHandler.SimpleMessageShowPopup(errorCode, null, 0f)), null);
	}

	private IEnumerator SetRTdelayed(Common.Operations.DataTransferObjects.FighterInfoDTO dto)
	{
        // Polls each frame until the icon manager reports ReadyForNext, then builds the real-time
        // portrait texture.
        yield return new WaitWhile(() => !Singleton<IconManager>.Instance.ReadyForNext());
        portrait.mainTexture = Singleton<IconManager>.Instance.GetRealTimeTextureByFighter(dto, false, null, null, null);
		yield break;
	}

	private void UpdateInformation(Common.Operations.RequestAndResponse.FighterProfileInfoResponse response)
	{
		NavigationPanelHelper.ChangeCrossPanelTitle(response.FighterInfo.GetFighterInfo().GetFullname(), false, null);
        FighterHelper fighterHelper = Singleton<FighterHelper>.Instance;
        this.informationData.WeightClassLabel.text = response.FighterInfo.GetFighterInfo().WeightClass();
		int num;
		int num2;
		int num3;
        // The out values come back as wins, draws, losses in that order, so the second goes to the
        // draw label and the third to the loss label.
        fighterHelper.GetWDLCount(response.Records.ToDTOEnumerable<Common.Operations.DataTransferObjects.FighterStatisticsSimpleDTO>(), out num, out num2, out num3);
		UILabel winLabel = this.informationData.WinLabel;
		int num4 = num;
		winLabel.text = num4.ToString();
		UILabel lossLabel = this.informationData.LossLabel;
		num4 = num3;
		lossLabel.text = num4.ToString();
		UILabel drawLabel = this.informationData.DrawLabel;
		num4 = num2;
		drawLabel.text = num4.ToString();
		this.informationData.WinLabel.GetComponentInParent<UITable>().Reposition();
		// Turns on the win, loss and draw titles 0.05 seconds later, after the table has been
		// repositioned.
		base.Invoke("ShowWLDTitles", 0.05f);
		// The level bar is created once and reused by later Init calls.
		if (this.levelBarInstance == null)
		{
			this.levelBarInstance = NGUITools.AddChild(this.levelBarAnchor, this.levelBarPrefab).GetComponent<LevelBar>();
		}
		this.levelBarInstance.Init(FighterSkillHelper.GetFighterLevel(response.SkillPoints, null), response.SkillPoints);
		this.informationData.FromIcon.spriteName = fighterHelper.GetFlagSpriteName(response.FighterInfo.GetFighterInfo().NatonalityId);
		this.informationData.CityLabel.text = Storage.GetGrid<CityGSI>().Get(response.FighterInfo.GetFighterInfo().CityId).Name;
		this.informationData.AgeLabel.text = response.FighterInfo.GetFighterInfo().Age.ToString();
		this.informationData.HeightLabel.text = fighterHelper.GetHeightString(response.FighterInfo.GetFighterInfo().Height);
		this.informationData.WeightLabel.text = fighterHelper.GetWeightString(response.FighterInfo.GetFighterInfo().Weight);
		this.informationData.AssociationLabel.text = Util.UppercaseFirst(response.GymName);
		this.informationData.WinsProgressBar.value = fighterHelper.GetWinsPercentage(response.Records.ToDTOEnumerable<Common.Operations.DataTransferObjects.FighterStatisticsSimpleDTO>());
		// The fraction is scaled and rounded: 0.456 becomes 45.6, rounds to 46 and shows "46%".
		this.informationData.WinsLabel.text = Mathf.Round(fighterHelper.GetWinsPercentage(response.Records.ToDTOEnumerable<Common.Operations.DataTransferObjects.FighterStatisticsSimpleDTO>()) * 100f).ToString() + "%";
		this.tkoCircle.value = fighterHelper.GetKOWinsPercentage(response.Records.ToDTOEnumerable<Common.Operations.DataTransferObjects.FighterStatisticsSimpleDTO>());
		this.informationData.KotkoPercentageLabel.text = string.Format("{0}%", Mathf.Round(this.tkoCircle.value * 100f));
		this.subCircle.value = fighterHelper.GetSubmissionsWinsPercentage(response.Records.ToDTOEnumerable<Common.Operations.DataTransferObjects.FighterStatisticsSimpleDTO>());
		this.informationData.SubPercentageLabel.text = string.Format("{0}%", Mathf.Round(this.subCircle.value * 100f));
		this.decCircle.value = fighterHelper.GetPointsWinsPercentage(response.Records.ToDTOEnumerable<Common.Operations.DataTransferObjects.FighterStatisticsSimpleDTO>());
		this.informationData.DecPercentageLabel.text = string.Format("{0}%", Mathf.Round(this.decCircle.value * 100f));
		// OpenRanking is shown plus one, so a value of 0 displays as rank 1.
		this.rankLabel.text = (response.OpenRanking + 1).ToString();
		this.rankLabel.GetComponentInParent<UITable>().Reposition();
		this.trophiesLabel.text = response.OpenRating.ToString();
		this.trophiesLabel.GetComponentInParent<UITable>().Reposition();
		this.maxTrophiesLabel.text = string.Format("({0})", response.AllTimeHighRanking);
		this.managerNameLabel.text = Util.UppercaseFirst(response.ManagerName);
		this.gymNameLabel.text = Util.UppercaseFirst(response.GymName);
		this.managerFlag.spriteName = fighterHelper.GetFlagSpriteName((byte)response.NationalityId);
		// Enables the first Animator found in the children only after every field has been filled.
		base.GetComponentInChildren<Animator>().enabled = true;
	}

	private void ShowWLDTitles()
	{
		// Each label's first child is taken as its title object.
		this.informationData.WinLabel.transform.GetChild(0).gameObject.SetActive(true);
		this.informationData.LossLabel.transform.GetChild(0).gameObject.SetActive(true);
		this.informationData.DrawLabel.transform.GetChild(0).gameObject.SetActive(true);
	}

	public void ManagerPressed()
	{
		NGUITools.AddChild(Singleton<ScreensManager>.Instance.UIRoot, this.managerProfilePrefab).GetComponent<ManagerProfile>().Init(this.userID);
	}
}
