/*
 * Summarises a friend's gym: gym type id, popularity, fighter count, manager name and gym name.
 * FriendRelationDTO stores it as a dictionary, and GetFriendInfo rebuilds it.
 */
using Common.Enums;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
    public class FriendDTO : BaseDTO
    {
        public FriendDTO()
        {
        }

        public FriendDTO(byte storageGymTypeId, int popularity, byte fighters, string managerName, string gymName)
        {
            StorageGymTypeId = storageGymTypeId;
            Popularity = popularity;
            Fighters = fighters;
            ManagerName = managerName;
            GymName = gymName;
        }

        /// <summary>
        /// The fighter count is a byte, so it ranges from 0 to 255.
        /// </summary>
        [DataMember(Code = 140)]
        public byte Fighters { get; set; }

        [DataMember(Code = 83)]
        public string GymName { get; set; }

        [DataMember(Code = 69)]
        public string ManagerName { get; set; }

        [DataMember(Code = 127)]
        public int Popularity { get; set; }

        [DataMember(Code = 85)]
        public byte StorageGymTypeId { get; set; }
    }
}
