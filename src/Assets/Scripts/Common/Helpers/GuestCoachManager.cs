/*
 * Keeps an in-memory list of active guest coaches, each wrapping a guest coach DTO, and answers
 * lookups by coach id or by fighter id. Remaining cooldown is the DTO's finish time minus
 * CustomDate.Now, in the units of CustomDate.Now, and it never goes below -1. Entries are only
 * ever added.
 */
using System.Collections.Generic;
using System;
using Obravel.Logger;
using Obravel.Common;
using Common.Operations.DataTransferObjects;


public class GuestCoachManager : Singleton<GuestCoachManager>
{
    private List<ActiveGuestCoach> activeGuestCoachList = new List<ActiveGuestCoach>();
    public List<ActiveGuestCoach> ActiveGuestCoachList { get { return activeGuestCoachList; } }

    public bool IsActive(byte guestCoachId)
    {
        return activeGuestCoachList.Find(p => p.guestCoachId == guestCoachId) != null;
    }

    public void SetGuestCoach(FighterGuestCoachDTO guestCoachDTO)
    {
        Log.i("[GuestCoachManager] SetGuestCoach");
        // Duplicates are not checked, so adding the same coach twice leaves two entries, and Find
        // returns the earlier one.
        activeGuestCoachList.Add(new ActiveGuestCoach(guestCoachDTO));
    }

    public ActiveGuestCoach GetActiveGuestCoach(byte guestCoachId)
    {
        return activeGuestCoachList.Find(p => p.guestCoachId == guestCoachId);
    }

    public int GetCoolDownGuestCoach(byte guestCoachId)
    {
        // An inactive coach gives 0, while the fighter lookup below gives -1 when nothing matches.
        if (!Instance.IsActive(guestCoachId)) return 0;

        ActiveGuestCoach activeGuestCoach = Instance.GetActiveGuestCoach(guestCoachId);
        // Example: a finish time of 1000 with a current time of 1040 gives Max(-1, -40) = -1. At
        // 900 it gives 100.
        int timeCool = Math.Max(-1, activeGuestCoach.finishedAt - CustomDate.Now);
        return timeCool;
    }

    public int GetCoolDownForFighterGuestCoach(long fighterId)
    {
        // Returns the first coach entry found for the fighter, with -1 when there is none.
        ActiveGuestCoach activeGuestCoach = activeGuestCoachList.Find(p => p.FighterID == fighterId);
        if (activeGuestCoach != null)
        {
            int timeCool = Math.Max(-1, activeGuestCoach.finishedAt - CustomDate.Now);
            return timeCool;
        }

        return -1;
    }

    public class ActiveGuestCoach
    {
        /// <summary>
        /// This constructor leaves the DTO unset, and the id, fighter and finish getters read
        /// through that DTO.
        /// </summary>
        public ActiveGuestCoach()
        {
        }

        public ActiveGuestCoach(FighterGuestCoachDTO fighterGuestCoachDTO)
        {
            fighterGuestCoachDto = fighterGuestCoachDTO;
        }


        public byte guestCoachId
        {
            get { return fighterGuestCoachDto.StorageGuestCoachId; }
        }

        public long FighterID { get { return fighterGuestCoachDto.FighterId; } }

        public int finishedAt
        {
            get { return fighterGuestCoachDto.ChangeCoolDownFinishedAt; }
        }

        public FighterGuestCoachDTO fighterGuestCoachDto { get; private set; }
        public DateTime ActivationTime { get; private set; }
        public int CooldownDuration { get; private set; }
    }
}
