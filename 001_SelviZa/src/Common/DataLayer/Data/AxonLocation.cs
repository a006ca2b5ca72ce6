/*
 * Stores a location record tied to a customer stop and reads it back from the local SQLite
 * database, either by primary key or by its LocationId string.
 */
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
	public class AxonLocation : IData
	{
		[SQLite.PrimaryKey, SQLite.AutoIncrement]
		public long ID { get; set; }
		public long CustomerStopID { get; set; }
		public string LocationId { get; set; }
		public string LoadAt { get; set; }
		public string PurchaseOrderNumber { get; set; }
		public string Message { get; set; }

		internal static AxonLocation Get(long axonLocationID)
		{
			return DataAccess.Database.Find<AxonLocation>(axonLocationID);
		}
		internal static AxonLocation Get(string locationId)
		{
			// Returns the first row whose LocationId equals the argument, or null if there is
			// none.
			return DataAccess.Database.Find<AxonLocation>(data => data.LocationId == locationId);
		}
	}
}
