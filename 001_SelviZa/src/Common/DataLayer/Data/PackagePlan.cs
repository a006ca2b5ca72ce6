/*
 * SQLite table rows for package plans. A plan owns detail rows keyed by PackagePlanID, and each
 * detail targets either one product or a product group. Group members are listed as
 * PackagePlanGroupDetail rows. CustomerPackagePlanProduct keeps per-customer-stop quantities for a
 * plan product or group, and its overage price is not stored but looked up on each read from the
 * matching PackagePlanDetail.
 */
using SQLite;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Common.DataLayer.Data
{
    public class PackagePlan : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public string Code { get; set; }
        public string Description { get; set; }
        public long ProductID { get; set; }
        public bool OneTime { get; set; }
    }

    public class PackagePlanDetail : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public long PackagePlanID { get; set; }
        /// <summary>
        /// Type decides which key identifies the target: ProductID for Product, PackagePlanGroupID
        /// for Group.
        /// </summary>
        public PackagePlanDetailType Type { get; set; }
        public long ProductID { get; set; }
        public long PackagePlanGroupID { get; set; }
        public decimal Quantity { get; set; }
        public decimal OveragePrice { get; set; }
        public bool CarryOver { get; set; }
    }

    public class CustomerPackagePlanProduct : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public long CustomerStopID { get; set; }
        public PackagePlanDetailType Type { get; set; }

        [Indexed]
        public long ProductID { get; set; }
        public long PackagePlanGroupID { get; set; }
        public long PackagePlanID { get; set; }
        public int QuantityAvailable { get; set; }

        /// <summary>
        /// Ignore keeps these properties out of the table, so they live only in memory for the
        /// object's lifetime.
        /// </summary>
        [Ignore]
        public int OriginalQuantityAvailable { get; set; }

        [Ignore]
        public int QuantityNew { get; set; }

        /// <summary>
        /// Computed on every read by a database query, so repeated reads each hit the database.
        /// </summary>
        [Ignore]
        public decimal OveragePrice
        {
            get
            {
                decimal value = 0;

                // Without a plan ID, no query runs and the price is 0.
                if (PackagePlanID > 0)
                {
                    // The key used depends on Type; for example, Type Group with
                    // PackagePlanGroupID 7 matches the detail of this plan whose
                    // PackagePlanGroupID is 7, and the value of ProductID is not checked.
                    if ((Type == PackagePlanDetailType.Product && ProductID > 0) || (Type == PackagePlanDetailType.Group && PackagePlanGroupID > 0))
                    {
                        try {
                            // sqlite-net Get throws when no row matches, so the catch turns a
                            // missing detail, like any other failure, into a price of 0.
                            PackagePlanDetail o = DataAccess.Database.Get<PackagePlanDetail>(data => data.PackagePlanID == PackagePlanID && ((Type == PackagePlanDetailType.Product && data.ProductID == ProductID) || (Type == PackagePlanDetailType.Group && data.PackagePlanGroupID == PackagePlanGroupID)));
                            
                            if (o != null) {
                                value = o.OveragePrice;
                            }
                        } catch {
                            value = 0;
                        }
                    }
                }

                return value;
            }
        }
    }

    public class PackagePlanGroup : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public string Code { get; set; }
        public string Description { get; set; }
    }

    public class PackagePlanGroupDetail : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public long PackagePlanGroupID { get; set; }
        public long ProductID { get; set; }
    }
}
