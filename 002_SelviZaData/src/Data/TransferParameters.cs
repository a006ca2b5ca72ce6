/*
 * Plain settings for a transfer: two addresses, a port, and a user name with password.
 */
namespace SelviZa.Data.Data
{
    public class TransferParameters
    {
        #region Properties

        public string PrimaryAddress { get; set; }

        public string SecondaryAddress { get; set; }

        public int Port { get; set; }

        public string User { get; set; }

        public string Password { get; set; }
        #endregion
    }
}
