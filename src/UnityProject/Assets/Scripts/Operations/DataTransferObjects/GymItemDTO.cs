/*
 * Describes a gym item by its id and storage item id, with an optional grid position and rotation,
 * three int values (Changed, Generated, Frozen) and an entrance-connection flag. Every setter is
 * private, so in this code the full constructor is the only place values are set.
 */
using Common.Enums;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
    public class GymItemDTO : BaseDTO
    {
        public GymItemDTO()
        {
        }

        public GymItemDTO(long id, short storageItemId, byte? positionX, byte? positionY, byte? rotation, int changed, int generated, int frozen, bool hasEntranceConnection)
        {
            Id = id;
            StorageItemId = storageItemId;
            // Each coordinate and the rotation are copied only when given; otherwise they stay
            // null, so an item with no position differs from one at 0,0.
            if (positionX.HasValue)
            {
                PositionX = positionX.Value;
            }
            if (positionY.HasValue)
            {
                PositionY = positionY.Value;
            }
            if (rotation.HasValue)
            {
                Rotation = rotation.Value;
            }
            // This constructor always sets Current to 0, whatever the other arguments are.
            Current = 0;
            Changed = changed;
            Generated = generated;
            Frozen = frozen;
            HasEntranceConnection = hasEntranceConnection;
        }

        [DataMember(Code = 73)]
        public int Changed { get; private set; }

        [DataMember(Code = 2)]
        public int Generated { get; private set; }

        [DataMember(Code = 1)]
        public int Frozen { get; private set; }

        [DataMember(Code = 74, IsOptional = true)]
        public int Current { get; private set; }

        [DataMember(Code = 79)]
        public long Id { get; private set; }

        /// <summary>
        /// Codes 78, 77 and 76 match PutGymItemDTO, where the same fields are plain bytes.
        /// </summary>
        [DataMember(Code = 78, IsOptional = true)]
        public byte? PositionX { get; private set; }

        [DataMember(Code = 77, IsOptional = true)]
        public byte? PositionY { get; private set; }


        [DataMember(Code = 76, IsOptional = true)]
        public byte? Rotation { get; private set; }

        [DataMember(Code = 154)]
        public short StorageItemId { get; private set; }

        [DataMember(Code = 3)]
        public bool HasEntranceConnection { get; private set; }
    }
}
