/*
 * Request carrying a receipt string and a byte purchase item id, both required and fixed at
 * construction by private setters.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

using Common.Types;

namespace Common.Operations.RequestAndResponse
{
    public class PurchaseRequest : BaseRequest
    {
        public PurchaseRequest()
        {
          
        }

      /// <summary>
      /// The itemId argument is stored as StoragePurchaseItemId. Because it is a byte, only ids
      /// from 0 to 255 can be passed.
      /// </summary>
      public PurchaseRequest(byte itemId, string receipt)
        : base()
      {
        StoragePurchaseItemId = itemId;
        Receipt = receipt;
      }

      [DataMember(IsOptional=false,Code=(byte)DataMemberCodes.Receipt)]
      public string Receipt { get; private set; }
      [DataMember(IsOptional = false, Code = (byte)DataMemberCodes.StoragePurchaseItemId)]
      public byte StoragePurchaseItemId { get; private set; }
    }
}
