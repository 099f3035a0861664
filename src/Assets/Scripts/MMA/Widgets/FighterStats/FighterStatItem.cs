/*
 * Shows one skill row in a fighter stats list: the skill name from the FighterStatistic grid, the
 * attempt count, a progress bar built from a prefab, and the success rate as a rounded percentage,
 * plus an optional tutorial highlight.
 */
using Common.Models.StorageModels.GridStorageItems;
using Obravel.Storage;
using UnityEngine;

public class FighterStatItem : MonoBehaviour
{
	public byte skillId { get; private set; }

	public byte _skillIdw;

	[SerializeField]
	private UILabel fighterName;

	[SerializeField]
	private UILabel percent;

	[SerializeField]
	private UILabel value;

    [SerializeField]
    private TweenScale tweenScaleTutorial;

	[SerializeField]
	private SkillsProgressBar barPrefab;

	[SerializeField]
	private Transform barAnchor;

	private SkillsProgressBar bar;

	private TutorialHighlight skillHighlight;

	/// <summary>
	/// successPercent is a fraction from 0 to 1: 0.456 fills the bar to 0.456 and shows 46%. Each
	/// call adds a new bar under barAnchor.
	/// </summary>
	public void Init(byte id, float successPercent, int attemps)
	{
		skillId = id;
		_skillIdw = id;

		fighterName.text = Storage.GetGrid<FighterStatisticGSI>().Get(id).Name;

		value.text = attemps.ToString();

		bar = NGUITools.AddChild(barAnchor.gameObject, barPrefab.gameObject).GetComponent<SkillsProgressBar>();
		bar.value = successPercent;
		bar.SetDarkBG();
		bar.SetCustomSize(420, 40);
		percent.text = Mathf.Round(successPercent * 100) + "%";
	}

    #region Tutorial
    public void ActivateTutorial()
    {
        // Needs a child named HighlightZone that carries a UIWidget.
        skillHighlight = ScreenElementsHelper.GetWidgetHighlight(transform.Find("HighlightZone").GetComponent<UIWidget>(), 0, 0);
    }

    public void HideTutorial()
    {
        if (skillHighlight != null)
            skillHighlight.gameObject.SetActive(false);
    }
    #endregion 
}
