namespace SelviZa.Data.Enum
{
    /// <summary>
    /// The handheld class's mapping level (HandheldClass.MangoMappingLevel): 0 has no mapping;
    /// route optimization needs MangoCore or higher.
    /// </summary>
    public enum MangoMappingLevel
    {
        None = 0,
        MangoCore = 1,
    }
}
