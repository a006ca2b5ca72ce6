/*
 * Managed peer for the Java class named in _members. Every member only points the Java interop
 * runtime at that class, and an instance exists only by wrapping a Java reference through the
 * protected constructor.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Brivovo.Ble {
	/// <summary>
	/// The pin pad event a BleHandler reports to its BleListener (Java com.brivovo.ble.PinPadEvent,
	/// not the enum Com.Brivovo.Enums.PinPadEvent). No member of it is read here.
	/// </summary>
	[global::Android.Runtime.Register ("com/brivovo/ble/PinPadEvent", DoNotGenerateAcw=true)]
	public class PinPadEvent : global::Java.Lang.Object {

		/// <summary>
		/// Looked up once from the class path; class_ref, JniPeerMembers and ThresholdClass all
		/// read from this one object.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/brivovo/ble/PinPadEvent", typeof (PinPadEvent));

		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime calls this when a Java object of this class reaches managed code; transfer
		/// says whether the wrapper takes ownership of that reference.
		/// </summary>
		protected PinPadEvent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
