/*
 * Gives managed code a handle on the Java class com.brivovo.emv.EMVResponse. A static member table
 * binds the JNI class name to this type, and the public constructor uses that table to create a
 * new Java instance and own it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Brivovo.Emv {
	/// <summary>
	/// The answer an EMVListener gives to onSubmitData. Only the constructor is used here.
	/// </summary>
	[global::Android.Runtime.Register ("com/brivovo/emv/EMVResponse", DoNotGenerateAcw=true)]
	public class EMVResponse : global::Java.Lang.Object {

		/// <summary>
		/// One table serves every instance; it resolves the Java class and its members by the name
		/// given here and caches them.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/brivovo/emv/EMVResponse", typeof (EMVResponse));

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

		protected EMVResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe EMVResponse () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already set when Java created the object and the runtime is building its
			// managed peer; making a second Java object here would pair this wrapper with a
			// different object.
			if (Handle != IntPtr.Zero)
				return;

			// StartCreateInstance yields a local reference, SetHandle makes it this wrapper's own,
			// and FinishCreateInstance completes construction, so the handle must be set before
			// the last call.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
	}
}
