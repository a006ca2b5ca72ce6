using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Brivovo {
	/// <summary>
	/// Java com.brivovo.Settings: direct commands to the reader of an SppHandler: card slots, raw
	/// APDUs and the battery level.
	/// </summary>
	[global::Android.Runtime.Register ("com/brivovo/Settings", DoNotGenerateAcw=true)]
	public class Settings : global::Java.Lang.Object {

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/brivovo/Settings", typeof (Settings));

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

		protected Settings (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "(Lcom/brivovo/spp/SppHandler;)V", "")]
		public unsafe Settings (global::Com.Brivovo.Spp.SppHandler p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/brivovo/spp/SppHandler;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/brivovo/spp/SppHandler;)V", this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// The contactless slot for type A cards.
		/// </summary>
		[Register ("SLOT_RF")]
		public static int SlotRf {
			get { return _members.StaticFields.GetInt32Value ("SLOT_RF.I"); }
		}

		/// <summary>
		/// The contactless slot for type B cards.
		/// </summary>
		[Register ("SLOT_RFB")]
		public static int SlotRfB {
			get { return _members.StaticFields.GetInt32Value ("SLOT_RFB.I"); }
		}

		/// <summary>
		/// The battery level as hex text, or null when the reader did not report it.
		/// </summary>
		public unsafe string Battery {
			[Register ("getBattery", "()Ljava/lang/String;", "")]
			get { return JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getBattery.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
		}

		/// <summary>
		/// Resets the card in the slot and returns its answer as spaced hex; "ff 3f" (or "fe 3f")
		/// when no card answers.
		/// </summary>
		[Register ("reset", "(I)Ljava/lang/String;", "")]
		public unsafe string Reset (int p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("reset.(I)Ljava/lang/String;", this, __args);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Sends an APDU (spaced hex) to the card in the slot and returns the reader's reply as
		/// hex: a status byte, then the card's answer; "ff3f" when no card answers.
		/// </summary>
		[Register ("getDataWithAPDU", "(ILjava/lang/String;)Ljava/lang/String;", "")]
		public unsafe string GetDataWithAPDU (int p0, string p1)
		{
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("getDataWithAPDU.(ILjava/lang/String;)Ljava/lang/String;", this, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}
	}
}
