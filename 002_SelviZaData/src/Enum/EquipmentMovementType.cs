/*
 * Equipment movement kinds. Values 0 to 10 each have a second, past-tense style name, such as
 * Installed for Install. Because of this, converting one of those values to text may give either
 * spelling.
 */
namespace SelviZa.Data.Enum
{
    public enum EquipmentMovementType
    {
        OnCustomer = 0,
        Install,
        Uninstall,
        ExchangeInstall,
        ExchangeUninstall,
        Service,
        Sale,
        Available,
        LocationChange,
        ManifoldChange,
        MeterChange,
        Installed = Install,
        Uninstalled = Uninstall,
        ExchangedIn = ExchangeInstall,
        ExchangedOut = ExchangeUninstall,
        Sold = Sale,
        MeterChanged = MeterChange,
        ManifoldTankChanged = ManifoldChange,
        /// <summary>
        /// The explicit 11 is needed: without it, Change would follow ManifoldTankChanged (9) and
        /// take 10, the same as MeterChange; Change through Unassigned run 11 to 23.
        /// </summary>
        Change = 11,
        Changed,
        Exchange,
        ExchangeIn,
        In,
        Lease,
        NoAction,
        Out,
        PickUp,
        PickUpFromCustomer,
        RecordOnlyService,
        RentalCrate,
        Unassigned,
    }
}
