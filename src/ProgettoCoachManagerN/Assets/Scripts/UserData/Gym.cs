/*
 * Holds the client-side state of a player's gym: fighters keyed by id, opponents, friend
 * relations, bought gym items, hired trainers, owned gym tiers and the chosen gym. Server DTOs are
 * merged into these dictionaries through the Refresh/Update/Add methods. Some methods also send
 * network requests and then merge the results. The fighter-changed and skills-changed events fire
 * after the maps have been updated, so handlers can read the new data. Static storage grids give
 * item and trainer metadata by storage id. The item maps must be kept in step when items are added
 * or deleted.
 */
using System;
using Assets.Scripts;
using Assets.Scripts.UserData;
using Assets.Scripts.Helper;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations.DataTransferObjects;
using UnityEngine;
using Assets.Scripts.User;
using Obravel.Storage;
using System.Collections.Generic;
using System.Linq;
using Common.Operations.RequestAndResponse;
using Common.Operations.RequestAndResponse.Interfaces;
using Obravel.Extentions;
using Obravel.Operations.CustomOperations;
using Obravel.Logger;

public class Gym
{
    public delegate void FighterChanged();

    public delegate void ItemDeletedResponse(long itemID);

    public delegate void SkillsChanged(FighterSkillFullDTO dto);

    /// <summary>
    /// Raised by DeleteItem with the storage item id of the deleted item, not its bought id.
    /// </summary>
    public event ItemDeletedResponse OnItemDeletedReceivedResponse;
    public PlayerData Player { get; private set; }
    /// <summary>
    /// Nothing in this class reads or writes this list apart from its initializer.
    /// </summary>
    public List<CommunityNewsItem> CommunityNews = new List<CommunityNewsItem>();
    public Dictionary<long, FighterInfo> FightersOpponent { get; private set; }
    public List<CampaignFighterInfo> CampaignFighters = new List<CampaignFighterInfo>();
    public List<FriendRelationDTO> FriendsRelations { get; private set; }
    /// <summary>
    /// Maps a storage item id to the bought items of that type, keyed by bought id. For example,
    /// two bought benches with storage id 5 and bought ids 100 and 101 give PairedItems[5] = {100,
    /// 101}.
    /// </summary>
    public Dictionary<short, Dictionary<long, GymBoughtItem>> PairedItems = new Dictionary<short, Dictionary<long, GymBoughtItem>>();
    public List<byte> OwnedGyms = new List<byte>();

    public Gym()
    {
        Player = new PlayerData();
        AllFighters = new Dictionary<long, FighterInfo>();
        Items = new Dictionary<long, GymBoughtItem>();
        PairedItems = new Dictionary<short, Dictionary<long, GymBoughtItem>>();
        HiredTrainersDetailed = new Dictionary<short, TrainerGRSIDetailed>();
        FightersOpponent = new Dictionary<long, FighterInfo>();
        FriendsRelations = new List<FriendRelationDTO>();
    }

    /// <summary>
    /// Adds an opponent only when its id is new. An existing entry is kept as it is and is not
    /// replaced by the argument.
    /// </summary>
    public void RefreshFightersOpponent(FighterInfo fighterInfo)
    {
        if (!FightersOpponent.ContainsKey(fighterInfo.ID))
        {
            FightersOpponent.Add(fighterInfo.ID, fighterInfo);
        }
    }

    FighterChanged _onFighterUpdated;

    public event FighterChanged OnFighterUpdated
    {
        add { _onFighterUpdated += value; }
        remove { _onFighterUpdated -= value; }
    }

    public Dictionary<long, FighterInfo> AllFighters { get; private set; }
    public Dictionary<long, FighterSimpleDTO> AllFightersSimpleData { get; private set; }
    public Dictionary<long, FighterAdditionalDTO> AllFightersAdditionalData { get; private set; }


    /// <summary>
    /// The id must already be in FightersOpponent, because the dictionary indexer throws
    /// KeyNotFoundException otherwise. The additional data is stored only when IsAvailable passes.
    /// </summary>
    public void RefreshFightersOpponent(FighterAdditionalDTO fighterAdditionalDtoInfo, long fighterId)
    {
        if (FightersOpponent[fighterId].IsAvailable())
        {
            FightersOpponent[fighterId].fighterAdditionalDTO = fighterAdditionalDtoInfo;
        }
    }

    /// <summary>
    /// The update goes into this instance. The callback, however, reads the fighter by id from the
    /// gym held by the GymManager singleton.
    /// </summary>
    public void RefreshSimpleDTO(long id, Action<FighterInfo> callback)
    {
        CustomNetwork.Operations.FighterSimpleOp.SendRequest(new OperationResponseHandler<FighterSimpleResponse>(response =>
        {
            UpdateOrAddFighter(response.GetFighter());

            if (callback != null)
                callback(Singleton<GymManager>.Instance.Gym.AllFighters[id]);

        }), new FighterSimpleRequest(id));
    }

    /// <summary>
    /// Merges with shouldUpdate false, so the fighter-updated event fires once after the loop
    /// rather than once per fighter. Ten existing fighters give one event instead of ten. The event
    /// fires even when the response holds no fighters.
    /// </summary>
    public void RefreshFighters(UserFightersResponse response)
    {
        foreach (var f in response.GetFighters())
        {
            UpdateOrAddFighter(f, false);
        }

        if (_onFighterUpdated != null)
        {
            _onFighterUpdated();
        }
    }

    /// <summary>
    /// Each fighter is merged with shouldUpdate true, so every fighter already known raises its own
    /// event. The Add into the local map throws if the same id appears twice in the input.
    /// </summary>
    public void RefreshFighters(IEnumerable<FighterSimpleDTO> fighterSimpleDto)
    {
        Dictionary<long, FighterInfo> updatedFighters = new Dictionary<long, FighterInfo>();

        foreach (FighterSimpleDTO f in fighterSimpleDto)
        {
            UpdateOrAddFighter(f, true);
            updatedFighters.Add(f.Id, AllFighters[f.Id]);
        }
    }

    /// <summary>
    /// A new id gets a fresh FighterInfo and no event. An existing id keeps its FighterInfo object,
    /// so references held elsewhere see the new simple DTO, and the event fires only when
    /// shouldUpdate is true.
    /// </summary>
    public void UpdateOrAddFighter(FighterSimpleDTO fighterSimpleDto, bool shouldUpdate = true)
    {
        if (!AllFighters.ContainsKey(fighterSimpleDto.Id))
        {
            AllFighters.Add(fighterSimpleDto.Id, new FighterInfo(fighterSimpleDto));
        }
        else
        {
            if (AllFighters[fighterSimpleDto.Id].ID != fighterSimpleDto.Id)
            {
                AllFighters[fighterSimpleDto.Id].fighterAdditionalDTO = null;
            }

            AllFighters[fighterSimpleDto.Id].fighterSimpleDTO = fighterSimpleDto;
            if (shouldUpdate)
                if (_onFighterUpdated != null)
                {
                    _onFighterUpdated();
                }
        }
    }


    /// <summary>
    /// Replaces the whole list with a copy of the input.
    /// </summary>
    public void RefreshFriendRelations(IEnumerable<FriendRelationDTO> friendRelations)
    {
        FriendsRelations = friendRelations.ToList();
    }

    /// <summary>
    /// The event fires even when the id was not present.
    /// </summary>
    public void DeleteFighter(long fighterId)
    {
        Log.w("[Gym] DeleteFighter id: {0}", fighterId);
        if (AllFighters.ContainsKey(fighterId))
        {
            AllFighters.Remove(fighterId);
        }

        if (_onFighterUpdated != null)
        {
            _onFighterUpdated();
        }
    }

    /// <summary>
    /// A lazy query over AllFighters. It reflects the dictionary at enumeration time, and changing
    /// AllFighters while enumerating it throws.
    /// </summary>
    public IEnumerable<KeyValuePair<long, FighterInfo>> RecruitableFighters
    {
        get
        {
            return AllFighters.Where(f => f.Value.IsRecruited == false);
        }
    }

    public IEnumerable<KeyValuePair<long, FighterInfo>> OwnedFighters
    {
        get
        {
            return AllFighters.Where(f => f.Value.IsRecruited);
        }
    }

    /// <summary>
    /// Looks up the gym held by the GymManager singleton, not necessarily this instance. Returns
    /// null both for unknown ids and for fighters that are not recruited.
    /// </summary>
    public FighterInfo GetOwnedFighter(long id)
    {
        if (!Singleton<GymManager>.Instance.Gym.AllFighters.ContainsKey(id))
            return null;

        if (!Singleton<GymManager>.Instance.Gym.AllFighters[id].IsRecruited)
            return null;
        return Singleton<GymManager>.Instance.Gym.AllFighters[id];
    }

    // UniversalNetwork
    public void RefreshRecruits(IEnumerable<FighterSimpleDTO> fighters)
    {
        // The ids are copied into a list first because removing entries while enumerating the
        // dictionary would throw.
        List<long> notRecruitedIds = AllFighters.Where(f => !f.Value.IsRecruited).Select(f => f.Key).ToList();

        // Every non-recruited fighter is dropped, so the given list replaces the whole recruitable
        // set, while recruited fighters are kept and updated in place.
        foreach (long id in notRecruitedIds)
        {
            AllFighters.Remove(id);
        }

        foreach (FighterSimpleDTO fd in fighters)
        {
            UpdateOrAddFighter(fd);

        }
    }

    /// <summary>
    /// Updates for fighters not in AllFighters are ignored without notice.
    /// </summary>
    public void UpdateTalent(FighterTalentDTO talentDTO)
    {
        if (AllFighters.ContainsKey(talentDTO.FighterId))
        {
            AllFighters[talentDTO.FighterId].UpdateTalents(talentDTO);
        }
    }

    SkillsChanged _onChangedSkills;

    public event SkillsChanged OnChangedSkills
    {
        add { _onChangedSkills += value; }
        remove { _onChangedSkills -= value; }
    }

    /// <summary>
    /// The skills event fires only when the fighter is known and its skills were updated.
    /// </summary>
    public void UpdateSkill(FighterSkillFullDTO skillDTO)
    {
        if (AllFighters.ContainsKey(skillDTO.FighterId))
        {
            AllFighters[skillDTO.FighterId].UpdateSkills(skillDTO);
            if (_onChangedSkills != null)
            {
                _onChangedSkills(skillDTO);
            }
        }
    }

    public void UpdateTactic(FighterTacticDTO tacticDTO)
    {
        if (AllFighters.ContainsKey(tacticDTO.FighterId))
        {
            AllFighters[tacticDTO.FighterId].UpdateTactics(tacticDTO.StorageTacticId, tacticDTO.Priority);
        }
    }

    Dictionary<long, GymBoughtItem> _Items { get; set; }

    public Dictionary<long, GymBoughtItem> Items
    {
        get
        {
            return _Items;
        }
        set
        {
            _Items = value;
        }
    }

    /// <summary>
    /// Returns null for unknown ids instead of throwing.
    /// </summary>
    public GymBoughtItem GetBoughtItem(long boughtItemID)
    {
        if (!Items.ContainsKey(boughtItemID))
            return null;
        return Items[boughtItemID];
    }

    public GymItem GetGymSceneItem(long boughtItemID)
    {
        if (!Items.ContainsKey(boughtItemID))
            return null;
        return Items[boughtItemID].GymSceneItem;
    }

    /// <summary>
    /// returns storage ids of the bought items
    /// </summary>
    public IEnumerable<short> GetItemIds(List<long> boughtItemIDs)
    {
        return Items.Values.Where(i => boughtItemIDs.Contains(i.BoughtID)).Select(i => i.ID);
    }

    /// <summary>
    /// returns BoughtID with given id
    /// </summary>
    public long? GetBoughtItemId(short itemID)
    {
        GymBoughtItem boughtItem = Items.Values.FirstOrDefault(i => i.ID == itemID);
        if (boughtItem == null)
            return null;
        return boughtItem.BoughtID;
    }

    //Grid api

    public Dictionary<short, TrainerGRSIDetailed> HiredTrainersDetailed { get; set; }

    /// <summary>
    /// Lists the trainer grid entries whose key is not hired. HiredTrainers is the complement, so
    /// together they split the grid.
    /// </summary>
    public IEnumerable<KeyValuePair<short, TrainerGRSI>> AvailableTrainers
    {
        get
        {
            return Storage.GetGrid<TrainerGSI>().Values.Where(t => !HiredTrainersDetailed.ContainsKey(t.Key));
        }
    }

    public IEnumerable<KeyValuePair<short, TrainerGRSI>> HiredTrainers
    {
        get
        {
            return Storage.GetGrid<TrainerGSI>().Values.Where(t => HiredTrainersDetailed.ContainsKey(t.Key));
        }
    }

    public TrainerGRSI GetStorageTrainer(short id)
    {
        return Storage.GetGrid<TrainerGSI>().Get((short)id);
    }

    public byte ChossenGymId { get; private set; }

    /// <summary>
    /// Resolved from the grid on each read, so it follows later SetChosenGym calls.
    /// </summary>
    public GymTypeGRSI CurrentGymTypeGRSI
    {
        get
        {
            return Storage.GetGrid<GymTypeGSI>().Get(ChossenGymId);
        }
    }

    /// <summary>
    /// Keeps OwnedGyms free of duplicates and sorted ascending.
    /// </summary>
    public void SetChosenGym(byte gymId)
    {
        ChossenGymId = gymId;

        if (!OwnedGyms.Contains(gymId))
        {
            OwnedGyms.Add(gymId);
            OwnedGyms.Sort();
        }
    }

    /// <summary>
    /// Max throws InvalidOperationException when OwnedGyms is empty, so at least one gym must have
    /// been set first.
    /// </summary>
    public byte HighestGymTier
    {
        get
        {
            return OwnedGyms.Max();
        }
    }

    /// <summary>
    /// Unknown fighters give the string "0" rather than an error.
    /// </summary>
    public string GetProfessionalRecordOnID(long ID)
    {
        if (!AllFighters.ContainsKey(ID))
        {
            return "0";
        }
        else
        {
            return AllFighters[ID].fighterSimpleDTO.GetProfessionalRecordString();
        }
    }

    public GymBoughtItem AddItem(GymItemDTO gymBoughtItem)
    {
        return AddItem(gymBoughtItem.Id, gymBoughtItem.StorageItemId, gymBoughtItem.PositionX,
            gymBoughtItem.PositionY, gymBoughtItem.Rotation, gymBoughtItem.HasEntranceConnection,
            gymBoughtItem.Changed, gymBoughtItem.Generated);
    }

    /// <summary>
    /// When the storage grid has no entry for itemID, an empty GymBoughtItem is returned and
    /// nothing is stored. Null is returned only when the bought id is already in Items.
    /// </summary>
    public GymBoughtItem AddItem(long ID, short itemID, byte? positionX, byte? positionY, byte? rotation,
        bool? hasEntranceConnection, int changed, int generated)
    {
        GymBoughtItem item = new GymBoughtItem();
        ItemGRSI storageItem = Storage.GetGrid<ItemGSI>().Get(itemID);
        if (storageItem != null)
        {
            // This duplicate check runs before the Add so that Dictionary.Add does not throw on a
            // bought id that is already stored.
            if (Items.ContainsKey(ID))
            {
                Log.e("[Gym] Found the item, can't add the data");
                return null;
            }
            item = new GymBoughtItem();
            Items.Add(ID, item);
            item.BoughtID = ID;
            item.PositionX = positionX;
            item.PositionY = positionY;
            // Runs after both positions are set, since it depends on them.
            item.ResolveMaxPosition();
            item.Rotation = rotation;
            item.HasEntranceConnection = hasEntranceConnection;
            // Gold and token costs both come from the same storage Price through the grid item's
            // converters.
            item.CostGold = storageItem.GetGold(storageItem.Price);
            item.CostTokens = storageItem.GetTokens(storageItem.Price);
            item.Description = storageItem.Desciption;
            item.DisplayName = storageItem.DisplayName;
            item.ID = itemID;
            // The model name is the storage id as text, so storage id 42 gives model "42".
            item.ModelName = itemID.ToString();
            item.Tier = storageItem.Tier;
            item.changedTime = changed;
            item.generationTime = generated;
        }

        return item;
    }

    /// <summary>
    /// When the storage key's inner map holds one entry or fewer, the whole key is removed.
    /// Otherwise only this bought id is removed from it.
    /// </summary>
    public void DeleteItem(long targetItemId)
    {
        if (Items.ContainsKey(targetItemId))
        {
            var gbi = GetBoughtItem(targetItemId);
            if (PairedItems.ContainsKey(gbi.ID))
            {
                if (PairedItems[gbi.ID].Count <= 1)
                {
                    PairedItems.Remove(gbi.ID);
                }
                else if (PairedItems[gbi.ID].ContainsKey(targetItemId))
                {
                    PairedItems[gbi.ID].Remove(targetItemId);
                }

                // The bought item leaves Items only inside the PairedItems branch.
                Items.Remove(targetItemId);

            }

            if (OnItemDeletedReceivedResponse != null)
                OnItemDeletedReceivedResponse(gbi.ID);
        }
    }

    /// <summary>
    /// A missing trainer is logged as an error rather than thrown.
    /// </summary>
    public void RemoveTrainers(GymTrainerDTO trainerDTO)
    {
        if (HiredTrainersDetailed.ContainsKey(trainerDTO.StorageTrainerId))
        {
            HiredTrainersDetailed.Remove(trainerDTO.StorageTrainerId);
        }
        else
        {
            Log.e("[Gym] Can't remove trainer with id {0}", trainerDTO.StorageTrainerId);
        }

    }

    public void UpdateTrainers(IEnumerable<GymTrainerDTO> trainers)
    {
        foreach (GymTrainerDTO trainerDTO in trainers)
        {
            UpdateTrainers(trainerDTO);
        }
    }

    /// <summary>
    /// Known trainers are updated in place, keeping their TrainerGRSIDetailed object. Unknown
    /// trainers are added as new detailed entries.
    /// </summary>
    public void UpdateTrainers(GymTrainerDTO trainerDTO)
    {
        if (HiredTrainersDetailed.ContainsKey(trainerDTO.StorageTrainerId))
        {
            TrainerGRSIDetailed tgsidetaied = HiredTrainersDetailed[trainerDTO.StorageTrainerId];
            tgsidetaied.id = trainerDTO.StorageTrainerId;
            tgsidetaied.dateCreated = trainerDTO.Created;

        }
        else
        {
            Log.i("[Gym] UpdateTrainers added new trainers");
            HiredTrainersDetailed.Add(trainerDTO.StorageTrainerId, new TrainerGRSIDetailed(trainerDTO.StorageTrainerId, trainerDTO.Created));
        }

    }

    /// <summary>
    /// Existing items are moved in place and re-placed in the scene if a scene object exists. New
    /// items are created through AddItem and then indexed in PairedItems.
    /// </summary>
    public void UpdateOrAddItem(GymItemDTO gymItemDTO)
    {
        if (Items.ContainsKey(gymItemDTO.Id))
        {
            var updatedItem = GetBoughtItem(gymItemDTO.Id);
            updatedItem.PositionX = gymItemDTO.PositionX;
            updatedItem.PositionY = gymItemDTO.PositionY;
            updatedItem.ResolveMaxPosition();
            updatedItem.Rotation = gymItemDTO.Rotation;
            updatedItem.HasEntranceConnection = gymItemDTO.HasEntranceConnection;
            updatedItem.changedTime = gymItemDTO.Changed;
            updatedItem.generationTime = gymItemDTO.Generated;

            //this would be handled on gym scene
            if (updatedItem.GymSceneItem != null)
            {
                updatedItem.GymSceneItem.PlaceMe(true);
            }
        }
        else
        {
            // The item is new here, so AddItem will not hit its duplicate check.
            GymBoughtItem boughtItem = AddItem(gymItemDTO);

            //create 2 dimensional list - for easy searching , for easy updating
            if (!PairedItems.ContainsKey(gymItemDTO.StorageItemId))
            {
                Dictionary<long, GymBoughtItem> secondDimensionalPairedDictionary = new Dictionary<long, GymBoughtItem>();
                secondDimensionalPairedDictionary.Add(gymItemDTO.Id, boughtItem);
                PairedItems.Add(gymItemDTO.StorageItemId, secondDimensionalPairedDictionary);
            }
            else if (!PairedItems[gymItemDTO.StorageItemId].ContainsKey(boughtItem.BoughtID))
            {
                PairedItems[gymItemDTO.StorageItemId].Add(boughtItem.BoughtID, boughtItem);
            }
        }
    }

    /// <summary>
    /// ItemsClear destroys the scene objects before the item maps are emptied. Clearing first would
    /// lose the references needed for Destroy. Besides this gym, it also resets the singleton gym's
    /// items and other helper singletons.
    /// </summary>
    public void Reset()
    {
        AllFighters.Clear();
        HiredTrainersDetailed.Clear();
        FightersOpponent.Clear();
        Singleton<GymManager>.Instance.Gym.ItemsClear();
        Singleton<TrainingHelper>.Instance.ClearTrainings();
        Singleton<RestingHelper>.Instance.FighterIds.Clear();
    }

    /// <summary>
    /// Destroys the GameObject behind every placed item, then empties both item maps together so
    /// that PairedItems never points to removed items.
    /// </summary>
    public void ItemsClear()
    {
        foreach (KeyValuePair<long, GymBoughtItem> id in Items)
        {
            if (id.Value.GymSceneItem != null)
            {
                UnityEngine.Object.Destroy(id.Value.GymSceneItem.gameObject);
            }
        }
        Items.Clear();
        PairedItems.Clear();
    }

    //universal api

    public void CompleteFighterFromID(long id, Action<FighterInfo> complete, Action<short> onFail)
    {
        CustomNetwork.Operations.FighterSimpleOp.SendRequest(new OperationResponseHandler<FighterSimpleResponse>(simpleResponse =>
        {
            CustomNetwork.Operations.FighterAdditionalOp.SendRequest(new OperationResponseHandler<FighterAdditionalResponse>(additionalResponse =>
            {
                if (complete != null)
                    complete(new FighterInfo(simpleResponse.GetFighter(), additionalResponse.GetFighter()));
            }), new FighterAdditionalRequest(id), (returnCode) =>
            {
                if (onFail != null)
                {
                    onFail(returnCode);
                }
                else
                {
                    OperationErrorHandler.SimpleMessageShowPopup(returnCode);
                }
            });
        }), new FighterSimpleRequest(id), (errorCode) =>
        {
            if (onFail != null)
            {
                onFail(errorCode);
            }
            else
            {
                OperationErrorHandler.SimpleMessageShowPopup(errorCode);
            }
        });
    }


    /// <summary>
    /// Cached: when the additional DTO is already loaded, no request is sent and complete runs at
    /// once. Callbacks run only when CheckIfUnityExecutable accepts the delegate's method and
    /// target.
    /// </summary>
    public void LoadSingleAdditionalDTO(FighterInfo fighter, Action complete, Action<short> onFail)
    {
        if (fighter.fighterAdditionalDTO == null)
        {
            CustomNetwork.Operations.FighterAdditionalOp.SendRequest(new OperationResponseHandler<FighterAdditionalResponse>(response =>
            {
                fighter.fighterAdditionalDTO = response.GetFighter();
                if (complete != null && ExtensionMethods.CheckIfUnityExecutable(complete.Method, complete.Target))
                    complete();
            }),
            new FighterAdditionalRequest(fighter.ID),
            errorCode =>
            {
                // Errors are always logged, whether or not onFail is given.
                OperationErrorHandler.OnlyWriteLogs(errorCode);
                if (onFail != null && ExtensionMethods.CheckIfUnityExecutable(onFail.Method, onFail.Target))
                    onFail(errorCode);
            });
        }
        else if (complete != null && ExtensionMethods.CheckIfUnityExecutable(complete.Method, complete.Target))
        {
            complete();
        }
    }

    /// <summary>
    /// Sends one request for all fighters that still lack additional data, or for every fighter
    /// when forceUpdate is true. For three fighters where one is already loaded, two ids are sent.
    /// With nothing to load, complete runs without a request.
    /// </summary>
    public void BatchLoadAdditionals(IEnumerable<KeyValuePair<long, FighterInfo>> collection, Action complete, Action<short> onFail, bool forceUpdate = false)
    {
        List<long> idsToLoad = new List<long>();
        foreach (KeyValuePair<long, FighterInfo> fighter in collection)
        {
            if (!forceUpdate && fighter.Value.fighterAdditionalDTO != null)
                continue;

            idsToLoad.Add(fighter.Value.ID);
        }

        if (idsToLoad.Count == 0)
        {
            if (complete != null && ExtensionMethods.CheckIfUnityExecutable(complete.Method, complete.Target))
                complete();
            return;
        }

        CustomNetwork.Operations.FighterAdditionalOp.SendRequest(new OperationResponseHandler<FighterAdditionalResponse>(response =>
        {
            var additionalDTOs = (List<FighterAdditionalDTO>)response.GetFighters();
            // Matches results to fighters by id. Fighters missing from the response keep their
            // previous data.
            foreach (KeyValuePair<long, FighterInfo> fighter in collection)
            {
                var newAdditional = additionalDTOs.Find(o => o.Id == fighter.Value.ID);
                if (newAdditional != null)
                {
                    fighter.Value.fighterAdditionalDTO = newAdditional;
                }
            }
            if (complete != null && ExtensionMethods.CheckIfUnityExecutable(complete.Method, complete.Target))
                complete();
        }),
        new FighterAdditionalRequest(idsToLoad),
        errorCode =>
        {
            OperationErrorHandler.OnlyWriteLogs(errorCode);
            if (onFail != null && ExtensionMethods.CheckIfUnityExecutable(onFail.Method, onFail.Target))
                onFail(errorCode);
        });
    }

    /// <summary>
    /// Loads only the recruited fighters of the singleton gym and uses the cache unless data is
    /// missing.
    /// </summary>
    public void LoadAllAdditionalsInGym(Action complete, Action<short> fail)
    {
        BatchLoadAdditionals(Singleton<GymManager>.Instance.Gym.OwnedFighters, complete, fail);
    }
}
