/*
 * Computes a customer's six aging buckets from the open items of its effective account, then
 * derives past-due and hold-service amounts from those buckets using the account's credit class. A
 * customer with master account type 1 and a master account number that matches a stored customer
 * uses that master's open items, balance and credit class, while the results go into the original
 * customer's AgingLevels. Calculate fills AgingLevels. PastDueAmount and HoldServiceAmount call it
 * when the list is empty, then sum the buckets from the class's threshold onward, or use
 * GetOtherAmount for a day-count rule. Branch settings decide where negative items go.
 */
using System;
using System.Collections.Generic;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Common.BusinessLayer
{
    public static class Aging
    {
        public static void Calculate(SelviZa.Common.DataLayer.Data.Customer customer)
        {
            // Starts as the customer itself and is replaced only when the master lookup below
            // finds a match.
            DataLayer.Data.Customer masterAccountCustomer = customer;

            // Reset to six zero buckets on every call, so calling again does not add to earlier
            // totals.
            customer.AgingLevels = new List<decimal> { 0, 0, 0, 0, 0, 0 };

            if (customer.MasterAccountType == 1 && customer.MasterAccountNumber.Length > 0)
            {
                Customer foundCustomer = DataAccess.Database.Find<Customer>(data => data.AccountNumber == customer.MasterAccountNumber);
                if (foundCustomer != null)
                {
                    masterAccountCustomer = foundCustomer;
                }
            }

            List<SelviZa.Common.DataLayer.Data.OpenItem> allOpenItems = DataAccess.Database.Query<SelviZa.Common.DataLayer.Data.OpenItem>("SELECT * FROM OpenItem WHERE CustomerID = ?", masterAccountCustomer.ID);

            foreach (DataLayer.Data.OpenItem openItem in allOpenItems)
            {
                customer.AgingLevels[AgingBucket(openItem)] += openItem.OpenAmount;
            }

            // With either setting on, negatives gather in bucket 5 and are carried toward bucket 0
            // until a bucket stays non-negative. For [100, 50, 0, 0, 20, -90], bucket 4 becomes
            // -70, and -70 is then moved down through buckets 3 and 2. Bucket 1 becomes 50-70 =
            // -20, which moves into bucket 0 to give [80, 0, 0, 0, 0, 0]. Bucket 0 may stay
            // negative.
            if (DataAccess.BranchSettings.ApplyInvoicesWithNegativeTotalsToOldestBalanceForAging || DataAccess.BranchSettings.ApplyUnappliedCreditsToOldestBalanceForAging)
            {
                if (customer.AgingLevels[5] < 0)
                {
                    customer.AgingLevels[4] += customer.AgingLevels[5];      // transmission will sum all the negatives and apply to oldest balance                    
                    customer.AgingLevels[5] = 0;

                    if (customer.AgingLevels[4] < 0)
                    {
                        customer.AgingLevels[3] += customer.AgingLevels[4];
                        customer.AgingLevels[4] = 0;

                        if (customer.AgingLevels[3] < 0)
                        {
                            customer.AgingLevels[2] += customer.AgingLevels[3];
                            customer.AgingLevels[3] = 0;

                            if (customer.AgingLevels[2] < 0)
                            {
                                customer.AgingLevels[1] += customer.AgingLevels[2];
                                customer.AgingLevels[2] = 0;

                                if (customer.AgingLevels[1] < 0)
                                {
                                    customer.AgingLevels[0] += customer.AgingLevels[1];
                                    customer.AgingLevels[1] = 0;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a value from 0 to 5. With the unapplied-credit setting, a negative item numbered
        /// "UNAPPL" goes to bucket 5; with the negative-invoice setting, any negative item does.
        /// Otherwise the invoice date is checked against the six configured date ranges in order,
        /// the first match wins, and a date outside every range falls to bucket 0.
        /// </summary>
        private static int AgingBucket(DataLayer.Data.OpenItem openItem)
        {
            int val = 0;

            if ((DataAccess.BranchSettings.ApplyUnappliedCreditsToOldestBalanceForAging && openItem.InvoiceNumber.Equals("UNAPPL") && openItem.OpenAmount < decimal.Zero)
                || (DataAccess.BranchSettings.ApplyInvoicesWithNegativeTotalsToOldestBalanceForAging && openItem.OpenAmount < decimal.Zero))
            {
                val = 5;
            }
            else
            {
                if (openItem.InvoiceDate.Date >= DataAccess.BranchSettings.AgingLevel1DateFrom && openItem.InvoiceDate.Date <= DataAccess.BranchSettings.AgingLevel1DateTo)
                {
                    val = 0;
                }
                else if (openItem.InvoiceDate.Date >= DataAccess.BranchSettings.AgingLevel2DateFrom && openItem.InvoiceDate.Date <= DataAccess.BranchSettings.AgingLevel2DateTo)
                {
                    val = 1;
                }
                else if (openItem.InvoiceDate.Date >= DataAccess.BranchSettings.AgingLevel3DateFrom && openItem.InvoiceDate.Date <= DataAccess.BranchSettings.AgingLevel3DateTo)
                {
                    val = 2;
                }
                else if (openItem.InvoiceDate.Date >= DataAccess.BranchSettings.AgingLevel4DateFrom && openItem.InvoiceDate.Date <= DataAccess.BranchSettings.AgingLevel4DateTo)
                {
                    val = 3;
                }
                else if (openItem.InvoiceDate.Date >= DataAccess.BranchSettings.AgingLevel5DateFrom && openItem.InvoiceDate.Date <= DataAccess.BranchSettings.AgingLevel5DateTo)
                {
                    val = 4;
                }
                else if (openItem.InvoiceDate.Date >= DataAccess.BranchSettings.AgingLevel6DateFrom && openItem.InvoiceDate.Date <= DataAccess.BranchSettings.AgingLevel6DateTo)
                {
                    val = 5;
                }
            }

            return val;
        }

        /// <summary>
        /// Returns zero unless the effective account has a positive balance and a credit class
        /// whose PastDueAt lies between Current and Over120. A COD class makes the whole balance
        /// past due. Otherwise the balance must exceed the ignore amount; then the buckets from
        /// index PastDueAt-1 onward are summed, plus any negative bucket before that index. For a
        /// level whose int value is 3, buckets 2 to 5 count. A result not above the ignore amount
        /// becomes zero.
        /// </summary>
        public static decimal PastDueAmount(SelviZa.Common.DataLayer.Data.Customer customer)
        {
            decimal pastDuaAmount = 0;
            
            DataLayer.Data.Customer masterAccountCustomer = customer;

            if (customer.MasterAccountType == 1 && customer.MasterAccountNumber.Length > 0)
            {
                Customer foundCustomer = DataAccess.Database.Find<Customer>(data => data.AccountNumber == customer.MasterAccountNumber);
                if (foundCustomer != null)
                {
                    masterAccountCustomer = foundCustomer;
                }
            }

            if (masterAccountCustomer.Balance > 0)
            {
                CreditClass creditClass = masterAccountCustomer.CreditClass;
                if (creditClass != null && creditClass.PastDueAt >= DataLayer.Data.CreditClassLevel.Current && creditClass.PastDueAt <= CreditClassLevel.Over120)
                {
                    if (creditClass.COD == true)
                    {
                        pastDuaAmount = masterAccountCustomer.Balance;
                    }
                    else
                    {
                        if (creditClass.PastDueAt != CreditClassLevel.None &&
                            masterAccountCustomer.Balance > creditClass.PastDueIgnoreIfBelowAmount)
                        {
                            // The buckets belong to the customer that was passed in, not the
                            // master, and are computed only when the list is empty; Calculate
                            // resolves the master account again by itself.
                            if (customer.AgingLevels.Count == 0)
                            {
                                Calculate(customer);
                            }

                            // Guards the fixed six-bucket indexing below against a list of any
                            // other size.
                            if (customer.AgingLevels.Count == 6)
                            {

                                // Other skips the buckets and instead sums the master's open items
                                // by age in days.
                                if (creditClass.PastDueAt == CreditClassLevel.Other)
                                {
                                    pastDuaAmount = GetOtherAmount(masterAccountCustomer.ID, creditClass.PastDueOverrideDays);
                                }
                                else
                                {
                                    for (int i = 0; i < 6; i++)
                                    {
                                        // Negative buckets below the threshold are added as well,
                                        // so credits sitting in earlier buckets still reduce the
                                        // total.
                                        if (customer.AgingLevels[i] < 0 || i >= ((int)creditClass.PastDueAt - 1))
                                        {
                                            pastDuaAmount += customer.AgingLevels[i];
                                        }
                                    }
                                }

                                if (pastDuaAmount <= creditClass.PastDueIgnoreIfBelowAmount)
                                {
                                    pastDuaAmount = 0;
                                }
                            }
                        }
                    }
                }
            }

            return pastDuaAmount;
        }

        /// <summary>
        /// Sums the customer's open items that are negatives picked by the same settings as
        /// AgingBucket, or that are dated before AgingDate minus overrideDays. If AgingDate is
        /// midnight of day 40 and overrideDays is 30, the cutoff is day 10, and only items dated
        /// before day 10 count.
        /// </summary>
        public static decimal GetOtherAmount(long customerID, int overrideDays)
        {
            decimal total = 0;

            List<SelviZa.Common.DataLayer.Data.OpenItem> allOpenItems = DataAccess.Database.Query<SelviZa.Common.DataLayer.Data.OpenItem>("SELECT * FROM OpenItem WHERE CustomerID = ?", customerID);

            foreach (OpenItem openItem in allOpenItems)
            {
                if ((DataAccess.BranchSettings.ApplyUnappliedCreditsToOldestBalanceForAging && openItem.OpenAmount < decimal.Zero && openItem.InvoiceNumber == "UNAPPL")
                    || (DataAccess.BranchSettings.ApplyInvoicesWithNegativeTotalsToOldestBalanceForAging && openItem.OpenAmount < decimal.Zero)
                    || openItem.InvoiceDate.Date < DataAccess.BranchSettings.AgingDate.AddDays(-overrideDays))
                {
                    total += openItem.OpenAmount;
                }
            }

            return total;
        }

        /// <summary>
        /// Follows PastDueAmount but uses the credit class's HoldService fields and has no COD
        /// rule. The amount is summed from HoldServiceAt onward, or comes from GetOtherAmount for
        /// Other, and becomes zero when it is not above HoldServiceIgnoreIfBelowAmount.
        /// </summary>
        public static decimal HoldServiceAmount(SelviZa.Common.DataLayer.Data.Customer customer)
        {
            decimal holdServiceAmount = 0;
            DataLayer.Data.Customer masterAccountCustomer = customer;

            if (customer.MasterAccountType == 1 && customer.MasterAccountNumber.Length > 0)
            {
                Customer foundCustomer = DataAccess.Database.Find<Customer>(data => data.AccountNumber == customer.MasterAccountNumber);
                if (foundCustomer != null)
                {
                    masterAccountCustomer = foundCustomer;
                }
            }

            if (masterAccountCustomer.Balance > 0)
            {
                CreditClass creditClass = masterAccountCustomer.CreditClass;
                if (creditClass != null && creditClass.HoldServiceAt >= DataLayer.Data.CreditClassLevel.Current && creditClass.HoldServiceAt <= CreditClassLevel.Over120)
                {
                    if (creditClass.HoldServiceAt != CreditClassLevel.None &&
                        masterAccountCustomer.Balance > creditClass.HoldServiceIgnoreIfBelowAmount)
                    {
                        if (customer.AgingLevels.Count == 0)
                        {
                            Calculate(customer);
                        }

                        if (customer.AgingLevels.Count == 6)
                        {

                            if (creditClass.HoldServiceAt == CreditClassLevel.Other)
                            {
                                holdServiceAmount = GetOtherAmount(masterAccountCustomer.ID, creditClass.HoldServiceOverrideDays);
                            }
                            else
                            {
                                for (int i = 0; i < 6; i++)
                                {
                                    if (customer.AgingLevels[i] < 0 || i >= ((int)creditClass.HoldServiceAt - 1))
                                    {
                                        holdServiceAmount += customer.AgingLevels[i];
                                    }
                                }
                            }

                            if (holdServiceAmount <= creditClass.HoldServiceIgnoreIfBelowAmount)
                            {
                                holdServiceAmount = 0;
                            }
                        }

                    }
                }
            }

            return holdServiceAmount;
        }

        /// <summary>
        /// True only when HoldServiceAmount is above zero, which needs a positive balance on the
        /// effective account.
        /// </summary>
        public static bool HoldService(SelviZa.Common.DataLayer.Data.Customer customer)
        {
            return HoldServiceAmount(customer) > decimal.Zero;
        }

    }
}
