namespace SelviZa.Data.Enum
{
    /// <summary>
    /// Implicit numbering from zero; only append new members at the end.
    /// </summary>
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
        MeterChange
    }
}
