// Stands in for the mapping add-on (another app: package com.priredex.mobile.mapping, activity MappingMap), which the
// app opens with a Mode extra and which reads the app's data through the app's content provider. It shows no map:
// mode 2 ("on my way home") picks the monitored customer stops whose detour from the way between the truck and the
// route's end is within MaxDetour (miles, as the app's distances are) and answers with their ids, nearest to the truck
// first; mode 0 shows the day's stops (their pins) for the driver to pick one, which it answers with; the other modes
// read what they name (1 trucks, 3 the confirmed off-route stops) and close.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Database;
using Android.Host;
using Android.OS;
using Android.Widget;

namespace MappingAddOn
{
    public class MappingMap : Activity
    {
        static readonly string[] Modes = { "ScheduledStop", "Truck", "CustomerStop", "SelectedOffRoute" };

        /// <summary>Puts the add-on's activity on the device; it answers while the add-on's package is installed.</summary>
        public static void Register() => Device.OtherApps["com.priredex.mobile.mapping/com.priredex.mobile.mapping.MappingMap"] = typeof(MappingMap);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            long mode = Intent.GetLongExtra("Mode", 0);
            string[] args = mode == 2 ? new[] { Intent.GetBooleanExtra("KeepFullOnly", false) ? "1" : "0", Intent.GetIntExtra("MinimumAlarm", 1).ToString() } : null;
            List<Dictionary<string, string>> rows = Rows(Modes[mode], args);
            if (mode == 2)
            {
                double startLatitude = Intent.GetDoubleExtra("StartLatitude", 0), startLongitude = Intent.GetDoubleExtra("StartLongitude", 0);
                double endLatitude = Intent.GetDoubleExtra("EndLatitude", 0), endLongitude = Intent.GetDoubleExtra("EndLongitude", 0);
                double direct = Miles(startLatitude, startLongitude, endLatitude, endLongitude), maxDetour = Intent.GetDoubleExtra("MaxDetour", 0);
                long[] picked = rows.Select(r => (Id: long.Parse(r["CustomerStopId"]), Latitude: Number(r["Latitude"]), Longitude: Number(r["Longitude"])))
                    .Where(s => Miles(startLatitude, startLongitude, s.Latitude, s.Longitude) + Miles(s.Latitude, s.Longitude, endLatitude, endLongitude) - direct <= maxDetour)
                    .OrderBy(s => Miles(startLatitude, startLongitude, s.Latitude, s.Longitude)).Select(s => s.Id).ToArray();
                SetResult(Result.Ok, new Intent().PutExtra("SelectedCustomerStopIds", picked));
            }
            else if (mode == 0)
            {
                // The stops' pins, as a list: the driver picks one (pick List ROW) and the app opens it, unless the app blocks that.
                ListView pins = new ListView(this) { Id = Android.Resource.Id.List };
                pins.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, rows.Select(r => r["CustomerName"] + ", " + r["CustomerAddress"]).ToList());
                if (!Intent.GetBooleanExtra("BlockOpenStop", false))
                    pins.ItemClick += (sender, e) => { SetResult(Result.Ok, new Intent().PutExtra("ScheduledStopId", long.Parse(rows[e.Position]["ScheduledStopId"]))); Finish(); };
                LinearLayout map = new LinearLayout(this);
                map.AddView(pins);
                SetContentView(map);
                return;
            }
            Finish();
        }

        // The app's provider through the device's content resolver: each row by column name.
        List<Dictionary<string, string>> Rows(string path, string[] selectionArgs)
        {
            ICursor cursor = ContentResolver.Query(Android.Net.Uri.Parse("content://com.priredex.mango.mobile/Mapping/" + path), null, null, selectionArgs, null);
            string[] columns = cursor.GetColumnNames();
            var rows = new List<Dictionary<string, string>>();
            while (cursor.MoveToNext())
                rows.Add(Enumerable.Range(0, columns.Length).ToDictionary(i => columns[i], cursor.GetString));
            return rows;
        }

        static double Number(string text) => double.Parse(text, CultureInfo.InvariantCulture);

        // Great-circle distance in miles.
        static double Miles(double latitude1, double longitude1, double latitude2, double longitude2)
        {
            double rad = Math.PI / 180, dLat = (latitude2 - latitude1) * rad, dLng = (longitude2 - longitude1) * rad;
            double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(latitude1 * rad) * Math.Cos(latitude2 * rad) * Math.Pow(Math.Sin(dLng / 2), 2);
            return 3958.8 * 2 * Math.Asin(Math.Sqrt(a));
        }
    }
}
