/*
 * Carries one gym item's placement: its id, grid coordinates and rotation as bytes, and an
 * entrance-connection flag. Every setter is private, so in this code the values come only from the
 * full constructor.
 */
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
    public class PutGymItemDTO : BaseDTO
    {
        public PutGymItemDTO()
        {
        }

        public PutGymItemDTO(long gymItemId, byte positionX, byte positionY, byte rotation, bool hasEntranceConnection)
        {
            GymItemId = gymItemId;
            PositionX = positionX;
            PositionY = positionY;
            Rotation = rotation;
            HasEntranceConnection = hasEntranceConnection;
        }

        /// <summary>
        /// Codes 78, 77, 76 and 3 are the same ones GymItemDTO uses for its position, rotation and
        /// entrance fields, where position and rotation are nullable.
        /// </summary>
        [DataMember(Code = 68)]
        public long GymItemId { get; private set; }

        [DataMember(Code = 78)]
        public byte PositionX { get; private set; }

        [DataMember(Code = 77)]
        public byte PositionY { get; private set; }

        [DataMember(Code = 76)]
        public byte Rotation { get; private set; }

        [DataMember(Code = 3)]
        public bool HasEntranceConnection { get; private set; }
    }
}
