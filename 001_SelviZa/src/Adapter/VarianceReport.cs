/*
 * Builds the variance report rows in order: a header, one detail row per record from
 * VarianceReportDetailData.Get, a spacer, and a summary row. Detail rows copy the checked-out,
 * checked-in, sold and damaged quantities and derive used and variance figures from them. The
 * summary row applies the same formulas to every record and sums the results.
 */
using System.Collections.Generic;
using System.Linq;
using SelviZa.Common.DataLayer.Data;

namespace SelviZa.Adapter {
	public class VarianceReport
	{
		public static List<Data> Get () {
			List<Data> dataList = new List<Data> ();

			dataList.Add (new VarianceReport.Data { RowType = Presentation.ReportRowType.Header });

			var detailList = VarianceReportDetailData.Get();
			dataList.AddRange (detailList.Select (d => new VarianceReport.Data {						
				RowType = Presentation.ReportRowType.Detail,
				ProductID = d.ProductID,
				ProductCode = d.Product.DisplayCode,
				ProductDescription = d.Product.Description,
				CheckedOut = d.CheckedOut,
				CheckedIn = d.CheckedIn,
				ProductUsed = d.CheckedOut - d.CheckedIn,
				ProductSold = d.Sold,
				CustomerDamaged = d.CustomerDamaged,
				FactoryDamaged = d.FactoryDamaged,
				ProductVariance = d.CheckedOut - (d.CheckedIn + d.Sold),
				NewVariance = d.CheckedOut - (d.CheckedIn + d.Sold) - d.FactoryDamaged
			})) ;

			dataList.Add(new VarianceReport.Data{ RowType = Presentation.ReportRowType.Spacer });

			// Because each formula only adds and subtracts, summing it per record gives the same
			// result as applying it to the column totals.
			dataList.Add (new VarianceReport.Data {
				RowType = Presentation.ReportRowType.Summary,
				CheckedOut = detailList.Sum (d => d.CheckedOut),
				CheckedIn = detailList.Sum (d => d.CheckedIn),
				ProductUsed = detailList.Sum (d => d.CheckedOut - d.CheckedIn),
				ProductSold = detailList.Sum (d => d.Sold),
				CustomerDamaged = detailList.Sum (d => d.CustomerDamaged),
				FactoryDamaged = detailList.Sum (d => d.FactoryDamaged),
				ProductVariance = detailList.Sum (d => d.CheckedOut - (d.CheckedIn + d.Sold)),
				NewVariance = detailList.Sum (d => d.CheckedOut - (d.CheckedIn + d.Sold) - d.FactoryDamaged)
			});

			return dataList;
		}

		public class Data {
			public Presentation.ReportRowType RowType { get; set; }

			public long? ProductID { get; set; }
			public string ProductCode { get; set; } = "";
			public string ProductDescription { get; set; } = "";
			public decimal CheckedOut { get; set; }
			public decimal CheckedIn { get; set; }
			public decimal ProductUsed { get; set; }
			public decimal ProductSold { get; set; }
			public decimal CustomerDamaged { get; set; }
			public decimal FactoryDamaged { get; set; }
			public decimal ProductVariance { get; set; }
			public decimal NewVariance { get; set; }
		}
	}
}
