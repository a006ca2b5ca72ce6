/*
 * Builds the stock summary report as a flat row list: a header, one detail row per record from
 * StockSummaryReportData.Get, a spacer, then a summary of column totals. RowType tells the list
 * adapter which layout a row uses.
 */
using System.Collections.Generic;
using System.Linq;
using SelviZa.Common.DataLayer.Data;

namespace SelviZa.Adapter {
	public class StockSummaryReport
	{
		public static List<Data> Get () {
			List<Data> dataList = new List<Data> ();

			dataList.Add (new Data { RowType = Presentation.ReportRowType.Header });

			var detailList = StockSummaryReportData.Get ();
			dataList.AddRange (detailList.Select (d => new Data {
				RowType = Presentation.ReportRowType.Detail,
				ProductID = d.ProductID,
				ProductCode = d.Product.DisplayCode,
				ProductDescription = d.Product.Description,
				Unit = d.Product.UnitCode,
				CarryOver = d.CarryOver,
				Add = d.CheckedOut,
				Return = d.CheckedIn,
				Sold = d.Sold,
				EndOfDay = d.EndOfDay
			}));

			dataList.Add (new Data { RowType = Presentation.ReportRowType.Spacer });

			// Totals are summed from detailList, not from the mapped rows. An empty detailList
			// yields header, spacer and an all-zero summary.
			dataList.Add (new Data {
				RowType = Presentation.ReportRowType.Summary,
				CarryOver = detailList.Sum (d => d.CarryOver),
				Add = detailList.Sum (d => d.CheckedOut),
				Return = detailList.Sum (d => d.CheckedIn),
				Sold = detailList.Sum (d => d.Sold),
				EndOfDay = detailList.Sum (d => d.EndOfDay)
			});

			return dataList;
		}

		public class Data {
			public Presentation.ReportRowType RowType { get; set; }

			public long? ProductID { get; set; }
			public string ProductCode { get; set; } = "";
			public string ProductDescription { get; set; } = "";
			public string Unit { get; set; } = "";
			public decimal CarryOver { get; set; }
			public decimal Add { get; set; }
			public decimal Return { get; set; }
			public decimal Sold { get; set; }
			public decimal EndOfDay { get; set; }
		}
	}
}
