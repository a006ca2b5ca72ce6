using System;
using Java.Interop;

using Android.Bluetooth;
using Com.Brivovo.Enums;

namespace Com.Brivovo.Spp {
	// This custom EventArgs will surface event arguments for the 'OnCardDetectedHandler' event
	public class CardDetectedEventArgs : EventArgs {
		public CardDetectedEventArgs (CardDetected p0)
		{
			this.p0 = p0;
		}

		
		CardDetected p0;
		public  CardDetected P0 {
			get { return p0; }
		}
	}

	// This custom EventArgs will surface event arguments for the 'OnFindReaderHandler' event
	public class FindReaderEventArgs : EventArgs {
		/// <summary>
		/// Handled is the only writable member. Its value after all handlers run is the bool
		/// returned to Java from onFindReader.
		/// </summary>
		public FindReaderEventArgs (bool handled, BluetoothDevice? p0)
		{
			this.p0 = p0;
			this.handled = handled;
		}

		
		bool handled;
		public  bool Handled {
			get { return handled; }
			set { handled = value;}
		}

		BluetoothDevice? p0;
		public  BluetoothDevice? P0 {
			get { return p0; }
		}
	}

	// This custom EventArgs will surface event arguments for the 'OnParseDataHandler' event
	public class ParseDataEventArgs : EventArgs {
		/// <summary>
		/// P0 is the string as received from Java, copied when the event was raised.
		/// </summary>
		public ParseDataEventArgs (string p0)
		{
			this.p0 = p0;
		}

		
		string p0;
		public  string P0 {
			get { return p0; }
		}
	}

	// This custom EventArgs will surface event arguments for the 'OnPinPadHandler' event
	public class PinPadEventArgs : EventArgs {
		public PinPadEventArgs (PinPadEvent p0)
		{
			this.p0 = p0;
		}

		
		PinPadEvent p0;
		public  PinPadEvent P0 {
			get { return p0; }
		}
	}
}
