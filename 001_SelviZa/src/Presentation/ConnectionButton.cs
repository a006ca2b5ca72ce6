using Android.Content;
using Android.Telephony;
using Android.Util;
using Android.Widget;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Button showing the mobile network the device is on, enabled while its data connection is
    /// up.
    /// </summary>
    public class ConnectionButton : Button
    {
        private TelephonyManager telephonyManager;

        public ConnectionButton(Context context) : base(context) { }

        public ConnectionButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public TelephonyManager TelephonyManager
        {
            get { return telephonyManager; }
            set
            {
                telephonyManager = value;
                Text = value.NetworkOperatorName;
                Enabled = value.DataState == DataConnectionStatus.Connected;
            }
        }
    }
}
