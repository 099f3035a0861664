using UnityEngine;

// <summary>
// A gold and tokens amount (a price or the user's currency); a part is shown when its amount is above zero,
// or zero too for the user's currency; when neither is, the gold part is.
// </summary>
public class CurrencyPrice : MonoBehaviour
{
	[SerializeField]
	private GameObject goldPart;
	[SerializeField]
	private UILabel goldLabel;
	[SerializeField]
	private GameObject tokensPart;
	[SerializeField]
	private UILabel tokensLabel;
	[SerializeField]
	private GameObject background;
	[SerializeField]
	private UITable table;

	public void Init(int gold, int tokens, float scale, Color32 color, bool userCurrency, UIWidget.Pivot alignPivot = UIWidget.Pivot.Center, bool background = false)
	{
		transform.localScale = Vector3.one * scale;
		goldLabel.pivot = alignPivot;
		tokensLabel.pivot = alignPivot;
		this.background.SetActive(background);
		ChangeColor(color);
		UpdateValues(gold, tokens, userCurrency);
	}

	public void UpdateValues(int gold, int tokens, bool showZero)
	{
		goldLabel.text = Util.BigNumberCommas(gold);
		tokensLabel.text = Util.BigNumberCommas(tokens);
		goldPart.SetActive(gold > 0 || (showZero && gold == 0));
		tokensPart.SetActive(tokens > 0 || (showZero && tokens == 0));
		if (!goldPart.activeSelf && !tokensPart.activeSelf)
			goldPart.SetActive(true);
		table.Reposition();
	}

	public void SetFreePrice()
	{
		goldPart.SetActive(true);
		tokensPart.SetActive(false);
		goldLabel.text = I2.Loc.ScriptLocalization.Game_Common.Free;
		table.Reposition();
	}

	public void ChangeColor(Color32 color)
	{
		goldLabel.color = color;
		tokensLabel.color = color;
	}
}
