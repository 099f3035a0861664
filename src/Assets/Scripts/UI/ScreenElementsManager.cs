/*
 * Builds and keeps up the NGUI grid contents for several screens: fighter rosters, tournament and
 * tutorial lists, equipment shop lists and difficulty choices. The fighter coroutines add one
 * prefab copy per fighter, spaced so the whole list appears over about a tenth of a second. Each
 * card is stored in a shared sorted list keyed by fighter, and that list is then handed to a
 * callback. The grid, prefab and callbacks from the latest fighter call stay in static fields.
 * UpdateView, subscribed to the gym's fighter-updated event, uses them to add cards for new
 * fighters and destroy cards for departed ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Helper;
using Assets.Scripts.User;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations.DataTransferObjects;
using UnityEngine;
using Obravel.Storage;
using Object = UnityEngine.Object;

public static class ScreenElementsManager
{
    /// <summary>
    /// Card per fighter. UpdateView removes entries by looking them up with FighterBase.ID, so the
    /// keys used when adding have to equal the fighters' IDs for removal to find them.
    /// </summary>
    private static SortedList<long, FighterInformationElements> fighterInformation = new SortedList<long, FighterInformationElements>();
    /// <summary>
    /// Scratch list for UpdateView. Cards to delete are collected first because removing from
    /// fighterInformation while enumerating it would throw InvalidOperationException.
    /// </summary>
    private static readonly List<long> fightersToRemove = new List<long>();

    /// <summary>
    /// Set by the most recent fighter populate call and reused by UpdateView, so new cards match
    /// whatever grid and prefab that call used.
    /// </summary>
    private static GameObject prefab;
    private static UIGrid grid;
    private static Action<FighterInformationElements> OnClickCallback;
    private static Action<FighterInformationElements, bool> OnTickCallback;

    // My Fighters Methods

    public static IEnumerator PopulateFighters(
        UIGrid _grid,
        GameObject _prefab,
        Dictionary<long, FighterInfo> fighters,
        Action<FighterInformationElements> _OnClickCallback,
        Action<FighterInformationElements, bool> _OnTickCallback,
        FightersTable.HeavyListReceiver _callback)
    {
        Obravel.Logger.Log.i("[ScreenElementsManager] PopulateFighters");

        grid = _grid;
        OnClickCallback = _OnClickCallback;
        OnTickCallback = _OnTickCallback;

        // Old children are destroyed immediately, so they are not laid out alongside the new
        // cards.
        ClearGrid(grid);

        // Empties the existing instance in place, which also empties the list an earlier callback
        // received; the tournament and tutorial paths allocate a new list instead.
        fighterInformation.Clear();

        prefab = _prefab;

        // Cards are created in ascending key order. Fighters that are not recruited get no card
        // but still cost one delay step.
        foreach (var f in fighters.OrderBy(f => f.Key))
        {
            if (f.Value.IsRecruited)
            {
                var prefabInstance = NGUITools.AddChild(grid.gameObject, prefab);

                var myIcon = IconManager.Instance.GetIcon(IconType.FighterFace, f.Value.ID);

                var elements = prefabInstance.GetComponent<FighterInformationElements>();
                elements.Init(f.Value, OnClickCallback, OnTickCallback, myIcon);

                // Keys come from a dictionary and the list was just cleared, so Add meets no
                // duplicates here.
                fighterInformation.Add(f.Key, elements);

                grid.Reposition();
            }


            // The delay spreads creation over roughly 0.1 s in total, e.g. 20 fighters wait 0.005
            // s each. An empty dictionary never enters the loop, so there is no division by zero.
            yield return new WaitForSeconds(0.1f/fighters.Count);
        }

        if (_callback != null) _callback(fighterInformation);

        // UpdateView starts reacting only after the full set of cards exists.
        StartListeningToFightersUpdates();

        yield return 0;
    }

    public static IEnumerator PopulateTournamentFighters(
        UIGrid _grid,
        GameObject _prefab,
        IEnumerable<KeyValuePair<long, FighterInfo>> fighters,
        Action<FighterInformationElements> _OnClickCallback,
        Action<FighterInformationElements, bool> _OnTickCallback,
        FightersTable.HeavyListReceiver _callback)
    {
        Obravel.Logger.Log.i("[ScreenElementsManager] PopulateFighters");

        grid = _grid;
        OnClickCallback = _OnClickCallback;
        OnTickCallback = _OnTickCallback;

        ClearGrid(grid);

        fighterInformation = new SortedList<long, FighterInformationElements>();
        prefab = _prefab;

        // Counted up front because an IEnumerable has no Count property; the result only sizes the
        // per-card delay.
        var fightersCount = fighters.Count();
        foreach (var f in fighters.OrderBy(f => f.Key))
        {
            var prefabInstance = NGUITools.AddChild(grid.gameObject, prefab);
            var myIcon = IconManager.Instance.GetIcon(IconType.FighterFace, f.Value.ID);

            var elements = prefabInstance.GetComponent<TournamentFighterInformation>();
            // Status, tier and the final flag are picked at random per card. Random.Range(0, 2)
            // returns 0 or 1 because the integer maximum is exclusive.
            elements.Init(f.Value, 
                OnClickCallback, OnTickCallback, myIcon, EnumExtensions.GetRandomEnumValue<FighterTournamentStatus>(), 
                EnumExtensions.GetRandomEnumValue<TournamentTiers>(), (UnityEngine.Random.Range(0, 2) == 1));

            // Keyed by the fighter's ID rather than the pair's key.
            fighterInformation.Add(f.Value.ID, elements);

            grid.Reposition();

            yield return new WaitForSeconds(0.1f / fightersCount);
        }

        if (_callback != null) _callback(fighterInformation);

        // Tournament cards are not kept in sync with the gym, so any existing UpdateView
        // subscription is dropped.
        StopListeningToFightersUpdates();

        yield return 0;
    }

    public static IEnumerator PopulateTutorialFighters(
        UIGrid _grid,
        GameObject _prefab,
        List<FighterSimpleDataJson> fighters,
        Action<FighterInformationElements> _OnClickCallback,
        Action<FighterInformationElements, bool> _OnTickCallback,
        FightersTable.HeavyListReceiver _callback)
    {
        Obravel.Logger.Log.i("[ScreenElementsManager] PopulateFighters");

        grid = _grid;
        OnClickCallback = _OnClickCallback;
        OnTickCallback = _OnTickCallback;

        ClearGrid(grid);

        fighterInformation = new SortedList<long, FighterInformationElements>();
        prefab = _prefab;
        for (var i = 0; i < fighters.Count; i++)
        {
            var fighterGO = NGUITools.AddChild(grid.gameObject, prefab);

            var fighter = fighters[i];

            var myIcon = IconManager.Instance.GetIcon(IconType.FighterFace, fighter.ID);

            var elements = fighterGO.GetComponent<RosterFighterInformation>();
            // The tutorial setup receives no tick callback.
            elements.TutorialInit(fighter, OnClickCallback, myIcon);

            fighterInformation.Add(fighter.ID, elements);

            grid.Reposition();

            yield return new WaitForSeconds(0.1f/fighters.Count);
        }

        // The event subscription is left as it was before this call.
        if (_callback != null) _callback(fighterInformation);

        yield return 0;
    }

    public static void StopListeningToFightersUpdates()
    {
        Singleton<GymManager>.Instance.Gym.OnFighterUpdated -= UpdateView;
    }

    public static void StartListeningToFightersUpdates()
    {
        // Removing before adding keeps repeated calls from stacking handlers, because removing a
        // handler that is not attached does nothing on a standard event.
        Singleton<GymManager>.Instance.Gym.OnFighterUpdated -= UpdateView;
        Singleton<GymManager>.Instance.Gym.OnFighterUpdated += UpdateView;
    }

    public static void FightersDestroyed()
    {
        // Stopping listening to fighters updates
        StopListeningToFightersUpdates();
    }


    /// <summary>
    /// Brings the cards in line with the gym in two passes: it adds missing owned fighters using
    /// the stored grid, prefab and callbacks, then destroys cards whose fighter is gone.
    /// </summary>
    public static void UpdateView()
    {
        Obravel.Logger.Log.i("[ScreenElementsManager] UpdateView");

        // Updating all fighterInformation
        foreach (var f in Singleton<GymManager>.Instance.Gym.OwnedFighters)
        {
            // Only owned fighters without a card get one, so calling this repeatedly does not
            // duplicate cards.
            if (!fighterInformation.ContainsKey(f.Key))
            {
                Obravel.Logger.Log.i("[ScreenElementsManager] UpdateView added new fighter: {0}", f.Value.fighterSimpleDTO.Info.GetFighterInfo().FirstName);
                var prefabInstance = NGUITools.AddChild(grid.gameObject, prefab);

                var myIcon = IconManager.Instance.GetIcon(IconType.FighterFace, f.Value.ID);

                var elements = prefabInstance.GetComponent<FighterInformationElements>();
                elements.Init(f.Value, OnClickCallback, OnTickCallback, myIcon);

                fighterInformation.Add(f.Key, elements);

                // Inactive children are skipped when the grid lays out.
                grid.hideInactive = true;
                grid.Reposition();
            }
        }

        fightersToRemove.Clear();

        foreach (var f in fighterInformation)
        {
            // Presence is checked against AllFighters rather than OwnedFighters, so a card stays
            // while its fighter remains anywhere in the gym.
            if (!Singleton<GymManager>.Instance.Gym.AllFighters.ContainsKey(f.Value.FighterBase.ID))
            {
                fightersToRemove.Add(f.Value.FighterBase.ID);
            }
        }

        foreach (var f in fightersToRemove)
        {
            Obravel.Logger.Log.i("[ScreenElementsManager] UpdateView 2Remove fighter: {0}.", f);

            // Destroy is deferred until the end of the frame, which is why the layout is redone
            // later instead of right here.
            Object.Destroy(fighterInformation[f].gameObject);
            fighterInformation.Remove(f);
        }

        Singleton<Invoker>.Instance.ExecuteAction(.5f, () =>
                                                       {
                                                           // The null check also catches a UIGrid that has
                                                           // since been destroyed, through Unity's overloaded
                                                           // equality.
                                                           if (grid != null) grid.Reposition();
                                                       });
    }

    /// <summary>
    /// Passes each training timing to its bought gym item, but only when that item is placed in the
    /// current gym.
    /// </summary>
    public static void RefreshTrainings(Dictionary<long, TrainingHelper.TimingModel> trainings)
    {
        foreach (var training in trainings)
        {
            if (Singleton<GymDesignManager>.Instance.CurrentGym.ItemsInGym.Contains(training.Value.trainingDto.GymItemId))
            {
                Singleton<GymManager>.Instance.Gym.GetBoughtItem(training.Value.trainingDto.GymItemId).ProvideTraining(training.Value);
            }
        }
    }

    // Equipment Lists
    public static List<ShopEquipmentElements> PopulateEquipmentListItems(UIGrid grid, GameObject prefab, byte category, Action<ShopEquipmentElements, bool> OnClickCallback, byte highestGymTier)
    {
        ClearGrid(grid);

        var itemList = new List<ShopEquipmentElements>();

        // Walks every stored item, skipping other categories and items that have no icon.
        foreach (var i in Storage.GetGrid<ItemGSI>().Values)
        {
            var item = i.Value;

            if (item.ItemCategoryId != category) continue;

            if (IconManager.Instance.GetIcon(IconType.GymItem, i.Key) == null) continue;

            var prefabInstance = NGUITools.AddChild(grid.gameObject, prefab);
            var myIcon = IconManager.Instance.GetIcon(IconType.GymItem, i.Key);

            var itemInformation = prefabInstance.GetComponent<ShopEquipmentElements>();
            // An item is unlocked when its tier is at most the highest gym tier, e.g. item tier 3
            // with gym tier 2 is locked.
            itemInformation.Init(i.Key, OnClickCallback, myIcon, ItemUnlocked(item.Tier, highestGymTier), false, false);
            itemInformation.name = item.DisplayName + item.Tier;

            itemList.Add(itemInformation);
        }

        grid.onCustomSort = SortLocked;
        grid.sorting = UIGrid.Sorting.Custom;

        // Reposition orders the children through SortTier, lowest tier first.
        grid.onCustomSort = SortTier;
        grid.sorting = UIGrid.Sorting.Custom;

        grid.Reposition();

        // GetComponentInParent searches this object and its ancestors. Resetting moves the list
        // back to its starting position.
        if (grid.GetComponentInParent<UIScrollView>() != null) grid.GetComponentInParent<UIScrollView>().ResetPosition();

        return itemList;
    }

    private static bool ItemUnlocked(byte itemTier, byte gymTier)
    {
        return itemTier <= gymTier;
    }

    public static int SortLocked(Transform a, Transform b)
    {
        // Booleans compare false before true, so unlocked entries sort ahead of locked ones.
        return a.GetComponent<ShopEquipmentElements>().isLocked.CompareTo(b.GetComponent<ShopEquipmentElements>().isLocked);
    }

    public static int SortTier(Transform a, Transform b)
    {
        // Ascending tier; equal tiers return 0 and keep no defined order between them.
        return a.GetComponent<ShopEquipmentElements>().myItem.Tier.CompareTo(b.GetComponent<ShopEquipmentElements>().myItem.Tier);
    }

    public static void PopulateEquipmentListItemsTutorial(UIGrid grid, GameObject prefab, byte category, int itemId, Action<ShopEquipmentElements, bool> OnClickCallback)
    {
        ClearGrid(grid);


        foreach (var i in Storage.GetGrid<ItemGSI>().Values)
        {
            var item = i.Value;

            if (item.ItemCategoryId != category) continue;

            var prefabInstance = NGUITools.AddChild(grid.gameObject, prefab);
            var myIcon = IconManager.Instance.GetIcon(IconType.GymItem, i.Key);

            var itemInformation = prefabInstance.GetComponent<ShopEquipmentElements>();
            // Only the item matching itemId gets the click callback and a true fifth argument;
            // every other item gets null and false. All of them are passed as unlocked.
            if (i.Key == itemId)
                itemInformation.Init(i.Key, OnClickCallback, myIcon, true, true, false);
            else
                itemInformation.Init(i.Key, null, myIcon, true, false, false);

            itemInformation.name = item.DisplayName;
        }

        grid.Reposition();
    }

    public static InventoryItem CreateInventoryItem(UIGrid grid, InventoryItem prefab, Action<InventoryItem> OnPress, List<long> items, Texture2D _icon)
    {
        // Adds the copy under the grid and initialises it without calling Reposition.
        var item = NGUITools.AddChild(grid.gameObject, prefab.gameObject).GetComponent<InventoryItem>();
        item.Init(items, OnPress, _icon, grid);
        return item;
    }

    private static bool DifficultyUnlocked(byte difficulty, byte gymTier)
    {
        // Only the difficulty key decides: keys 0 to 2 are unlocked and 3 or higher locked, e.g. 2
        // gives true and 3 gives false.
        return difficulty < 3;
    }

    public static IEnumerator PopulateDifficultyItems(MMAScreen screen, UIGrid grid, GameObject prefab,
                                                        Dictionary<byte, QuickFightGRSI> list, Action<Difficulty> onClickAction, byte highestGymTier, bool hideCost = false)
    {
        ClearGrid(grid);

        // One wait before the first item plus one after each, so 4 difficulties take about 0.5 s
        // to appear.
        yield return new WaitForSeconds(0.1f);

        foreach (var data in list)
        {
            var item = NGUITools.AddChild(grid.gameObject, prefab).GetComponent<Difficulty>();
            // Plays each entry's animation at 70% speed.
            item.GetComponent<Animator>().speed = 0.7f;
            item.Init(data.Value, data.Key, onClickAction, DifficultyUnlocked(data.Key, highestGymTier));
            if (hideCost)
                item.HideCosts();

            grid.Reposition();

            yield return new WaitForSeconds(0.1f);
        }

    }

    private static void ClearGrid(UIGrid grid)
    {
        // Takes a snapshot of the children so destroying them does not disturb the loop.
        // DestroyImmediate removes them at once, so new cards added afterwards are not laid out
        // with the old ones.
        var transGridList = grid.GetChildList();

        for (int i = 0; i < transGridList.Count; i++)
        {
            Object.DestroyImmediate(transGridList[i].gameObject);
        }
    }

    private static void ClearContainer<T>(Transform container) where T : MonoBehaviour
    {
        var elements = container.GetComponentsInChildren<T>();

        foreach (var element in elements)
        {
            Object.Destroy(element.gameObject);
        }
    }
}
