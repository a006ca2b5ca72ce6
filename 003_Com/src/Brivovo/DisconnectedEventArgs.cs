/*
 * Carries the SwipeEvent of a disconnect notification; the constructor stores it and P0 returns it
 * unchanged.
 */
using System;
using Android.Runtime;

namespace Com.Brivovo {

	public class DisconnectedEventArgs : global::System.EventArgs {

		public DisconnectedEventArgs (global::Com.Brivovo.SwipeEvent p0)
		{
			this.p0 = p0;
		}

		global::Com.Brivovo.SwipeEvent p0;
		public global::Com.Brivovo.SwipeEvent P0 {
			get { return p0; }
		}
	}
}
