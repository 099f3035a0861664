/*
 * Holds the count of one base item, with an optional RegeneratedAt value that is sent only when it
 * is set.
 */
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
	public class CountableItemDTO : BaseDTO
	{
		public CountableItemDTO() {}

		public CountableItemDTO(short baseItemId, int count, int? regeneratedAt = null)
		{
			this.BaseItemId = baseItemId;
			this.Count = count;

			// Without a value, RegeneratedAt keeps its default null, which matches its optional
			// DataMember flag; for example, new CountableItemDTO(5, 3) leaves it unset.
			if (regeneratedAt.HasValue)
				this.RegeneratedAt = regeneratedAt;
		}

		[DataMember(Code = 169, IsOptional = false)]
		public short BaseItemId {get; set;}
		[DataMember(Code = 168, IsOptional = false)]
		public int Count {get; set;}
		[DataMember(Code = 157, IsOptional = true)]
		public int? RegeneratedAt {get; set;}
	}
}
