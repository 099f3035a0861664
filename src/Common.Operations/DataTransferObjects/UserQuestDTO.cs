/*
 * Tracks one quest of a user: its storage id, status, progress and completion time. All four have
 * private setters, so only the constructors and Update change them, and two derived flags split
 * ids at 10000.
 */
using System;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
    public class UserQuestDTO : BaseDTO
    {
        public UserQuestDTO() : base()
        {

        }

        public UserQuestDTO(short storageQuestId, byte questStatus, int progress, int completedAt)
            : base()
        {
            StorageQuestId = storageQuestId;
            QuestStatus = questStatus;
            Progress = progress;
            CompletedAt = completedAt;
        }

        [DataMember(Code = (byte)162, IsOptional = true)]
        public int CompletedAt { get; private set; }

        [DataMember(Code = (byte)166, IsOptional = false)]
        public int Progress { get; private set; }

        [DataMember(Code = (byte)165, IsOptional = false)]
        public byte QuestStatus { get; private set; }

        [DataMember(Code = (byte)164, IsOptional = false)]
        public short StorageQuestId { get; private set; }

        #region Instance members
        /// <summary>
        /// True only for ids above 10000, so 10001 gives true and 10000 gives false. IsStorageQuest
        /// always returns the opposite value.
        /// </summary>
        public bool IsStorageQuestItem {
            get { return StorageQuestId > 10000; }
        }

        public bool IsStorageQuest
        {
            get { return !IsStorageQuestItem; }
        }

        /// <summary>
        /// Copies all four fields from questDto into this instance and overwrites the old values. A
        /// null questDto throws NullReferenceException on the first read.
        /// </summary>
        public void Update(UserQuestDTO questDto)
        {
            StorageQuestId = questDto.StorageQuestId;
            QuestStatus = questDto.QuestStatus;
            Progress = questDto.Progress;
            CompletedAt = questDto.CompletedAt;
        }
        #endregion
    }
}
