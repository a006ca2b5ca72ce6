namespace SelviZa.Data.Enum
{
    /// <summary>
    /// Implicit numbering from zero; append new load kinds at the end.
    /// </summary>
    public enum TruckLoadType
    {
        Morning = 0,
        ReloadIn,
        ReloadOut,
        Afternoon,
        TakeInventory,
        LoadRequest,
        CreateLoadOrder,
        ReturnedStock
    }
}
