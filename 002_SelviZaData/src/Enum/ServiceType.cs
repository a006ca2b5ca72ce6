namespace SelviZa.Data.Enum
{
    /// <summary>
    /// Implicit numbering from zero; append new service kinds only.
    /// </summary>
    public enum ServiceType
    {
        OnRoute = 0,
        OffRoute,
        Reservice
    }
}
