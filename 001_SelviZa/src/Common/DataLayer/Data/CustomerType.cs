/*
 * Describes a customer type as a sqlite-net row: its code and description, an InputLevel for each
 * new-customer wizard field, default codes and credit limit, and invoicing flags such as signature
 * and copy count. Two static helpers look a type up by ID, one returning the row and one a display
 * string.
 */
using System;
using System.Linq;
using SQLite;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.BusinessLayer;
using SelviZa.BusinessLayer.Interface;

namespace SelviZa.Common.DataLayer.Data
{
    public class CustomerType : IData
    {
        #region Intenal Storgae (db propertys)
        [PrimaryKey]
        [AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// Indexed for lookups by code; GetListing shows it in brackets.
        /// </summary>
        [Indexed]
        public String Code { get; set; }

        public String Description { get; set; }

        //New Customer Wizard
        public Boolean NewCustomerWizardType { get; set; }

        /// <summary>
        /// Each NewCustomerWizard property sets the InputLevel the wizard uses for one field when
        /// creating a customer of this type.
        /// </summary>
        public InputLevel NewCustomerWizardName { get; set; }

        public InputLevel NewCustomerWizardAddress { get; set; }

        public InputLevel NewCustomerWizardCity { get; set; }

        public InputLevel NewCustomerWizardState { get; set; }

        public InputLevel NewCustomerWizardZipCode { get; set; }

        public InputLevel NewCustomerWizardPhone { get; set; }

        public InputLevel NewCustomerWizardStartReasonGroup { get; set; }

        public InputLevel NewCustomerWizardStartReason { get; set; }

        public InputLevel NewCustomerWizardEmailAddress { get; set; }

        public InputLevel NewCustomerWizardCellPhone { get; set; }

        public InputLevel NewCustomerWizardContact { get; set; }

        public InputLevel NewCustomerWizardWorkPhone { get; set; }

        public InputLevel NewCustomerWizardFax { get; set; }

        public InputLevel NewCustomerWizardExtra { get; set; }

        public InputLevel NewCustomerWizardLegalName { get; set; }

        public InputLevel NewCustomerWizardCustomerNote { get; set; }

        public InputLevel NewCustomerWizardOpenHours { get; set; }

        public InputLevel NewCustomerWizardMainChannel { get; set; }

        public InputLevel NewCustomerWizardSubChannel { get; set; }

        public InputLevel NewCustomerWizardTradeChannel { get; set; }

        public InputLevel NewCustomerWizardCreditClass { get; set; }

        public InputLevel NewCustomerWizardCreditTerms { get; set; }

        public InputLevel NewCustomerWizardCreditLimit { get; set; }

        public InputLevel NewCustomerWizardRoute { get; set; }

        public InputLevel NewCustomerWizardDayLabel { get; set; }

        public InputLevel NewCustomerWizardDeliveryVehicle { get; set; }

        /// <summary>
        /// These default codes start as "" so a fresh instance returns an empty string, not null,
        /// until set.
        /// </summary>
        public String DefaultCreditClassCode { get; set; } = "";

        public String DefaultSalesTaxCode { get; set; } = "";

        public String DefaultDeliveryVehicleAssignmentCode { get; set; } = "";

        //Add Feild: Signature Required When Delivering
        public Boolean SignatureRequired { get; set; }

        //Add Feild: COD Customer Class
        public Boolean COD { get; set; }

        public Int32 InvoiceCopies { get; set; }

        public Boolean ShowRewardsPoints { get; set; }

        /// <summary>
        /// Both fee IDs are nullable, so a type may point to no fee row for existing or for new
        /// customers.
        /// </summary>
        public Nullable<long> ExistingCustomer_CreditCardFeeID { get; set; }
        public Nullable<long> NewCustomer_CreditCardFeeID { get; set; }

        public Decimal DefaultCreditLimit { get; set; }
        #endregion

        /// <summary>
        /// Returns null without querying when the ID is zero or negative, and null when no row
        /// matches; GetById(0) never touches the database.
        /// </summary>
        internal static CustomerType GetById(long customerTypeID)
        {
            CustomerType returnValue = null;
            if (customerTypeID > 0)
            {
                returnValue = DataAccess.Database.Table<CustomerType>().FirstOrDefault(d => d.ID == customerTypeID);
            }
            return returnValue;
        }

        /// <summary>
        /// Writes the code in brackets, a space, then the description, so code "RES" with
        /// description "Residential" gives "[RES] Residential"; a null ID or a missing row gives an
        /// empty string.
        /// </summary>
        internal static string GetListing(long? customerTypeID)
        {
            string returnValue = "";
            if (customerTypeID.HasValue)
            {
                CustomerType customerType = DataAccess.Database.Find<CustomerType>(customerTypeID.Value);
                if (customerType != null)
                {
                    returnValue = "[" + customerType.Code + "] " + customerType.Description;
                }
            }
            return returnValue;
        }
    }
}
