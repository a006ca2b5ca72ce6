/*
 * Binds a list of Bluetooth devices to rows that show name and address, and highlights in light
 * blue the row whose address matches the device saved for the adapter's DeviceType.
 * GetDefaultDevice looks up the saved address once, from the constructor, and GetView compares
 * each row against it.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Bluetooth;
using Android.Graphics;
using System.Collections.Generic;

using SelviZa.BusinessLayer;
using static SelviZa.Common.BusinessLayer.Bluetooth;
using SelviZa.Data.Enum;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.DataLayer.Data;

namespace SelviZa.BusinessLayer
{
	public class BluetoothListAdapter : BaseAdapter<BluetoothDevice>
	{
		private List<BluetoothDevice> devices;
		private Activity activity;
		private DeviceType deviceType;
		private string defaultDeviceAddress;

		public BluetoothListAdapter(Activity activity, List<BluetoothDevice> devices, DeviceType deviceType)
		{
			this.activity = activity;
			this.devices = devices;
			this.deviceType = deviceType;

			GetDefaultDevice();
		}

		public override BluetoothDevice this[ int position ] 
		{ 
			get { return devices[position]; } }
		public override int Count 
		{ 
			get { return devices.Count; } 
		}
		/// <summary>
		/// Every row reports id 0.
		/// </summary>
		public override long GetItemId( int position ) 
		{ 
			return 0; 
		}

		/// <summary>
		/// The printer address comes from the saved printer settings, and Meter and MeterPrinter
		/// addresses come from Bluetooth.Load. Any other type leaves the address null, so no row is
		/// highlighted for it. A later change to the saved device shows only after this is called
		/// again and the list is redrawn.
		/// </summary>
		public void GetDefaultDevice()
		{
			switch (deviceType)
			{
				case DeviceType.Printer:

					Printer printer = new Printer(this, "", PrinterType.Settings1, PrinterCommunicationType.Bluetooth, true);

					defaultDeviceAddress = printer.Settings.MACAddress;

					break;

				case DeviceType.Meter:
				case DeviceType.MeterPrinter:

					BluetoothSettings settings = new BluetoothSettings();

					SelviZa.Common.BusinessLayer.Bluetooth.Load(deviceType, ref settings);

					defaultDeviceAddress = settings.MACAddress;  
					
					break;
			}
		}
		public override View GetView( int position, View convertView, ViewGroup parent )
		{
            View view = convertView;

            if (view == null) // no view to re-use, create new
                view = activity.LayoutInflater.Inflate(Resource.Layout.bluetooth_list, parent, false);

			view.FindViewById<TextView>(Resource.Id.txtDeviceName).Text = Printer.BrandName(devices[position].Name);
			view.FindViewById<TextView>(Resource.Id.txtDeviceAddress).Text = devices[position].Address;

            // The match is case-sensitive string equality on the address; a reused view has its
            // colour set here every time, so a recycled highlight does not carry over.
            view.SetBackgroundColor(devices[position].Address == defaultDeviceAddress ? Color.LightBlue : Color.Transparent);

			return view;
		}
	}
}
