using System;
using Android.Runtime;

namespace Com.Brivovo {

	/// <summary>
	/// Holds the onStarted event; P0 is null if Java passed null.
	/// </summary>
	public class StartedEventArgs : global::System.EventArgs {

		public StartedEventArgs (global::Com.Brivovo.SwipeEvent p0)
		{
			this.p0 = p0;
		}

		global::Com.Brivovo.SwipeEvent p0;
		public global::Com.Brivovo.SwipeEvent P0 {
			get { return p0; }
		}
	}
}
