/*
 * Base for feed events: every event carries a Created int, and each subclass fixes FeedEventType
 * by overriding it.
 */
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects.Feed
{
	public abstract class FeedEventDTO : BaseDTO
	{
		[DataMember(Code = 35, IsOptional = false)]
		public int Created {get; set;}
		[DataMember(Code = 120, IsOptional = false)]
		public abstract int FeedEventType {get; set;}
	}
}
