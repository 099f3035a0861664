/*
 * Tracks resting fighters by fighter id and sets IsResting on the matching gym fighters. An entry
 * is cleared once its finish time is at or before CustomDate.Now, either in UpdateFighterStatus or
 * in the periodic LateUpdate check. A fighter id that is already present is ignored with a
 * warning.
 */
using System.Collections.Generic;
using Obravel.Logger;
using Common.Operations.DataTransferObjects;
using Obravel.Common;
using System.Linq;
using Assets.Scripts.User;

namespace Assets.Scripts.Helper
{
    class RestingHelper : Singleton<RestingHelper>
    {
        public Dictionary<long, RestingFighterDTO> FighterIds = new Dictionary<long, RestingFighterDTO>();
        /// <summary>
        /// Time starts at 3, so the first LateUpdate check fires after about 2 seconds and each
        /// later one after 5.
        /// </summary>
        float time = 3;

        bool isComplete = true;

        public void SetNewFighterDTO(IEnumerable<RestingFighterDTO> restingFighters)
        {
            foreach (RestingFighterDTO resting in restingFighters)
            {
                SetNewFighterDTO(resting);
            }

            // Status is refreshed once after the whole batch, so expired entries in it are removed
            // at once. The single-item overload does not refresh status.
            UpdateFighterStatus();
        }

        public void SetNewFighterDTO(RestingFighterDTO restingFighter)
        {
            Log.w("[RestingHelper] SetNewFighterDTO fighterId: {0}.", restingFighter.FighterId);
            // A duplicate fighter id keeps the entry that was already stored.
            if (!FighterIds.ContainsKey(restingFighter.FighterId))
            {
                FighterIds.Add(restingFighter.FighterId, restingFighter);
            }
            else
                Log.w("[RestingHelper] SetNewFighterDTO figet already added.");
        }

        public void UpdateFighterStatus()
        {
            // This pass only sets IsResting on fighters whose rest has not finished. Clearing the
            // flag is left to CompleteResting.
            foreach (KeyValuePair<long, RestingFighterDTO> item in FighterIds)
            {
                if (GymManager.Instance.Gym.AllFighters.ContainsKey(item.Value.FighterId))
                {
                    FighterInfo fig = GymManager.Instance.Gym.AllFighters[item.Value.FighterId];
                    if (item.Value.FinishedAt > CustomDate.Now && fig != null)
                    {
                        fig.IsResting = true;
                    }
                }
            }

            // Expired ids are copied into a list first, because CompleteResting removes entries
            // from FighterIds, which can't change while it is being enumerated.
            List<long> removeList = FighterIds.Where(f => f.Value.FinishedAt <= CustomDate.Now).Select(f => f.Key).ToList();
            foreach (long fighterID in removeList)
            {
                Log.w("[RestingHelper] UpdateFighterStatus restingFighter remove fighter: {0}.", FighterIds[fighterID].FighterId);
                CompleteResting(FighterIds[fighterID]);
            }
        }

        public int GetTimeToFinish(long fighterId)
        {
            if (FighterIds.ContainsKey(fighterId))
                return FighterIds[fighterId].FinishedAt - CustomDate.Now;
            else
                return 0;
        }

        void LateUpdate()
        {
            time += UnityEngine.Time.deltaTime;

            // Checks run only while isComplete is true, and the timer resets whether or not
            // anything has expired.
            if (time >= 5 && isComplete)
            {
                time = 0;

                foreach (KeyValuePair<long, RestingFighterDTO> item in FighterIds)
                {
                    if (item.Value.FinishedAt <= CustomDate.Now)
                    {
                        CompleteResting(item.Value);
                        // Stops after one removal because the dictionary can't change during the
                        // foreach. Three expired fighters therefore take three checks, about 15
                        // seconds.
                        return;
                    }
                }
            }
        }

        void CompleteResting(RestingFighterDTO restingDTO)
        {
            Log.i("[RestingHelper] CompleteResting.");

            // The entry is removed even when the fighter is no longer in the gym. The flag is
            // cleared only when the fighter is still there.
            FighterIds.Remove(restingDTO.FighterId);
            if (GymManager.Instance.Gym.AllFighters.ContainsKey(restingDTO.FighterId))
                GymManager.Instance.Gym.AllFighters[restingDTO.FighterId].IsResting = false;
        }

        public void CompleteResting(long fighterId)
        {
            // An unknown fighter id does nothing.
            if (FighterIds.ContainsKey(fighterId))
                CompleteResting(FighterIds[fighterId]);
        }
    }
}
