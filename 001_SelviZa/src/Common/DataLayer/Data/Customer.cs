/*
 * A SQLite customer row plus computed [Ignore] properties that derive the customer's credit state
 * on every read. Aging amounts come from the Aging helper: six aging levels are cached in a list,
 * while hold-service and past-due figures are recomputed on each access. CreditButtonMessage,
 * Status and the two colour methods all rank the same conditions in one priority order: hold
 * service, COD, returned check, past due, over limit. The credit class is resolved through the
 * master account first, falling back to the customer's own row. Apart from the aging list, nothing
 * is cached, so each property access can run several database queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SQLite;

using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using Android.Graphics;

namespace SelviZa.Common.DataLayer.Data
{
    public class Customer : IData
    {
        // Columns
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public string AccountNumber { get; set; } // 20
        [Indexed]
        public String Name { get; set; } // 30
        public String LegalName { get; set; } // 30
        public String SocialSecurity { get; set; } // 30
        public String BusinessLicense { get; set; } // 30
        public String ContactName { get; set; } // 30
        public String ContactPhone { get; set; } // 20
        public String Address1 { get; set; } // 50
        public String Address2 { get; set; } // 50
        public String City { get; set; } // 50
        public String State { get; set; } // 25
        public String ZIP { get; set; } // 15
        public String Phone { get; set; } // 20
        public String PhoneExtension { get; set; } // 6
        public String WorkPhone { get; set; } // 20
        public String WorkPhoneExtension { get; set; } // 6
        public String MasterAccountNumber { get; set; } // 25
        public int MasterAccountType { get; set; } // 2
        public String StatementCode { get; set; } // 10 - 59
        public long? CreditClassID { get; set; } // 10
        public long? CustomerTypeID { get; set; } // 10
        public long? MajorAccountCodeID { get; set; } // 10
        public String CustomerTermsCode { get; set; } // 10
        public Boolean UseCustomerPurchaseOrderNumber { get; set; } // 1
        public String PurchaseOrderNumber { get; set; } = ""; // 20
        public DateTime? PurchaseOrderDate { get; set; }
        public Decimal PurchaseOrderLimit { get; set; }
        public Decimal PurchaseOrderAvailable { get; set; }
        public Boolean StatementBilledEquipment { get; set; } // 1
        public String StoreNumber { get; set; } = ""; // 10
        public String FaxNumber { get; set; } // 20
        public String EmailAddress { get; set; } // 50
        public DateTime? StartDate { get; set; }
        public String StartReason { get; set; } // 30
        public long? SalesRepresentativeEmployeeID1 { get; set; } // 10
        public long? SalesRepresentativeEmployeeID2 { get; set; } // 10
        public long? SalesRepresentativeEmployeeID3 { get; set; } // 10
        public String Note { get; set; } // 240
        public Decimal Balance { get; set; }
        public String StatusCode { get; set; } // 5 - 39
        public String PromotionalPriceGroupCode { get; set; } // 10 - 39
        public Decimal BalanceForward { get; set; } // -999,999,999.99 - 999,999,999.99
        public Decimal BalanceHigh { get; set; } // -999,999,999.99 - 999,999,999.99
        public DateTime? LastTransactionDate { get; set; }
        public DateTime? LastStatementDate { get; set; }
        public DateTime? LastPaymentDate { get; set; }
        public Decimal LastPaymentAmount { get; set; } // -999,999,999.99 - 999,999,999.99
        public Decimal CreditLimit { get; set; } // -999,999,999.99 - 999,999,999.99
        public String ReturnedCheckNumber { get; set; } // 10 - 39
        public Decimal ReturnedCheckAmount { get; set; } // -999,999,999.99 - 999,999,999.99
        public Boolean ReturnedCheckPaid { get; set; }
        public DateTime? ReturnedCheckDate { get; set; }
        public Decimal Deposit { get; set; } // -999,999,999.99 - 999,999,999.99
        public String AdditionalText1 { get; set; } = ""; // 15 - 59
        public String Extra { get; set; } = ""; // 10 - 29
        public String BranchId { get; set; } // 5
        public String BillingCycle { get; set; } // 5 - M,B,W
        public DateTime? CreditHoldReleaseDate { get; set; }
        public Boolean HoldServiceOverride { get; set; }
        public String CreditCardServiceFee { get; set; } = "";
        public Boolean CorporateBilled { get; set; }
        public Boolean RefundCustomer { get; set; } // 1
        public int RentCalendar { get; set; } // 1
        public Boolean Suspended { get; set; }
        public String UNNumber { get; set; } // 4
        public int PackingGroup { get; set; } // 1 - 1,2,3

        public Decimal RewardsPoints { get; set; } // 999,999,999.99
        public Decimal CustomerPastDueAmount { get; set; } // -999,999,999.99 - 999,999,999.99

        /// <summary>
        /// Looked up through CustomerReleaseCode on every read and never stored as a column; the
        /// Price variant below works the same way.
        /// </summary>
        [Ignore]
        public String ReleaseCodeSales
        {
            get
            {
                return CustomerReleaseCode.Get(ID, CustomerReleaseCodeType.Sales);
            }
        }

        [Ignore]
        public String ReleaseCodePriceChange
        {
            get
            {
                return CustomerReleaseCode.Get(ID, CustomerReleaseCodeType.Price);
            }
        }

        /// <summary>
        /// Shared cache behind AgingLevel1 to AgingLevel6. Those getters call Aging.Calculate only
        /// while the list is empty, so once it holds values they are reused until the AgingLevels
        /// setter replaces the list. If the list stays empty, every level read calls
        /// Aging.Calculate again and returns 0.00.
        /// </summary>
        List<Decimal> agingLevels = new List<Decimal>();
        #region Aging Levels
        [Ignore]
        public List<Decimal> AgingLevels
        {
            get
            {
                return agingLevels;
            }

            set
            {
                agingLevels = value;
            }
        }

        /// <summary>
        /// Reads index 0 of the cached levels and returns 0.00 when the list is too short. The
        /// other five levels follow the same pattern: for example, with three levels cached,
        /// AgingLevel4 finds Count 3, which is not above 3, and returns 0.00.
        /// </summary>
        [Ignore]
        public Decimal AgingLevel1
        {
            get
            {
                Decimal result = 0.00M;

                if (agingLevels.Count == 0)
                {
                    Aging.Calculate(this);
                }

                if (agingLevels.Count > 0)
                {
                    result = agingLevels[0];
                }

                return result;
            }
        }

        [Ignore]
        public Decimal AgingLevel2
        {
            get
            {
                Decimal result = 0.00M;

                if (agingLevels.Count == 0)
                {
                    Aging.Calculate(this);
                }

                if (agingLevels.Count > 1)
                {
                    result = agingLevels[1];
                }

                return result;
            }
        }

        [Ignore]
        public Decimal AgingLevel3
        {
            get
            {
                Decimal result = 0.00M;

                if (agingLevels.Count == 0)
                {
                    Aging.Calculate(this);
                }

                if (agingLevels.Count > 2)
                {
                    result = agingLevels[2];
                }

                return result;
            }
        }

        [Ignore]
        public Decimal AgingLevel4
        {
            get
            {
                Decimal result = 0.00M;

                if (agingLevels.Count == 0)
                {
                    Aging.Calculate(this);
                }

                if (agingLevels.Count > 3)
                {
                    result = agingLevels[3];
                }

                return result;
            }
        }

        [Ignore]
        public Decimal AgingLevel5
        {
            get
            {
                Decimal result = 0.00M;

                if (agingLevels.Count == 0)
                {
                    Aging.Calculate(this);
                }

                if (agingLevels.Count > 4)
                {
                    result = agingLevels[4];
                }

                return result;
            }
        }

        [Ignore]
        public Decimal AgingLevel6
        {
            get
            {
                Decimal result = 0.00M;

                if (agingLevels.Count == 0)
                {
                    Aging.Calculate(this);
                }

                if (agingLevels.Count > 5)
                {
                    result = agingLevels[5];
                }

                return result;
            }
        }
        #endregion

        /// <summary>
        /// A hold is only evaluated when there is no release date or the release date, compared by
        /// date alone, is before today. A release date of today or later always gives false.
        /// HoldServiceOverride forces true without consulting Aging. For example, a release date of
        /// yesterday with no override falls through to Aging.HoldService.
        /// </summary>
        [Ignore]
        public bool HoldService
        {
            get
            {
                if (!CreditHoldReleaseDate.HasValue || (CreditHoldReleaseDate.HasValue && CreditHoldReleaseDate.Value.Date < DateHelper.CurrentTime.Date))
                {
                    if (!HoldServiceOverride)
                    {
                        return Aging.HoldService(this);
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Reads COD from the resolved credit class, so each access repeats the credit class
        /// lookups. With no credit class found, the customer is not COD.
        /// </summary>
        [Ignore]
        public bool COD
        {
            get
            {
                Boolean cod = false;

                CreditClass creditClass = CreditClass;

                if (creditClass != null)
                {
                    cod = creditClass.COD;
                }

                return cod;
            }
        }

        /// <summary>
        /// Only a strictly positive amount counts; a zero or credit (negative) past-due amount
        /// gives false.
        /// </summary>
        [Ignore]
        public bool PastDue
        {
            get
            {
                return PastDueAmount > 0.00M;
            }
        }

        [Ignore]
        public Decimal PastDueAmount
        {
            get
            {
                return Aging.PastDueAmount(this);
            }
        }

        [Ignore]
        public Decimal HoldServiceAmount
        {
            get
            {
                return Aging.HoldServiceAmount(this);
            }
        }

        /// <summary>
        /// A limit of zero or below means no limit. For example, a balance of 500 with a limit of 0
        /// gives false, while the same balance with a limit of 400 gives true.
        /// </summary>
        [Ignore]
        public Boolean OverCreditLimit
        { 
            get
            {
                return Balance > CreditLimit && CreditLimit > 0.0M;
            }
        }

        /// <summary>
        /// Any non-zero amount, negative included, counts until ReturnedCheckPaid is set.
        /// </summary>
        [Ignore]
        public Boolean ReturnedCheck
        {
            get
            {
                return ReturnedCheckAmount != 0.0M && !ReturnedCheckPaid;
            }
        }

        [Ignore]
        public string CreditButtonMessage
        {
            get
            {
                // New customers are detected either by matching the configured new-customer
                // account or by an account that starts with the route code plus a dash. The length
                // test guards the Substring call: with route "R12", account "R12-7" passes 4 <= 5
                // and matches the prefix "R12-". A shorter account such as "R1" skips Substring
                // entirely.
                if (DataAccess.HandheldClassSettings.NewCustomer == AccountNumber || (DataAccess.TodaysRouteSettings.RouteCode.Length + 1 <= AccountNumber.Length && DataAccess.TodaysRouteSettings.RouteCode + "-" == AccountNumber.Substring(0, DataAccess.TodaysRouteSettings.RouteCode.Length + 1)))
                {
                    return "New Customer";
                }

                // Without a credit class the message stays empty, and neither the credit
                // conditions nor the no-checks suffix are shown.
                string status = "";

                CreditClass creditClass = CreditClass;

                if (creditClass != null)
                {
                    status = CreditClass.Code;

                    // Only the first matching condition is appended, as " - " plus its branch
                    // message. BlockCreditStatusOnScreen hides the hold, past-due, over-limit and
                    // current messages but never the COD or returned-check ones. So a blocked
                    // customer on hold service who is also COD shows the COD message. For example,
                    // class "A" with only COD set gives "A - " followed by the COD message.
                    if (HoldService && !DataAccess.HandheldClassSettings.BlockCreditStatusOnScreen)
                    {
                        status = status + " - " + DataAccess.BranchSettings.HoldServiceMessage;
                    }
                    else
                    {
                        if (COD)
                        {
                            status = status + " - " + DataAccess.BranchSettings.CODMessage;
                        }
                        else
                        {
                            if (ReturnedCheck)
                            {
                                status = status + " - " + DataAccess.BranchSettings.ReturnedCheckMessage;
                            }
                            else
                            {
                                if (PastDue && !DataAccess.HandheldClassSettings.BlockCreditStatusOnScreen)
                                {
                                    status = status + " - " + DataAccess.BranchSettings.PastDueMessage;
                                }
                                else
                                {
                                    if (OverCreditLimit && !DataAccess.HandheldClassSettings.BlockCreditStatusOnScreen)
                                    {
                                        status = status + " - " + DataAccess.BranchSettings.OverLimitMessage;
                                    }
                                    else
                                    {
                                        if (!DataAccess.HandheldClassSettings.BlockCreditStatusOnScreen)
                                        {
                                            status = status + " - " + DataAccess.BranchSettings.CurrentMessage;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The no-checks suffix is added after whichever status text was chosen, and is
                    // added even when that text is only the class code.
                    if (creditClass.NoChecks == true)
                    {
                        status = status + " " + "(No " + SelviZa.Common.DataLayer.Utility.DataAccess.BranchSettings.PaymentLabel(PaymentType.Check) + ")";
                    }
                }

                return status;
            }
        }

        /// <summary>
        /// Returns a one-letter code using the same priority as CreditButtonMessage: H, C, R, P, O,
        /// or empty when nothing applies or the customer is new. Unlike the message, it does not
        /// require a credit class. ignoreCOD removes the C step, so a COD customer with a positive
        /// past-due amount reports P instead.
        /// </summary>
        public string Status(Boolean ignoreCOD = false)
        {
            if (DataAccess.HandheldClassSettings.NewCustomer == AccountNumber || (DataAccess.TodaysRouteSettings.RouteCode.Length + 1 <= AccountNumber.Length && DataAccess.TodaysRouteSettings.RouteCode + "-" == AccountNumber.Substring(0, DataAccess.TodaysRouteSettings.RouteCode.Length + 1)))
            {
                return "";
            }

            string status = "";

            if (HoldService && !DataAccess.HandheldClassSettings.BlockCreditStatusOnScreen)
            {
                status = "H";
            }
            else if (!ignoreCOD && COD)
            {
                status = "C";
            }
            else if (ReturnedCheck)
            {
                status = "R";
            }
            else if (PastDue && !DataAccess.HandheldClassSettings.BlockCreditStatusOnScreen)
            {
                status = "P";
            }
            else if (OverCreditLimit && !DataAccess.HandheldClassSettings.BlockCreditStatusOnScreen)
            {
                status = "O";
            }
            else if (!DataAccess.HandheldClassSettings.BlockCreditStatusOnScreen)
            {
                status = "";
            }

            return status;
        }

        /// <summary>
        /// Only hold service (red), COD (blue) and returned check (purple) colour the background,
        /// and BlockCreditStatusOnScreen is not consulted here. Every other case, including past
        /// due, stays transparent.
        /// </summary>
        public Android.Graphics.Color CreditButtonBackgroundColor(Boolean ignoreCOD = false)
        {
            Android.Graphics.Color color = Android.Graphics.Color.Transparent;

            if (HoldService)
            {
                color = Android.Graphics.Color.Red;
            }
            else if (!ignoreCOD && COD)
            {
                color = Android.Graphics.Color.Blue;
            }
            else if (ReturnedCheck)
            {
                color = Android.Graphics.Color.Purple;
            }

            return color;
        }

        /// <summary>
        /// Pairs with the background colours: yellow text on the red or blue backgrounds, blue on
        /// purple. Past due is the one condition that changes only the text colour, to red;
        /// otherwise the text is black.
        /// </summary>
        public Android.Graphics.Color CreditButtonTextColor(Boolean ignoreCOD = false)
        {
            Android.Graphics.Color color = Android.Graphics.Color.Black;

            if (HoldService)
            {
                color = Android.Graphics.Color.Yellow;
            }
            else if (!ignoreCOD && COD)
            {
                color = Android.Graphics.Color.Yellow;
            }
            else if (ReturnedCheck)
            {
                color = Android.Graphics.Color.Blue;
            }
            else if (PastDue)
            {
                color = Android.Graphics.Color.Red;
            }

            return color;
        }

        /// <summary>
        /// Resolves to a single credit class per customer and returns null when neither lookup
        /// finds a row.
        /// </summary>
        [Ignore]
        public CreditClass CreditClass
        {
            get
            {
                CreditClass creditClass = null;

                // Attempt to use master account type 1 or 2 credit class first, otherwise use the location credit class
                if (MasterAccountType != 0 && MasterAccountNumber.Length > 0)
                {
                    // A master customer with no credit class ID, or whose ID matches no
                    // CreditClass row, leaves creditClass null, so the code falls back to the
                    // customer's own CreditClassID below.
                    Customer masterCustomer = DataAccess.Database.Find<Customer>(data => data.AccountNumber == MasterAccountNumber);

                    if (masterCustomer != null)
                    {
                        if (masterCustomer.CreditClassID.HasValue)
                        {
                            creditClass = DataAccess.Database.Find<CreditClass>(masterCustomer.CreditClassID);
                        }
                    }
                }

                if (creditClass == null)
                {
                    creditClass = DataAccess.Database.Find<CreditClass>(CreditClassID);
                }

                return creditClass;
            }
        }

        [Ignore]
        public Decimal OpenCreditAmount
        {
            get
            {
                // Adds up only the negative open amounts, so the result is zero or below. For
                // example, items of -20, -5 and 30 give -25, and a customer with no such items
                // gives 0.
                return DataAccess.Database.Table<OpenItem>().Where(data => data.CustomerID == this.ID && data.OpenAmount < 0.0M).Sum(data => data.OpenAmount);
            }
        }

        [Ignore]
        public Boolean HasValidCreditCard
        {
            get
            {
                // Monthly cards are left out unless the handheld setting allows processing cards
                // for all customers.
                // (sqlite-net can't translate a conditional in the query: the setting is read first)
                Boolean allCustomers = DataAccess.HandheldClassSettings.AllowProcessingCreditCardsForAllCustomers;
                List<CustomerCreditCard> customerCreditCards = DataAccess.Database.Table<CustomerCreditCard>().Where(data => data.CustomerID == this.ID && (allCustomers || data.Monthly == false)).ToList();
                // True as soon as any qualifying card row exists; the card's other fields are not
                // checked.
                return customerCreditCards.Count > 0;
            }
        }

        [Ignore]
        public Boolean HasMonthlyCreditCard
        {
            get
            {
                // Counts monthly cards regardless of the all-customers setting that
                // HasValidCreditCard applies.
                List<CustomerCreditCard> customerCreditCards = DataAccess.Database.Table<CustomerCreditCard>().Where(data => data.CustomerID == this.ID && data.Monthly == true).ToList();
                return customerCreditCards.Count > 0;
            }
        }

        [Ignore]
        public Boolean ShowRewardsPoints
        {
            get
            {
                // False when the customer has no type or the type ID matches no record.
                Boolean result = false;

                if (CustomerTypeID.HasValue)
                {
                    CustomerType customerType = CustomerType.GetById(CustomerTypeID.Value);
                    if (customerType != null)
                    {
                        result = customerType.ShowRewardsPoints;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Returns null when no customer has this key, because sqlite-net's Find does not throw for
        /// a missing key.
        /// </summary>
        internal static Customer Get(Int64 customerID)
        {
            return DataAccess.Database.Find<Customer>(customerID);
        }

        internal bool HasMultipleStops()
        {
            // True only for more than one CustomerStop row, so a customer with exactly one stop
            // gives false.
            return DataAccess.Database.Table<CustomerStop>().Count(data => data.CustomerID == this.ID) > 1;
        }
    }
}
