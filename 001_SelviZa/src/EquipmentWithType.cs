/*
 * Flat row model joining an equipment record with its type's display text for the load list.
 */
namespace SelviZa
{
	public class EquipmentWithType
	{
		public long ID { get; set; }
		public string SerialNumber { get; set; }
		public long? EquipmentTypeID { get; set; }
		public string EquipmentType { get; set; }
		public string BinLocation { get; set; }
	}
}
