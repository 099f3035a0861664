/*
 * Builds a fixed set of five calls at Start and instantiates one CallButton per call under the
 * grid. It also tracks which button is selected. CallCalled fires the selected call through the
 * ActionDisplay and puts every other button on the global cooldown. EnemyCaller repeatedly picks a
 * random call and shows it through the same display, passing false where CallCalled passes true.
 */
using System;
using System.Collections;
using UnityEngine;

public class CallButtonManager : MonoBehaviour
{
	private CallButton[] btns;

	public CallButton cbPrefab;

	public Transform grid;

	private CallButton selected;

	private CallData aiChosen;

	public ActionDisplay ad;

	private CallData[] availableCalls;

	private void Start()
	{
		this.FillUpWithCalls();
	}

	private IEnumerator EnemyCaller()
	{
		bool calling = true;
		while (calling)
		{
			// Range with int bounds excludes the max, so action runs from 0 to Length. A 0 means
			// no call this round (1 chance in 6 with five calls); any other value minus 1 indexes
			// availableCalls.
			int action = UnityEngine.Random.Range(0, this.availableCalls.Length + 1);
			if (action != 0)
			{
				this.aiChosen = this.availableCalls[action - 1];
				this.AIcalled();
			}
			// Range(2, 5) with ints yields 2, 3 or 4, so the wait is always a whole number of
			// seconds.
			yield return new WaitForSeconds((float)UnityEngine.Random.Range(2, 5));
		}
		yield break;
	}

	private void FillUpWithCalls()
	{
		this.availableCalls = new CallData[]
		{
			new CallData(0, "Growl", "Call_icon_1", 0, 4f),
			new CallData(1, "Shove", "Call_icon_2", -1, 3f),
			new CallData(2, "Guard", "Call_icon_3", 1, 2f),
			new CallData(3, "Headache", "Call_icon_4", 1, 3f),
			new CallData(4, "Ecstasy", "Call_icon_5", 0, 10f)
		};
		this.btns = new CallButton[this.availableCalls.Length];
		for (int a = 0; a < this.btns.Length; a++)
		{
			CallButton callButton = UnityEngine.Object.Instantiate(this.cbPrefab) as CallButton;
			callButton.Init(this.availableCalls[a]);
			callButton.transform.SetParent(this.grid, false);
			this.btns[a] = callButton;
		}
		this.grid.GetComponent<UIGrid>().Reposition();
	}

	public void CallSelected(CallButton _btn)
	{
		if (this.selected != null)
		{
			this.selected.Select(false);
		}
		// Clicking the selected button again only deselects it and clears selected; clicking a
		// different one deselects the old button and selects the new one.
		if (this.selected != _btn)
		{
			this.selected = _btn;
			this.selected.Select(true);
		}
		else
		{
			this.selected = null;
		}
	}

	public void CallCalled()
	{
		if (this.selected != null)
		{
			if (!this.selected.OnCoolDown())
			{
				this.ad.GenerateBubble(this.selected.GetCallData().GetTitle(), true);
				int fxid = this.selected.GetCallData().GetFXID();
				// Calls with a negative FX id, such as Shove's -1, show only the bubble.
				if (fxid >= 0)
				{
					this.ad.AttachFXtoFighter(fxid, true);
				}
				this.selected.Activate();
				// The activated button is skipped here, so only the others get the global
				// cooldown; in CallButton, only DustFX starts a button's own non-global cooldown.
				CallButton[] array = this.btns;
				for (int i = 0; i < array.Length; i++)
				{
					CallButton callButton = array[i];
					if (callButton != this.selected)
					{
						callButton.CoolDown(true);
					}
				}
				this.selected = null;
			}
			else
			{
				this.selected.GetComponent<Animator>().SetTrigger("onCD");
			}
		}
	}

	private void AIcalled()
	{
		this.ad.GenerateBubble(this.aiChosen.GetTitle(), false);
		int fxid = this.aiChosen.GetFXID();
		if (fxid >= 0)
		{
			this.ad.AttachFXtoFighter(fxid, false);
		}
	}
}
