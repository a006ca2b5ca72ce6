/*
 * Keeps one shared TransactionNewCustomer in a static field. Create reuses it when one exists,
 * sets ID to 0, picks an account number and blanks every text field.
 */
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Common.DataLayer.Data
{
    public static class QuickEntryNewCustomer
    {
        static TransactionNewCustomer newCustomer = null;
        public static TransactionNewCustomer NewCustomer
        {
            get
            {
                return newCustomer;
            }
            set
            {
                newCustomer = value;
            }
        }

        internal static void Create()
        {
            if (newCustomer == null)
            {
                newCustomer = new TransactionNewCustomer();
            }
            newCustomer.ID = 0;
            // With the wizard setting on, the route code plus '-' is right-padded with '0' to six
            // characters, and the next count is left-padded to two digits. For example, route "12"
            // with count 4 gives "12-000" + "05" = "12-00005". Longer codes or counts are not cut.
            // Otherwise the fixed NewCustomer setting is used.
            newCustomer.AccountNumber = DataAccess.HandheldClassSettings.UseNewCustomerWizard ? (DataAccess.TodaysRouteSettings.RouteCode + '-').PadRight(6, '0') + (DataAccess.TodaysRouteSettings.NewCustomerCount + 1).ToString().PadLeft(2, '0') : DataAccess.HandheldClassSettings.NewCustomer;

            newCustomer.Name = "";
            newCustomer.Address1 = "";
            newCustomer.City = "";
            newCustomer.State = "";
            newCustomer.ZIP = "";
            newCustomer.Phone = "";
            newCustomer.CustomerTypeCode = "";
            newCustomer.SalesTaxCode = "";
            newCustomer.StartReasonGroupCode = "";
            newCustomer.StartReasonCode = "";
            newCustomer.EmailAddress = "";
            newCustomer.CellPhone = "";
            newCustomer.Contact = "";
            newCustomer.WorkPhone = "";
            newCustomer.Fax = "";
            newCustomer.Extra = "";
            newCustomer.LegalName = "";
        }
    }
}
