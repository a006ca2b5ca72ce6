/*
 * Gathers the customer, the stop and the location records for one transaction and keeps a
 * TransactionAxon in step with them. Each ID setter loads its record through that type's Get. It
 * then copies the record's location code into the matching Transaction field, or an empty string
 * when nothing is found. Setting CustomerStopID also copies the route and loads the customer.
 * Transaction must exist before any ID setter runs, and both constructors create it first.
 */
using System;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Common.BusinessLayer
{
    public class AxonData
    {
        public Customer Customer { get; set; }
        public CustomerStop CustomerStop { get; set; }
        public AxonLocation Location { get; set; }
        public AxonUnloadLocation UnloadLocation { get; set; }
        public AxonUnloadLocation ReRouteLocation { get; set; }
        public AxonLocation TransferLocation { get; set; }
        public AxonTransactionType Type { get; set; }
        /// <summary>
        /// Reads 0 when no stop is set.
        /// </summary>
        public long CustomerStopID
        {
            get
            {
                if (CustomerStop != null)
                {
                    return CustomerStop.ID;
                }

                return 0;
            }
            set
            {
                // When no stop is found, the route and Customer keep their previous values.
                CustomerStop = CustomerStop.Get(value);
                if (CustomerStop != null)
                {
                    Transaction.RouteId = CustomerStop.RouteId;
                    CustomerID = CustomerStop.CustomerID;
                }
            }
        }
        /// <summary>
        /// Write-only: setting it just reloads Customer from the given ID.
        /// </summary>
        public long CustomerID
        {
            set { Customer = Customer.Get(value); }
        }
        public long LocationID
        {
            get
            {
                if (Location != null)
                {
                    return Location.ID;
                }

                return 0;
            }
            set
            {
                Location = AxonLocation.Get(value);
                Transaction.LocationId = Location == null ? "" : Location.LocationId;
            }
        }
        public long UnloadLocationID
        {
            get
            {
                if (UnloadLocation != null)
                {
                    return UnloadLocation.ID;
                }

                return 0;
            }
            set
            {
                UnloadLocation = AxonUnloadLocation.Get(value);
                Transaction.UnloadLocationId = UnloadLocation == null ? "" : UnloadLocation.LocationId;
            }
        }
        public long TransferLocationID
        {
            get
            {
                if (TransferLocation != null)
                {
                    return TransferLocation.ID;
                }

                return 0;
            }
            set
            {
                TransferLocation = AxonLocation.Get(value);
                Transaction.TransferLocationId = TransferLocation == null ? "" : TransferLocation.LocationId;
            }
        }
        public long ReRouteLocationID
        {
            get
            {
                if (ReRouteLocation != null)
                {
                    return ReRouteLocation.ID;
                }
                return 0;
            }

            set
            {
                ReRouteLocation = AxonUnloadLocation.Get(value);
                Transaction.ReRouteLocationId = ReRouteLocation == null ? "" : ReRouteLocation.LocationId;
            }
        }
        /// <summary>
        /// Every ID setter writes into this object; assigning a new one drops the codes copied so
        /// far, and they are not copied again.
        /// </summary>
        public TransactionAxon Transaction { get; set; }

        /// <summary>
        /// Transaction is created before CustomerStopID is set so that the stop's setter can write
        /// RouteId. The location IDs are not set here, so those Transaction fields keep their
        /// defaults.
        /// </summary>
        public AxonData(long customerStopID)
        {
            Transaction = new TransactionAxon();
            this.CustomerStopID = customerStopID;
            this.Type = AxonTransactionType.Standard;
        }

        /// <summary>
        /// Assigns the properties directly rather than through the ID setters, so it copies the
        /// route and location codes itself. ReRouteLocation is left unset, and Customer is taken as
        /// passed instead of being loaded from the stop.
        /// </summary>
        public AxonData(Customer customer, CustomerStop customerStop, AxonLocation location, AxonUnloadLocation unloadLocation, AxonLocation transferLocation, AxonTransactionType type)
        {
            Transaction = new TransactionAxon();

            this.Customer = customer;
            this.CustomerStop = customerStop;
            if (customerStop != null)
            {
                Transaction.RouteId = customerStop.RouteId;
            }
            this.Location = location;
            Transaction.LocationId = location == null ? "" : location.LocationId;
            this.UnloadLocation = unloadLocation;
            Transaction.UnloadLocationId = unloadLocation == null ? "" : unloadLocation.LocationId;
            this.TransferLocation = transferLocation;
            Transaction.TransferLocationId = transferLocation == null ? "" : transferLocation.LocationId;
            this.Type = type;
        }
    }
}
