/*
 * Compares the device's current GPS position with the coordinates stored on the current customer
 * stop and shows both, plus the distance between them. The calculation runs once during OnCreate
 * and again each time the capture button is tapped. A placeholder text stands in for any value
 * that cannot be obtained.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using System;
using System.Linq;
using SelviZa.Utilities;
using SelviZa.Data.Enum;
using SelviZa.BusinessLayer;
using SelviZa.Common.DataLayer.Data;

namespace SelviZa.Presentation
{
  [Activity(Label = "@string/GPSDistanceWarningActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
  [MangoMobileActivity(TitleResourceId = Resource.String.GPSDistanceWarningActivity)]  
  public class GPSDistanceWarningActivity : MangoMobileActivity
  {
    SelviZa.Common.BusinessLayer.Interface.ILogging logging = SelviZa.Common.BusinessLayer.Interface.Logging.SetupLogging();

    // *****************************************************************************
    protected override void OnCreate(Bundle savedInstanceState)
    {
      logging.Debug(SelviZa.Data.Enum.LoggingType.Presentation, "GPSDistanceWarningActivity - OnCreate - Begin");

      base.OnCreate(savedInstanceState);

      SetContentView(Resource.Layout.GPSDistanceWarningLayout);

      // ******************************************
      // Get our button from the layout resource,
      // and attach an event to it

      ImageButton btnCapture = FindViewById<ImageButton>(Resource.Id.btnCapture);
      // The handler is attached for refreshes, and then called directly so the fields are filled
      // as soon as the screen opens. The sender and args are null because the handler does not use
      // them.
      btnCapture.Click += new EventHandler(btnCapture_Click);

      {
        btnCapture_Click(null, null);
      }

      logging.Debug(SelviZa.Data.Enum.LoggingType.Presentation, "GPSDistanceWarningActivity - OnCreate - End");
    }

    // *****************************************************************************
    void btnCapture_Click(object sender, EventArgs e)
    {
      // The placeholder is the localized Anonymous string in angle brackets, used for the
      // coordinates and the distance when no location fix is available.
      string strAnonymous = "<" + GetString(Resource.String.Anonymous) + ">";

      string latitude = strAnonymous;
      string longitude = strAnonymous;

      double fLat = 0;
      double fLong = 0;


      // With no current fix, both coordinates stay at 0 and the device fields show the
      // placeholder.
      if (MangoServices.Current.LocationService.CurrentLocation != null)
      {
        fLat = MangoServices.Current.LocationService.CurrentLocation.Latitude;
        fLong = MangoServices.Current.LocationService.CurrentLocation.Longitude;
        latitude = fLat.ToString();
        longitude = fLong.ToString();        
      }

      EditText customer_lat = FindViewById<EditText>(Resource.Id.customer_lat);
      customer_lat.Text = latitude;

      EditText customer_long = FindViewById<EditText>(Resource.Id.customer_long);
      customer_long.Text = longitude;

      EditText stop_lat = FindViewById<EditText>(Resource.Id.stop_lat);
      // The stop's coordinates are shown as the raw strings they are stored as; they are not
      // parsed for display.
      stop_lat.Text = SelviZa.Common.DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.Latitude;

      EditText stop_long = FindViewById<EditText>(Resource.Id.stop_long);
      stop_long.Text = SelviZa.Common.DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.Longitude;

      string strDistance = strAnonymous;

      // The distance is computed only when both device coordinates are non-zero. A reading with
      // either coordinate exactly 0 is handled like no fix.
      if ((fLat != 0) && (fLong != 0))
      {
        double stoplatitude = 0; ;
        double stoplongitude = 0;

        try
        {
          // The parse uses the current culture. An empty or malformed stop value becomes 0, and
          // the distance is then measured to that zero coordinate.
          stoplatitude = Convert.ToDouble(SelviZa.Common.DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.Latitude);
        }
        catch
        {
          // ignore
          stoplatitude = 0;
        }

        try
        {
          stoplongitude = Convert.ToDouble(SelviZa.Common.DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.Longitude);
        }
        catch
        {
          // ignore
          stoplongitude = 0;
        }

        // Calculation.Distance takes device latitude and longitude first, then the stop's. The
        // label adds "meters" to whatever it returns.
        double dDistance = Calculation.Distance(fLat, fLong, stoplatitude, stoplongitude);

        // N2 gives two decimals with group separators, for example 1234.5 becomes "1,234.50" under
        // an English culture.
        strDistance = dDistance.ToString("N2");
      }

      FindViewById<TextView>(Resource.Id.distance_value).Text = "Distance: " + strDistance + " meters";
    }

    // ***************************************************************************
    public override void Finish()
    {
      base.Finish();

      logging.Debug(SelviZa.Data.Enum.LoggingType.Presentation, "GPSDistanceWarningActivity - Finish");
    }
  }
}
