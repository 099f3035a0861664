/*
 * A request to change a fighter's look and, optionally, name. The appearance map, skin type and
 * gender are required, while the first and last names are optional fields.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Enums;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class UpdateAppearanceRequest : BaseRequest
    {
        public UpdateAppearanceRequest()
        {
        }

        public UpdateAppearanceRequest(long fighterId, Dictionary<AppearanceTypes, byte> appearance, byte skinType, byte gender, string firstName, string lastName)
        {
            FighterId = fighterId;
            // Enum keys are cast to bytes so the map can be sent as byte to byte; for example, an
            // AppearanceTypes value 2 mapped to 7 is sent as key 2 with value 7. Keys can't repeat
            // because they come from a dictionary.
            Appearance = appearance.ToDictionary(a => (byte)a.Key, a => a.Value);
            SkinType = skinType;
            Gender = gender;
            FirstName = firstName;
            LastName = lastName;
        }

        [DataMember(Code = (byte)DataMemberCodes.FighterId, IsOptional = false)]
        public long FighterId { get; private set; }

        [DataMember(Code = 141, IsOptional = false)]
        public Dictionary<byte, byte> Appearance { get; private set; }

        [DataMember(Code = 143, IsOptional = false)]
        public byte SkinType { get; private set; }

        [DataMember(Code = 144, IsOptional = false)]
        public byte Gender { get; private set; }

        [DataMember(Code = 145, IsOptional = true)]
        public string FirstName { get; private set; }

        [DataMember(Code = 147, IsOptional = true)]
        public string LastName { get; private set; }
    }
}
