/*
 * Shows a league table screen on the infinite grid, with a region toggle filled from the keys of
 * the region grid in storage. Pressing the toggle can reset the grid data and supplies the
 * toggle's label, while page requests are answered with an empty list against a fixed scroll count
 * of 100.
 */
using System;
using System.Collections.Generic;
using Common.Models.StorageModels.GridStorageItems;
using UnityEngine;
using Obravel.Storage;

public class LeagueLadder : InfiniteGridScreen
{
    #region EDITOR

    [SerializeField]
    private ButtonToggle RegionToggle;
    
    [SerializeField]
    private UILabel WeightLabel;

    #endregion EDITOR


    public override void Init()
    {
        RegionToggle.Init(Storage.GetGrid<RegionGSI>().Keys, RegionTogglePressed, true);
        base.Init();
    }

    #region LOGIC

    public override void GetData(int startPlace, int count, Action<List<object>> receivedCallback)
    {
        var sourceData = new List<object>();


        receivedCallback.Invoke(sourceData);
    }


    string RegionTogglePressed(byte? id, bool updateData)
    {
        if(updateData)
        {
            ResetData();
        }
        // A null id gives the label "Any"; otherwise the label is the name of the region stored
        // under that id.
        if (id.HasValue) { return Storage.GetGrid<RegionGSI>().Get(id.Value).Name; }
        else return "Any";
    }

    #endregion LOGIC

    protected override int ScrollDataCount { get { return 100; } }

    public override void RefreshScreen()
    {
        NavigationPanelHelper.ChangeCrossPanelTitle("League table");
        base.RefreshScreen();
    }
}
