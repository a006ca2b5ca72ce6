using System;
using SQLite;

using SelviZa.BusinessLayer.Interface;
using CommonDataUtilities = SelviZa.Common.DataLayer.Utility.DataAccess;
using SelviZa.Common.Utilities;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// The transaction lease agreement data class. 
    /// </summary>
    public class TransactionLeaseAgreement : Transaction, IData
    {
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>The ID.</value>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// Gets or sets the route id.
        /// </summary>
        /// <value>The route id.</value>
        public string RouteId { get; set; } = "";

        /// <summary>
        /// Gets or sets the invoice number.
        /// </summary>
        /// <value>The invoice number.</value>
        public string InvoiceNumber { get; set; } = "";

        /// <summary>
        /// Gets or sets the agreement.
        /// </summary>
        /// <value>The agreement.</value>
        public string Agreement { get; set; } = "";

        /// <summary>
        /// Gets or sets a value indicating whether the agreement is a manual lease or not
        /// </summary>
        /// <value>A flag to indicate if it is a manual lease.</value>
        public bool ManualLease { get; set; }
        
        /// <summary>
        /// Gets or sets a the print name.
        /// </summary>
        /// <value>The print name.</value>
        public string PrintName { get; set; } = "";

        /// <summary>
        /// Gets or sets the signature.
        /// </summary>
        /// <value>The signature.</value>
        public byte[] Signature { get; set; }

        /// <summary>
        /// Gets or sets the TransactionInvoiceHeaderGUID.
        /// </summary>
        /// <value>The TransactionInvoiceHeaderGUID.</value>
        [Indexed]
        public Guid TransactionInvoiceHeaderGuid { get; set; }

        public int Iteration { get; set; }

        /// <summary>
        /// Fills the placeholder tokens in a lease template and returns the result; the property
        /// fields of this object are not used.
        /// </summary>
        public string CompileLeaseAgreement(string leaseAgreement, long equipmentID, decimal rentRate,
            Customer customer, CustomerStop customerStop, HandheldClass handheldClass, string manualSerialNumber = "", long manualEquipmentTypeID=0)
        {
            string equipmentType = "";
            string equipmentStyle = "";
            string equipmentLocation = "";
            string serialNumber = "";

            // A manual serial with no equipment ID takes the type from manualEquipmentTypeID;
            // style and location then stay empty.
            if (equipmentID == 0 && !String.IsNullOrWhiteSpace(manualSerialNumber))
            {
                serialNumber = manualSerialNumber;
                EquipmentType manualEquipmentType = CommonDataUtilities.Database.Find<EquipmentType>(manualEquipmentTypeID);

                if (manualEquipmentType != null)
                {
                    equipmentType = manualEquipmentType.Description;
                }
            }
            else
            {
                
                // If the equipment is not found, every equipment token is replaced with an empty
                // string.
                Equipment equipment = CommonDataUtilities.Database.Find<Data.Equipment>(equipmentID);

                if (equipment != null)
                {
                    serialNumber = equipment.SerialNumber;

                    if (equipment.EquipmentTypeID != null)
                    {
                        EquipmentType type = CommonDataUtilities.Database.Find<EquipmentType>((long)equipment.EquipmentTypeID);

                        if (type != null)
                        {
                            equipmentType = type.Description;
                        }
                    }

                    if (equipment.EquipmentStyleID != null)
                    {
                        EquipmentStyle style = CommonDataUtilities.Database.Find<EquipmentStyle>((long)equipment.EquipmentStyleID);

                        if (style != null)
                        {
                            equipmentStyle = style.Description;
                        }
                    }

                    equipmentLocation = equipment.Location;
                }
            }

            // CUST_ADDRESS is replaced before CUST_ADDRESS2; the "<<CUST_ADDRESS>>" token is not a
            // substring of "<<CUST_ADDRESS2>>", so the order does not matter.
            leaseAgreement = leaseAgreement.Replace("<<SERIAL_NO>>", serialNumber)
                                .Replace("<<MO_RATE>>", rentRate.ToPriceString())
                                .Replace("<<CUST_ID>>", customerStop.AccountNumber)
                                .Replace("<<CONT_DATE>>", DateHelper.CurrentTime.Date.ToShortDateString())
                                .Replace("<<ECONT_DATE>>", DateHelper.CurrentTime.AddMonths(handheldClass.DefaultLeasePeriodMonths).Date.ToShortDateString())
                                .Replace("<<CUST_NAME>>", customer.Name)
                                .Replace("<<CUST_ADDRESS>>", customer.Address1)
                                .Replace("<<CUST_ADDRESS2>>", customer.Address2)
                                .Replace("<<CUST_CITY>>", customer.City)
                                .Replace("<<CUST_STATE>>", customer.State)
                                .Replace("<<CUST_ZIP>>", customer.ZIP)
                                .Replace("<<ROU_CNAME>>", customerStop.Name)
                                .Replace("<<ROU_ADD1>>", customerStop.Address1)
                                .Replace("<<ROU_ADD2>>", customerStop.Address2)
                                .Replace("<<ROU_CITY>>", customerStop.City)
                                .Replace("<<ROU_STATE>>", customerStop.State)
                                .Replace("<<ROU_ZIP>>", customerStop.ZIP)
                                .Replace("<<DEPOSITS>>", customer.Deposit.ToPriceString())
                                .Replace("<<EQ_TYPE>>", equipmentType)
                                .Replace("<<EQ_STYLE>>", equipmentStyle)
                                .Replace("<<EQ_LOC>>", equipmentLocation);

            return leaseAgreement;
        }
    }
}
