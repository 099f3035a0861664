/*
 * Lists a friend's fighters so the player can pick one as the quick-fight opponent. Init preloads
 * their icons and the load callback builds the list; a click opens FighterSelectQuick in fighter
 * mode with the pick as the opponent.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.User;

public class FighterSelectFriendly : FighterSelect
{
	private FighterInfo selectedFighter;
	private Dictionary<long, FighterInfo> fighters;
	private byte difficultyID;

	public void Init(Dictionary<long, FighterInfo> fighters)
	{
		this.fighters = fighters;
		Singleton<IconManager>.Instance.PreloadFightersFromList(fighters,this, false);
	}

	public override void OnResoursesLoaded()
	{
		// Builds the list only after the icons from Init have loaded, using the stored dictionary.
		base.Init(fighters, OnFighterClick, null, false, true, false, MMAScreen_Type.Fight_Quick_FighterSelect);
	}

	private void OnFighterClick(FighterInfo theFighter)
	{
		selectedFighter = theFighter;
		var bundle = mmaManager.OpenNewBundleScreen(MMAScreen_Type.Fight_Quick_FighterSelect) as FighterSelectQuick;
		bundle.InitFighterMode(selectedFighter);
	}

	public override void RefreshScreen()
	{
		base.RefreshScreen();
		NavigationPanelHelper.ChangeCrossPanelTitle(I2.Loc.ScriptLocalization.Screens_Titles.friendFighterSelect, false);
	}
}
