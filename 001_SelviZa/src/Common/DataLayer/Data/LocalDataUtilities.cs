/*
 * Declares one empty subclass for each of a set of transaction data types, from invoice headers,
 * details and payments through propane inspection parts, survey records, work time, notes and
 * credit cards. Each subclass adds no members, so an instance carries exactly the columns, default
 * values and attributes of its base type, but under a distinct type name. Several of the bases,
 * such as TransactionCreditCard, TransactionNotification and TransactionWorkTime, already carry an
 * Iteration number next to their invoice or inspection link.
 */
using SelviZa.Common.Utilities;
using CommonDataUtilities = SelviZa.Common.DataLayer.Utility.DataAccess;
using SQLite;
using SelviZa.Data.Enum;
using SelviZa.BusinessLayer.Interface;

namespace SelviZa.Common.DataLayer.Data
{
    public class IterationTransactionInvoiceHeader : TransactionInvoiceHeader
    {

    }

    public class IterationTransactionInvoiceDetail : TransactionInvoiceDetail
    {

    }

    public class IterationTransactionPayment : TransactionPayment
    {

    }


    public class IterationTransactionROAOpenItem : TransactionROAOpenItem
    {

    }

    public class IterationTransactionNewCustomer : TransactionNewCustomer
    {

    }

    public class IterationTransactionSiteInspection : TransactionSiteInspection
    {

    }

    public class IterationTransactionPropaneInspection : TransactionPropaneInspection
    {

    }

    /// <summary>
    /// TransactionPropaneInspectionAppliance, like the extra part, regulator and regulator test
    /// bases, implements IData without deriving from Transaction, so this subclass gains no
    /// Transaction members.
    /// </summary>
    public class IterationTransactionPropaneInspectionAppliance : TransactionPropaneInspectionAppliance
    {

    }

    public class IterationTransactionPropaneInspectionCheck : TransactionPropaneInspectionCheck
    {

    }

    public class IterationTransactionPropaneInspectionExtraPart : TransactionPropaneInspectionExtraPart
    {

    }

    public class IterationTransactionPropaneInspectionLocation : TransactionPropaneInspectionLocation
    {

    }

    public class IterationTransactionPropaneInspectionRegulator : TransactionPropaneInspectionRegulator
    {

    }

    public class IterationTransactionPropaneInspectionRegulatorTest : TransactionPropaneInspectionRegulatorTest
    {

    }

    public class IterationTransactionPropaneInspectionTank : TransactionPropaneInspectionTank
    {

    }

    public class IterationTransactionMangoSurveyHeader : TransactionMangoSurveyHeader
    {

    }

    public class IterationTransactionMangoSurveyQuestion : TransactionMangoSurveyQuestion
    {

    }

    public class IterationTransactionMangoSurveyAutoCompleteField : TransactionMangoSurveyAutoCompleteField
    {

    }

    public class IterationTransactionWorkTime: TransactionWorkTime
    {
    }

    public class IterationTransactionSpecialOrder: TransactionSpecialOrder
    {
    }

    public class IterationTransactionPAR : TransactionPAR
    {

    }

    public class IterationTransactionProductionBatchCode : TransactionProductionBatchCode
    {
    }

    public class IterationTransactionPDFForm : TransactionPDFForm
    {
    }

    public class IterationTransactionEquipmentMovement : TransactionEquipmentMovement
    {
    }

    public class IterationTransactionEquipmentPart : TransactionEquipmentPart
    {
    }

    public class IterationTransactionNotification : TransactionNotification
    {
    }

    public class IterationTransactionNote : TransactionNote
    {
    }

    /// <summary>
    /// TransactionCreditCard already stores its own Iteration number, and this subclass inherits it
    /// unchanged.
    /// </summary>
    public class IterationTransactionCreditCard : TransactionCreditCard
    {

    }
}
