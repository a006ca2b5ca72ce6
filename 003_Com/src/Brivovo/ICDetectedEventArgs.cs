/*
 * Carries the SwipeEvent passed to the onICDetected callback; the constructor stores it and P0
 * returns it.
 */
using System;
using Android.Runtime;

namespace Com.Brivovo {

	public class ICDetectedEventArgs : global::System.EventArgs {

		public ICDetectedEventArgs (global::Com.Brivovo.SwipeEvent p0)
		{
			this.p0 = p0;
		}

		global::Com.Brivovo.SwipeEvent p0;
		public global::Com.Brivovo.SwipeEvent P0 {
			get { return p0; }
		}
	}
}
