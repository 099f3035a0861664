/*
 * Returns one fighter's simple data as a byte-keyed dictionary built from a FighterSimpleDTO.
 * FighterSimpleResponseExt converts it back.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
	public class FighterSimpleResponse : BaseResponse
	{
		public FighterSimpleResponse()
		{
		}

		public FighterSimpleResponse(FighterSimpleDTO fighterAdditionalDTO)
		{
			Fighter = fighterAdditionalDTO.ToDictionary();
		}

		[DataMember(Code = 40, IsOptional = false)]
		public Dictionary<byte, object> Fighter { get; private set; }

	}
}
