/*
 * Estimates a user's gold stash and popularity between server syncs and collects the stash. About
 * every 120 seconds of frame time, LateUpdate runs MemberHelper.Calculate from the last local
 * calculation time (or the server's RegeneratedAt), stores the growth as fake offsets on the user
 * and notifies listeners. EnoughToCollectGold judges real plus fake stash, and a successful
 * CollectGoldStash clears the offsets and lastCalculation so estimation restarts from server
 * values.
 */
using System;
using System.Linq;
using Obravel.Common;
using Common.Models;
using Common.Operations.RequestAndResponse;
using Obravel.Logger;
using Obravel.Operations.CustomOperations;

using Obravel.Extentions;
using Newtonsoft.Json;


using UnityEngine;
using UnityEngine.SceneManagement;
using Common;
using Common.Helpers;
using Assets.Scripts.User;

public class GoldStashManager : Singleton<GoldStashManager>
{
    /// <summary>
    /// Null means the next estimate starts from GoldStash.RegeneratedAt rather than from a local
    /// result.
    /// </summary>
    public int? lastCalculation;
    public event UserInfo.CurrencyItemsUpdateDelegate UpdateCurrencyItemsNotifier;
    public bool EnoughToCollectGold()
    {
        if (GymManager.Instance.Gym == null || GymManager.Instance.Gym.CurrentGymTypeGRSI == null)
        {
            return false;
        }

        if (AccountState.User == null)
        {
            return false;
        }

        // The threshold is five minutes of income, at least 1. For example, 2 per member per
        // minute with 3 members needs more than 30 combined gold.
        return (AccountState.User.GoldStash.Count + AccountState.User.FakeGoldStash) > Mathf.Max(1f, GymManager.Instance.Gym.CurrentGymTypeGRSI.CollectPerMemberPerMinute * AccountState.User.Members.Count * 5) &&
            !TutorialManager.Instance.isTutorial;
    }

    public void CollectGoldStash(Action onSuccess, Action onFail)
    {
        CustomNetwork.Operations.GetFromStashOp.SendRequest(
            (response) =>
            {
                Log.i("[GoldStashManager] CollectGoldStash suceded");
                // Clearing these drops the local estimate, since the server stash now reflects the
                // collection.
                lastCalculation = null;
                AccountState.User.FakePopularity = 0;
                AccountState.User.FakeGoldStash = 0;
                if (UpdateCurrencyItemsNotifier != null)
                {
                    UpdateCurrencyItemsNotifier();
                }

                if (onSuccess != null)
                {
                    onSuccess();
                }
            },
            new GetFromStashRequest(),
            (errorCode) =>
            {
                // On failure the fake offsets and lastCalculation are kept, so estimation
                // continues.
                OperationErrorHandler.OnlyWriteLogs(errorCode);
                if (onFail != null)
                {
                    onFail();
                }
            },
            null);
    }

    float time = 0;
    void LateUpdate()
    {
        time += UnityEngine.Time.deltaTime;

        // Frames only add time until it passes 120 seconds; then the counter resets and one
        // estimate runs.
        if (time > 120)
        {
            time = 0;
        }
        else
            return;

        if (AccountState.User == null || GymManager.Instance.Gym == null)
        {
            return;
        }
        
        int lastUpdatedAt = lastCalculation ?? AccountState.User.GoldStash.RegeneratedAt;
        // A zero or negative timestamp gives no starting point, so nothing is estimated.
        if (lastUpdatedAt <= 0)
        {
            return;
        }

        Log.w(lastUpdatedAt);

        int stashCount = AccountState.User.GoldStash.Count + AccountState.User.FakeGoldStash;
        int popularityCount = AccountState.User.Popularity.Count + AccountState.User.FakePopularity;
        int members = AccountState.User.Members.Count;

        // Calculate advances the timestamp and the three counts through ref and reports whether
        // anything changed.
        bool isChanged = MemberHelper.Calculate(GymManager.Instance.Gym.ChossenGymId, ref lastUpdatedAt, ref popularityCount,
            ref stashCount, ref members);
        if (!isChanged)
        {
            return;
        }

        lastCalculation = lastUpdatedAt;
        // Server counts stay untouched; only the difference from them is stored.
        AccountState.User.FakePopularity = popularityCount - AccountState.User.Popularity.Count;
        AccountState.User.FakeGoldStash = stashCount - AccountState.User.GoldStash.Count;
        if (UpdateCurrencyItemsNotifier != null)
        {
            UpdateCurrencyItemsNotifier();
        }
        // Members, unlike stash and popularity, are overwritten directly.
        AccountState.User.Members.Count = members;
    }
}
