/*
 * Links a fighter, by FighterId, to a guest coach slot identified by StorageGuestCoachId, along
 * with two cooldown end values. The change cooldown is a plain int and is always sent. The fight
 * cooldown is nullable, and its DataMember is the only one marked optional here, so it may be
 * absent.
 */
using System;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;
using Obravel.Extentions;
using Common.Models.StorageModels.GridStorageItems;

namespace Common.Operations.DataTransferObjects
{
    public class FighterGuestCoachDTO : BaseDTO
    {
        public FighterGuestCoachDTO()
        {

        }

        public FighterGuestCoachDTO(
            long fighterId,
            byte storageGuestCoachId,
            int changeCoolDownFinishedAt,
            Int32? fightCoolDownFinishAt
            )
        {
            FighterId = fighterId;
            StorageGuestCoachId = storageGuestCoachId;
            ChangeCoolDownFinishedAt = changeCoolDownFinishedAt;
            // The value is passed through as given, null included. No default is substituted,
            // unlike the health and energy fallbacks in FighterSimpleDTO.
            FightCoolDownFinishAt = fightCoolDownFinishAt;
        }

        [DataMember(Code = (byte)152 ,IsOptional = false)]
        public int ChangeCoolDownFinishedAt { get; private set; }

        [DataMember(Code = (byte)34, IsOptional = true)]
        public Int32? FightCoolDownFinishAt { get; private set; }

        [DataMember(Code = (byte)142, IsOptional = false)]
        public long FighterId { get; private set; }

        [DataMember(Code = (byte)153, IsOptional = false)]
        public byte StorageGuestCoachId { get; private set; }
    }
}
