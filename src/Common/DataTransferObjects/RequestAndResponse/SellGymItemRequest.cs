/*
 * Request carrying the id of one gym item as a required long. The default constructor leaves
 * GymItemId at 0.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class SellGymItemRequest : BaseRequest
    {
        public SellGymItemRequest()
        {
          
        }
      public SellGymItemRequest(long gymItemId)
        : base()
      {
        GymItemId = gymItemId;
      }

      /// <summary>
      /// The wire code comes from DataMemberCodes.UserGymItemId, not from a code named GymItemId.
      /// </summary>
      [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.UserGymItemId)]
      public long GymItemId
      { get; set; }

    }
}
