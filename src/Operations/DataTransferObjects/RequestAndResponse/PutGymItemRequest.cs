/*
 * Request carrying a batch of PutGymItemDTO entries, which ToObjectArray converts into an object
 * array.
 */
using System.Collections.Generic;

using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

using Common.Operations.DataTransferObjects;
using Obravel.Operations.DataTransferObjects;

namespace Common.Operations.RequestAndResponse
{
    public class PutGymItemRequest : BaseRequest
    {
        public PutGymItemRequest()
        {
        }
        public PutGymItemRequest(IEnumerable<PutGymItemDTO> list)
        {
          // A null list leaves Items null, which fits its optional marking. The default
          // constructor leaves it null too.
          if (list != null)
            Items = list.ToObjectArray<PutGymItemDTO>();
        }
        [DataMember(IsOptional = true, Code = 151)]
        public object[] Items { get; private set; }
    }
}
