/*
 * Keeps the player's Gym model alive across scene loads and syncs it with the server. Each request
 * method sends one server operation, or a chain of them, and changes the local Gym only inside a
 * success callback. The item methods report back through optional onSuccess and onFail actions.
 * The skill-point helpers rebuild the level table from the FighterLevelGSI grid on every call and
 * turn a fighter's total skill points into progress within its level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations.DataTransferObjects;
using Common.Operations.RequestAndResponse;
using Obravel.Logger;
using Obravel.Storage;

public class GymManager : Singleton<GymManager>
{
    private Gym gym;

    public Gym Gym
    {
        get
        {
            // The Gym is created on first read, so callers never get null; LoadingManager resets
            // this same instance on reload.
            if (gym == null)
                gym = new Gym();
            return gym;
        }
    }

    private void Start()
    {
        // Keeps the manager, and with it the Gym, through scene loads.
        DontDestroyOnLoad(gameObject);
    }

    #region Update

    public void UpdateData()
    {
        // Runs the sync, then the fighters request, then the trainers request, each started inside
        // the previous success callback. A failure at any step only logs and stops the chain, so
        // the main screen is not notified.
        RequestHelper.SyncInfoWithServer(() =>
        {
            CustomNetwork.Operations.UserFightersOp.SendRequest(fightersResponse =>
            {
                Gym.RefreshFighters(fightersResponse);

                CustomNetwork.Operations.GymTrainersOp.SendRequest(trainersResponse =>
                {
                    Gym.UpdateTrainers(trainersResponse.GetGymTrainers());
                    Singleton<ScreensManager>.Instance.NotifyMainScreen();
                }, new GymTrainersRequest(), OperationErrorHandler.OnlyWriteLogs, null);
            }, new UserFightersRequest(), OperationErrorHandler.OnlyWriteLogs, null);
        }, OperationErrorHandler.OnlyWriteLogs);
    }

    #endregion

    #region Items

    public void PlaceItemsRequest(List<PutGymItemDTO> items, Action onSuccess, Action onFail)
    {
        // An empty list succeeds at once, with no server call.
        if (items.Count == 0)
        {
            if (onSuccess != null) onSuccess();
            return;
        }

        CustomNetwork.Operations.PutGymItemOp.SendRequest(response =>
        {
            // The placement is copied onto local items only after the server accepts the whole
            // list; ids not found locally are skipped.
            foreach (PutGymItemDTO put in items)
            {
                GymBoughtItem boughtItem = Gym.GetBoughtItem(put.GymItemId);
                if (boughtItem == null)
                    continue;
                boughtItem.PositionX = put.PositionX;
                boughtItem.PositionY = put.PositionY;
                boughtItem.ResolveMaxPosition();
                boughtItem.Rotation = put.Rotation;
                boughtItem.HasEntranceConnection = put.HasEntranceConnection;
            }
            if (onSuccess != null) onSuccess();
        }, new PutGymItemRequest(items), errorCode =>
        {
            OperationErrorHandler.OnlyWriteLogs(errorCode);
            // On failure no local item is moved.
            if (onFail != null) onFail();
        }, null);
    }

    public void UnputItemsRequest(long[] boughtItemIds, Action onSuccess, Action onFail)
    {
        // Starts the one-by-one chain at the first id.
        UnputItem(boughtItemIds, 0, onSuccess, onFail);
    }

    // The items go one request each, one after the other.
    private void UnputItem(long[] boughtItemIds, int index, Action onSuccess, Action onFail)
    {
        // Ends the chain once every id is done; an empty array succeeds at once.
        if (index >= boughtItemIds.Length)
        {
            if (onSuccess != null) onSuccess();
            return;
        }

        CustomNetwork.Operations.UnPutGymItemOp.SendRequest(response =>
        {
            GymBoughtItem boughtItem = Gym.GetBoughtItem(boughtItemIds[index]);
            if (boughtItem != null)
            {
                // Nulling position, rotation and the entrance flag undoes what PlaceItemsRequest
                // sets.
                boughtItem.PositionX = null;
                boughtItem.PositionY = null;
                boughtItem.Rotation = null;
                boughtItem.HasEntranceConnection = null;
            }
            // The next id is sent only after this one succeeds. A failure stops the chain with
            // onFail, leaving earlier ids already unput and later ones untouched.
            UnputItem(boughtItemIds, index + 1, onSuccess, onFail);
        }, new UnPutGymItemRequest(boughtItemIds[index]), errorCode =>
        {
            OperationErrorHandler.OnlyWriteLogs(errorCode);
            if (onFail != null) onFail();
        }, null);
    }

    // The item leaves the gym after onSuccess, which still reads it.
    public void SellBoughtItem(long boughtItemId, Action onSuccess, Action onFail)
    {
        CustomNetwork.Operations.SellGymItemOp.SendRequest(response =>
        {
            Log.i("[GymManager] Sold item {0}", boughtItemId);
            if (onSuccess != null) onSuccess();
            Gym.DeleteItem(boughtItemId);
        }, new SellGymItemRequest(boughtItemId), errorCode =>
        {
            // Unlike the other item requests, a failed sale shows a popup before calling onFail.
            OperationErrorHandler.SimpleMessageShowPopup(errorCode);
            if (onFail != null) onFail();
        }, null);
    }

    #endregion

    #region Skill points

    // Skill points needed to reach level (key + 1).
    private Dictionary<int, int> LevelCaps()
    {
        // The table is rebuilt on every call; two rows with the same Level would make ToDictionary
        // throw.
        return Storage.GetGrid<FighterLevelGSI>().Values.Values.ToDictionary(l => (int)l.Level, l => l.SkillPoints);
    }

    public int GetMaxLevel()
    {
        // Returns the highest key plus one, so keys 1 to 9 give 10; an empty grid gives 0 + 1 = 1
        // through DefaultIfEmpty.
        return 1 + LevelCaps().Keys.DefaultIfEmpty().Max();
    }

    public int SkillpointsForLastLevel(byte level)
    {
        int skillPoints;
        // Looks up level - 1, so level 3 reads key 2. Level 0 asks for key -1 and, like any
        // missing key, yields 0.
        return LevelCaps().TryGetValue(level - 1, out skillPoints) ? skillPoints : 0;
    }

    public int GetCurrentSkillpoints(int skills)
    {
        // Gives the points gained within the current level. For example, if GetFighterLevel
        // returns 3 and key 2 holds 100, then 130 total points give 30.
        return skills - SkillpointsForLastLevel(Common.Helpers.FighterSkillHelper.GetFighterLevel(skills));
    }

    public int GetSkillpointsThresholdForNextLevel(int skills)
    {
        byte level = Common.Helpers.FighterSkillHelper.GetFighterLevel(skills);
        int nextCap;
        // With no cap for this level, the current points serve as the threshold, raised to at
        // least 1.
        if (!LevelCaps().TryGetValue(level, out nextCap))
            return Math.Max(1, GetCurrentSkillpoints(skills));
        // Gives the width of the level: with key 3 at 180 and key 2 at 100, level 3 spans 80
        // points.
        return nextCap - SkillpointsForLastLevel(level);
    }

    #endregion
}
