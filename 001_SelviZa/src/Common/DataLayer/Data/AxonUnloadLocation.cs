/*
 * Stores an unload location record and reads it back from SQLite, either by primary key or by its
 * LocationId string.
 */
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
	public class AxonUnloadLocation : IData
	{
		[SQLite.PrimaryKey, SQLite.AutoIncrement]
		public long ID { get; set; }
		public string LocationId { get; set; }
		public string UnloadAt { get; set; }
		public string Note { get; set; }
		public string Company { get; set; }

		internal static AxonUnloadLocation Get(long axonUnloadLocationID)
		{
			return DataAccess.Database.Find<AxonUnloadLocation>(axonUnloadLocationID);
		}
		internal static AxonUnloadLocation Get(string unloadLocationId)
		{
			// Returns the first row whose LocationId matches, or null when no row matches.
			return DataAccess.Database.Find<AxonUnloadLocation>(data => data.LocationId == unloadLocationId);
		}
	}
}
