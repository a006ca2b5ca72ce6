/*
 * Lists the paired Bluetooth devices whose names CheckType accepts for the requested device type
 * and saves the tapped one. Printers are saved through Printer and other devices through
 * Bluetooth.Save, and the screen ends with Ok only when the save succeeds. One devices list backs
 * both the adapter and the click lookup, so positions match. Clear forgets the choice and redraws
 * the list. The two test-print buttons, shown only for printers, print on a background worker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Android.App;
using Android.Bluetooth;
using Android.Content.PM;
using Android.OS;
using Android.Widget;

using SelviZa.Common.BusinessLayer;
using SelviZa.Data.Enum;
using static SelviZa.Common.BusinessLayer.Bluetooth;

namespace SelviZa.BusinessLayer
{
    /// <summary>
    /// Picks the device of the type in "Type" (a DeviceType, the printer when absent) from the
    /// paired devices that fit it, and saves it as the printers and meters are saved elsewhere:
    /// the printer in PrinterConfiguration.XML, the others in their Bluetooth settings file. A
    /// saved choice returns Ok. Clear forgets the saved device; the test prints go to the saved
    /// printer.
    /// </summary>
    [Activity(Label = "@string/BluetoothDevicesActivity", ScreenOrientation = ScreenOrientation.Portrait), SelviZaActivityAttribute(TitleResourceId = Resource.String.BluetoothDevicesActivity)]
    public class BluetoothDevicesActivity : SelviZaActivity
    {
        private DeviceType type;
        private List<BluetoothDevice> devices;
        private ListView lstPairedDevices;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.BluetoothDevices);

            // A missing extra falls back to the printer.
            type = (DeviceType)Intent.GetIntExtra("Type", (int)DeviceType.Printer);

            // With no Bluetooth adapter the list is empty. Otherwise the filter keeps only the
            // devices whose name fits the type.
            devices = (BluetoothAdapter.DefaultAdapter?.BondedDevices ?? new List<BluetoothDevice>()).Where(d => CheckType(type, d.Name)).ToList();

            lstPairedDevices = FindViewById<ListView>(Resource.Id.lstPairedDevices);
            lstPairedDevices.Adapter = new BluetoothListAdapter(this, devices, type);
            lstPairedDevices.ItemClick += lstPairedDevices_ItemClick;

            FindViewById<Button>(Resource.Id.btnClearPrinter).Click += btnClearPrinter_Click;

            // Test prints are for the printer only.
            Button btnShortTestPrint = FindViewById<Button>(Resource.Id.btnShortTestPrint);
            Button btnPrintTest = FindViewById<Button>(Resource.Id.btnPrintTest);
            btnShortTestPrint.Visibility = btnPrintTest.Visibility = type == DeviceType.Printer ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
            btnShortTestPrint.Click += (sender, e) => TestPrint(printer => printer.PrintShortSheet());
            btnPrintTest.Click += (sender, e) => TestPrint(printer => printer.PrintFontSheet());
        }

        private void lstPairedDevices_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // e.Position indexes the same filtered list that was given to the adapter, so the
            // device matches the row tapped.
            BluetoothDevice device = devices[e.Position];

            bool saved = type == DeviceType.Printer
                ? Printer.SetBluetoothPrinter(this, device.Address)
                : Bluetooth.Save(type, new BluetoothSettings { Name = device.Name, MACAddress = device.Address });

            // On a failed save the screen stays open so another device can be tried.
            if (saved)
            {
                SetResult(Result.Ok);
                Finish();
            }
        }

        private void btnClearPrinter_Click(object sender, EventArgs e)
        {
            if (type == DeviceType.Printer)
                Printer.Clear();
            else
                Bluetooth.Clear(type);

            // A new adapter over the same devices redraws the rows after the saved choice is
            // cleared.
            lstPairedDevices.Adapter = new BluetoothListAdapter(this, devices, type);
        }

        private void TestPrint(Action<Printer> print)
        {
            // Printing runs off the UI thread. The worker reports nothing back, so a printer that
            // is not ready or will not open simply prints nothing.
            var worker = new BackgroundWorker();
            worker.DoWork += (sender, e) =>
            {
                Printer printer = new Printer(this, "", PrinterType.None, PrinterCommunicationType.None, false);
                if (printer.ReadyToPrint && printer.Open())
                {
                    print(printer);
                    printer.Close();
                }
            };
            worker.RunWorkerAsync();
        }
    }
}
