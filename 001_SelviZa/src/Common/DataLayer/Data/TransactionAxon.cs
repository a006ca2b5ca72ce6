/*
 * Records one transaction row linked to an invoice header by GUID and ID. It holds route and
 * location codes, gauge and scale readings, up to three wait-time windows and hazard details.
 * GaugeTotal derives the net gauge movement, and the constructor gives the string fields and key
 * defaults non-null starting values.
 */
using SelviZa.BusinessLayer.Interface;
using SelviZa.Data.Enum;
using SQLite;
using System;

namespace SelviZa.Common.DataLayer.Data
{
	public class TransactionAxon : Transaction, IData
	{
		[PrimaryKey, AutoIncrement]
		public long ID { get; set; }
		public string RouteId { get; set; }
		public string LocationId { get; set; }
		public string UnloadLocationId { get; set; }
		public string ReRouteLocationId { get; set; }
		public string TransferLocationId { get; set; }
		public AxonScaleType ScaleType { get; set; }
		public string ProductCode { get; set; }
		public int GaugeStart1 { get; set; }
		public int GaugeStart2 { get; set; }
		public int GaugeStart3 { get; set; }
		public int GaugeFinal1 { get; set; }
		public int GaugeFinal2 { get; set; }
		public int GaugeFinal3 { get; set; }
		public int Temperature { get; set; }
		public int WeightGross { get; set; }
		public int WeightTare { get; set; }
		public int ScaleTicketNumber { get; set; }
		public decimal TimeCharged1 { get; set; }
		public decimal TimeCharged2 { get; set; }
		public decimal TimeCharged3 { get; set; }
		public decimal Volume { get; set; }
		public decimal BottomSediment { get; set; }
		public decimal Water { get; set; }
		public bool BFL { get; set; }
		public bool RB { get; set; }
		public bool NoLoad { get; set; }
		public DateTime? WaitTimeStart1 { get; set; }
		public DateTime? WaitTimeStart2 { get; set; }
		public DateTime? WaitTimeStart3 { get; set; }
		public DateTime? WaitTimeEnd1 { get; set; }
		public DateTime? WaitTimeEnd2 { get; set; }
		public DateTime? WaitTimeEnd3 { get; set; }
		public string Notes { get; set; }
		public string Hazard { get; set; }
		public string Control { get; set; }
		public string UNNumber { get; set; }
		public AxonTransactionType TransactionType { get; set; }
		public int PackingGroup { get; set; }
		/// <summary>
		/// Indexed so a header's rows can be found by GUID; it stays Guid.Empty until a header is
		/// assigned.
		/// </summary>
		[Indexed]
		public Guid TransactionInvoiceHeaderGuid { get; set; }
		public long TransactionInvoiceHeaderID { get; set; }

		[Ignore]
		public int GaugeTotal
		{
			// The three start readings minus the three final readings. For example, starts of 10,
			// 20 and 30 with finals of 5 each give 45. A NoLoad transaction always reports 0.
			get { return NoLoad == false ? GaugeStart1 + GaugeStart2 + GaugeStart3 - GaugeFinal1 - GaugeFinal2 - GaugeFinal3 : 0; }
		}
		
		public TransactionAxon()
		{
			// The string fields start as "" rather than null, so they are stored and compared as
			// empty values.
			RouteId = "";
			LocationId = "";
			UnloadLocationId = "";
			ReRouteLocationId = "";
			TransferLocationId = "";
			TransactionType = AxonTransactionType.Standard;
			// A new transaction defaults to the Standard type and the Scale scale type until these
			// are set.
			ScaleType = AxonScaleType.Scale;
			ProductCode = "";
			Notes = "";
			Hazard = "";
			Control = "";
			PackingGroup = 0;
			TransactionInvoiceHeaderGuid = Guid.Empty;
		}
    }
}
