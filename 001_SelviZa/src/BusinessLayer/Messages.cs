namespace SelviZa.BusinessLayer
{
    /// <summary>
    /// The alert text last stored for the stop being served; the alert and driver-instruction
    /// screens show it.
    /// </summary>
    public static class Messages
    {
        public static string AlertMessage { get; set; }
    }
}
