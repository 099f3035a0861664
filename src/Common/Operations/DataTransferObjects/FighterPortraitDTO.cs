/*
 * Holds the four byte ids that make up a fighter's portrait: a background plus top, middle and
 * bottom parts. Unlike the other DTOs here, it declares only the four-argument constructor, so
 * every instance is built with all four values, which are then fixed by private setters.
 */
using System;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
    public class FighterPortraitDTO: BaseDTO
    {
        public FighterPortraitDTO(
            byte background, byte portraitTopId, byte portraitMiddleId, byte portraitBottomId
        )
        {
            Background = background;
            PortraitTopId = portraitTopId;
            PortraitMiddleId = portraitMiddleId;
            PortraitBottomId = portraitBottomId;
        }

        /// <summary>
        /// The codes run from 110 for the bottom part to 113 for the background. That is the
        /// reverse of the constructor's argument order, which goes background, top, middle, bottom.
        /// </summary>
        [DataMember (Code = (byte)113 , IsOptional = false) ]
        public byte Background {get; private set;}

        [DataMember(Code = (byte)110, IsOptional = false)]
        public Byte PortraitBottomId { get; private set; }

        [DataMember(Code = (byte)111, IsOptional = false)]
        public Byte PortraitMiddleId { get; private set; }

        [DataMember(Code = (byte)112, IsOptional = false)]
        public byte PortraitTopId { get; private set; }
    }
}
