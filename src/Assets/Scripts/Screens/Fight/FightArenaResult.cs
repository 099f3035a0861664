/*
 * The result screen for a fight. SetResult starts the base tween sequencer, picks a header texture
 * from Resources, tweens the wins, losses or draws label, and turns the particles off for anything
 * except a win. UpdateRecord fills the record labels, and CampaignRecord swaps the record for the
 * campaign text. The label properties let outside code fill the result, name, condition and score.
 */
using I2.Loc;
using UnityEngine;

public class FightArenaResult : FightResultBase
{
	
	[SerializeField]
	UITexture headerTexture;
	[SerializeField]
	GameObject glitterParticles;
	[SerializeField]
	GameObject glowParticles;
	[SerializeField]
	UILabel winsLabel;
	[SerializeField]
	UILabel lossesLabel;
	[SerializeField]
	UILabel drawsLabel;
	[SerializeField]
	UILabel resultLabel;
	[SerializeField]
	UILabel fighterName;
    [SerializeField]
    UILabel resultCondition;
	[SerializeField]
	UILabel record;
	[SerializeField]
	UILabel score;
	[SerializeField]
	GameObject campaignLabel;

    public UILabel ResultLabel { get { return resultLabel; } }
    public UILabel FighterName { 
        get { return fighterName; } 
    }
    public UILabel ResultCondition { get { return resultCondition; } }
	public UILabel Score { get { return score; } }

	public void SetResult(bool won, byte winType)
	{
		base.SetResult ();

	    // The draw check comes first and uses winType, so won is not consulted for a draw.
	    if (winType != (byte) Common.Enums.FightResultTypesEnum.Draw)
	    {
	        if (won)
	        {
	            headerTexture.mainTexture = (Texture2D) Resources.Load("PreRender_Winner");
	            winsLabel.GetComponent<MultiTweener>().TweenAll();
	        }
	        else
	        {
	            headerTexture.mainTexture = (Texture2D) Resources.Load("PreRender_Lose");
	            glitterParticles.SetActive(false);
	            glowParticles.SetActive(false);
	            lossesLabel.GetComponent<MultiTweener>().TweenAll();
	        }
	    }
	    else
	    {
		    headerTexture.mainTexture = (Texture2D) Resources.Load("PreRender_Draw");
		    glitterParticles.SetActive(false);
		    glowParticles.SetActive(false);
            drawsLabel.GetComponent<MultiTweener>().TweenAll();
        }

	    // The texture's native size is applied, then the scale is set to zero so the header starts
	    // invisible.
	    headerTexture.MakePixelPerfect();
        headerTexture.transform.localScale = Vector3.zero;
	}

    public void UpdateRecord(string[] record)
	{
		// The record array is read as wins, losses, draws at indices 0, 1 and 2, so it needs at
		// least three entries.
		winsLabel.text = record[0];
		drawsLabel.text = record[2];
		lossesLabel.text = record[1];
		// The table that holds the wins label is laid out again to fit the new text widths.
		winsLabel.GetComponentInParent<UITable>().Reposition();
	}

	/// <summary>
	/// Shows the campaign no-record text and hides the record group (the wins label's parent) and
	/// the campaign label.
	/// </summary>
	public void CampaignRecord(bool win)
	{
		record.text = ScriptLocalization.Game_Fight.campaign_no_record;
		winsLabel.transform.parent.gameObject.SetActive(false);
		campaignLabel.SetActive(false);
	}
}
