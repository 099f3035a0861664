/*
 * Shared base for high score lists: it holds the region and filter dropdown state and turns it
 * into request parameters. Choosing a region may downgrade the filter, and choosing a filter may
 * switch the region to global, which keeps the two compatible. OnResoursesLoaded selects the
 * user's nationality, builds both dropdowns and triggers the first data reset.
 */
using System.Collections.Generic;

using Obravel.Operations.CustomOperations;
using Common.Operations;
using Common.Operations.RequestAndResponse;
using Common.Operations.DataTransferObjects;
using Common.Models.StorageModels.GridStorageItems;

using Obravel.Storage;
using UnityEngine;

public class HighscoreScreen : InfiniteGridScreen
{
    [SerializeField]
    protected DropDownGrid regionDropdown;
    [SerializeField]
    protected DropDownGrid filterDropdown;

    [SerializeField]
    protected UILabel regionLabel;
    [SerializeField]
    protected UILabel filterLabel;


    /// <summary>
    /// For currentRegion, null is global, 0 is the user's own nationality and any other value is a
    /// region ID; 255 appears only after ForceOffRegions. For currentFilter, 0 is top ranks, 1 is
    /// your rank and 2 is friends.
    /// </summary>
    protected byte? currentRegion;
    protected byte? currentFilter;

    protected byte localRegion;

    /// <summary>
    /// x, y and z hold the user's global, regional and local rank. Subclasses fill them; otherwise
    /// they stay zero.
    /// </summary>
    protected Vector3 userRank = Vector3.zero;

    protected enum RegionSituation
    {
        LOCAL = 0,
        REGIONAL = 1,
        GLOBAL = 2
    }


    public override void OnResoursesLoaded()
    {
        base.OnResoursesLoaded();

        currentRegion = 0;
        localRegion = Storage.GetGrid<NationalityGSI>().Get(AccountState.User.NationalityID).RegionId;

        regionDropdown.Init(GetRegionDic(), RegionChosen);
        filterDropdown.Init(GetFilterDic(), FilterChosen);

        ResetData();
    }

    /// <summary>
    /// Dictionary.Add throws on a repeated key. No region ID in storage may therefore be 255 or 0,
    /// the keys used for global and for the user's own nationality.
    /// </summary>
    private Dictionary<byte, string> GetRegionDic()
    {
        var dic = new Dictionary<byte, string>();

        dic.Add(255, I2.Loc.ScriptLocalization.Game_Common.region_global);
        foreach (byte regionID in Storage.GetGrid<RegionGSI>().Keys)
        {
            dic.Add(regionID, Storage.GetGrid<RegionGSI>().Get(regionID).Name);
        }
        dic.Add(0, Storage.GetGrid<NationalityGSI>().Get(AccountState.User.NationalityID).Name);

        return dic;
    }

    protected virtual Dictionary<byte, string> GetFilterDic()
    {
        var dic = new Dictionary<byte, string>();
        dic.Add(0, "Top Ranks");
        dic.Add(1, "Your Rank");
        dic.Add(2, "Friends");

        return dic;
    }

    protected RegionSituation GetRegionSituation()
    {
        if (currentRegion == null) return RegionSituation.GLOBAL;
        if (currentRegion == 0) return RegionSituation.LOCAL;
        return RegionSituation.REGIONAL;
    }

    /// <summary>
    /// Your rank is unavailable only for a region that is not the user's own. If the user's
    /// nationality lies in region 3, choosing region 5 disables it, while global, local and region
    /// 3 keep it.
    /// </summary>
    private bool MyFilterAvailable()
    {
        return (GetRegionSituation() != RegionSituation.GLOBAL && currentRegion != localRegion) ? GetRegionSituation() == RegionSituation.LOCAL : true;
    }

    private bool FriendFilterAvailable()
    {
        return GetRegionSituation() == RegionSituation.GLOBAL;
    }

    private void ForceOffFilters()
    {
        if (currentFilter == null) return;

        // The checks run in order, so friends in an unavailable scope can fall through to top
        // ranks: 2 becomes 1, then 0.
        if (currentFilter == 2 && !FriendFilterAvailable()) currentFilter = 1;
        if (currentFilter == 1 && !MyFilterAvailable()) currentFilter = 0;

        filterDropdown.ExternalSelection((byte)currentFilter);
        filterLabel.text = filterDropdown.GetSelectedValue().Value;
    }

    private void ForceOffRegions()
    {
        // 255 is written instead of null because it is the dropdown's key for global. GetRegion
        // maps it back to no region.
        if (currentFilter == 1 && !MyFilterAvailable()) currentRegion = 255;
        else if (currentFilter == 2 && !FriendFilterAvailable()) currentRegion = 255;
        else return;

        regionDropdown.ExternalSelection((byte)currentRegion);
        regionLabel.text = regionDropdown.GetSelectedValue().Value;
    }

    protected void RegionChosen(KeyValuePair<byte, string> _region, bool reset)
    {
        currentRegion = _region.Key == 255 ? null as byte? : _region.Key;
        regionLabel.text = _region.Value;

        ForceOffFilters();

        if (reset) ResetData();
    }

    protected void FilterChosen(KeyValuePair<byte, string> _filter, bool reset)
    {
        currentFilter = _filter.Key;
        filterLabel.text = _filter.Value;

        ForceOffRegions();

        if (reset) ResetData();
    }

    public void SeeRegions()
    {
        regionDropdown.ToggleOpen();
    }

    public void SeeFilters()
    {
        filterDropdown.ToggleOpen();
    }

    protected int GetModifiedStartValue(int startPlace)
    {
        float rank = userRank.x;
        if (GetNationality() != null) rank = userRank.z;
        else if(GetRegion() != null) rank = userRank.y;

        // Example: local scope, your-rank filter, userRank.z of 2 and startPlace 0 give -1, which
        // is clamped to 0. Any other filter returns startPlace unchanged.
        return Mathf.Max(0, currentFilter == 1 ? (int)rank - 3 + startPlace : startPlace);
    }

    protected virtual byte? GetNationality()
    {
        if (currentRegion != null && currentRegion == 0) return AccountState.User.NationalityID;
        return null;
    }

    protected virtual byte? GetRegion()
    {
        if (currentRegion == 0 || currentRegion == 255) return null;
        return currentRegion;
    }
}
