/*
 * Shows one skill row in a grid: a name from the skill grid storage, a points label, and a
 * progress bar made from a prefab and placed at barLoc. The byte-id Init builds the bar, so
 * UpdateSkill can move the bar only after that overload has run. The name-only Init makes no bar,
 * and UpdateSkill then changes just the points text. ActivateTutorialLight puts a highlight over
 * the background widget and keeps it so DeactivateTutorialLight can destroy it.
 */
using UnityEngine;
using I2.Loc;

public class SkillsListItem : GridItem
{
	[SerializeField]
	SkillsProgressBar SkillsProgressPrefab;
    [SerializeField]
    UILabel SkillNameLabel;
    [SerializeField]
    UILabel SkillPoints;
    [SerializeField]
    Transform barLoc;
    [SerializeField]
    GameObject tutorialLight;
    [SerializeField]
    UISprite background;


    /// <summary>
    /// Set only by the byte-id Init and stays null after the string Init, which is why UpdateSkill
    /// checks it.
    /// </summary>
    private SkillsProgressBar SkillsProgress;
    public byte skillId;
    private TutorialHighlight highLight;


    public void Init(byte skillNameId, int skillPoints, float skillsProgress, bool isAttribute = false)
    {
        skillId = skillNameId;
        SkillNameLabel.text = Obravel.Storage.Storage.GetGrid<Common.Models.StorageModels.GridStorageItems.SkillGSI>().Get(skillNameId).ShortName;
        SkillPoints.text = skillPoints.ToString();

        // Each call adds another bar child under this row; the bar is placed at barLoc's local
        // position, not parented to barLoc.
        SkillsProgress = NGUITools.AddChild(this.gameObject, SkillsProgressPrefab.gameObject).GetComponent<SkillsProgressBar>();
        SkillsProgress.value = skillsProgress;
        SkillsProgress.transform.localPosition = barLoc.localPosition;

	    if (isAttribute) {
		    SkillsProgress.SetPurple();
	    }
    }

    public void Init(string _name, int _skillPoints)
    {
        SkillNameLabel.text = _name;
        SkillPoints.text = _skillPoints.ToString();
    }

    public void UpdateSkill(int amount, float progress)
    {
        SkillPoints.text = amount.ToString();
        if (SkillsProgress != null)
        {
            SkillsProgress.value = progress;
        }
    }


    public void SetBG(bool _bg)
    {
        background.enabled = _bg;
    }

    public void ActivateTutorialLight()
    {
        // The -19 and -25 offsets go straight to the helper, and the returned highlight is stored
        // for DeactivateTutorialLight.
        highLight = ScreenElementsHelper.GetWidgetHighlight(background.GetComponent<UIWidget>(), -19, -25);
    }

    public void DeactivateTutorialLight()
    {
        // Does nothing when no highlight was made.
        if (highLight != null)
        {
            Destroy(highLight.gameObject);
        }
    }
}
