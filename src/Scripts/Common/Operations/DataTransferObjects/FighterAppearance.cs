/*
 * Holds a fighter's look: an int appearance value, a gender byte and a skin type byte. The setters
 * are protected rather than private, so derived classes can change these values after
 * construction, while other code can only read them.
 */
using System;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;
using Obravel.Extentions;
using Common.Models.StorageModels.GridStorageItems;

namespace Common.Operations.DataTransferObjects
{
    public class FighterAppearanceDTO: BaseDTO
    {
        public FighterAppearanceDTO()
        {

        }


        public FighterAppearanceDTO(
            int appearance,
            byte gender,
            byte skinType
            )
        {
            Appearance = appearance;
            Gender = gender;
            SkinType= (byte)skinType;
        }


        [DataMember(Code = (byte)184, IsOptional = false)]
        public int Appearance { get; protected set; }

        [DataMember(Code = (Byte)131, IsOptional = false)]
        public byte Gender { get; protected set; }

        [DataMember(Code = 14, IsOptional = false)]
        public byte SkinType { get; protected set; }
    }
}
