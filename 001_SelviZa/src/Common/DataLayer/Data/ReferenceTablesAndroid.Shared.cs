/*
 * Picks which table autocomplete searches and, per table, which fields it matches; Description
 * attributes give field labels, and field values are single bits that can be combined into a mask.
 */
using System.ComponentModel;

namespace SelviZa.Common.DataLayer.Data
{
    public enum AutocompleteSearchTable
    {
        /// <summary>
        /// None is 99 rather than 0, so an unset value reads as CustomerStop.
        /// </summary>
        None = 99,
        CustomerStop = 0,
        Product = 1,
        Equipment = 2,
        Employee = 3,
        EquipmentService = 4,
    }

    public enum AutocompleteSearchFieldsProduct
    {
        /// <summary>
        /// Each value is one bit, so Code and Description together make 0x3; the enum lacks Flags,
        /// so ToString on a mix prints a number.
        /// </summary>
        [Description("Code")] Code = 0x1,
        [Description("Description")] Description = 0x2,
        [Description("Price")] DefaultPrice = 0x4,
        [Description("Class")] ProductClass = 0x8,
    }

    public enum AutocompleteSearchFieldsCustomerStop
    {
        /// <summary>
        /// StopAddress at 0x20 is the highest bit; all six fields together give 0x3F.
        /// </summary>
        [Description("Account Number")] AccountNumber = 0x1,
        [Description("Delivery Name")] DeliveryName = 0x2,
        [Description("Contact Name")] ContactName = 0x4,
        [Description("Stop Type")] StopType = 0x8,
        [Description("Customer Address")] CustomerAddress = 0x10,
        [Description("Customer Stop Address")] StopAddress = 0x20,
    }

    public enum AutocompleteSearchFieldsEmployee
    {
        [Description("Initials")] Initials = 0x1,
        [Description("Name")] Name = 0x2,
    }

    public enum AutocompleteSearchFieldsEquipment
    {
        /// <summary>
        /// Ten bits up to 0x200; SerialNumber with Status gives 0x81.
        /// </summary>
        [Description("Serial Number")] SerialNumber = 0x1,
        [Description("Asset Code")] AssetCode = 0x2,
        [Description("Type")] Type = 0x4,
        [Description("Style")] Style = 0x8,
        [Description("Model")] Model = 0x10,
        [Description("Location")] Location = 0x20,
        [Description("Serial Number 2")] SerialNumber2 = 0x40,
        [Description("Status")] Status = 0x80,
        [Description("Status Date")] StatusDate = 0x100,
        [Description("First Installed")] FirstInstalled = 0x200,
    }

    public enum AutocompleteSearchFieldsEquipmentService
    {
        /// <summary>
        /// Four bits; all together give 0xF.
        /// </summary>
        [Description("Serial Number")] SerialNumber = 0x1,
        [Description("Service Code")] ServiceCode = 0x2,
        [Description("Fault Code")] FaultCode = 0x4,
        [Description("Service Parts")] EquipmentParts = 0x8,
    }
}
