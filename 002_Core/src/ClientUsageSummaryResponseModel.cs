/*
 * Holds the response of the usage-summary call: total storage and per-type usage items.
 */
using System.Collections.Generic;

namespace Core
{
	public class ClientUsageSummaryResponseModel
	{
		public StorageDetailModel Storage { get; set; }
	}

	public class StorageDetailModel
	{
		public long Total { get; set; }
		/// <summary>
		/// UserInfoService adds up Used over these items to get the consumed quota.
		/// </summary>
		public List<StorageDetailItemModel> Itens { get; set; }
	}

	public class StorageDetailItemModel
	{
		public StorageType Type { get; set; }
		public long Used { get; set; }
	}
}
