/*
 * Maps the Java class com/brivovo/spp/SppHandler onto C#. Each bound member packs its arguments
 * into a stack-allocated array of JNI values and calls the Java method with the matching name and
 * signature non-virtually through the shared _members table. It then converts the result back.
 * Object arguments cross as their Java handles, with null crossing as Java null, and GC.KeepAlive
 * keeps each managed wrapper reachable until the call has returned. An instance comes either from
 * the Context constructor, which makes a new Java object, or from the handle constructor, which
 * wraps one that already exists.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Brivovo.Spp {
	/// <summary>
	/// Java com.brivovo.spp.SppHandler: a card reader reached over Bluetooth SPP, with the EMV kernel
	/// of EMVHandler. Only the members the app calls are bound.
	/// </summary>
	[global::Android.Runtime.Register ("com/brivovo/spp/SppHandler", DoNotGenerateAcw=true)]
	public class SppHandler : global::Com.Brivovo.Emv.EMVHandler {

		/// <summary>
		/// Per-class table of JNI member lookups. The string keys passed to it are the Java name, a
		/// dot and the JNI signature, so a key must match a method of the Java class exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/brivovo/spp/SppHandler", typeof (SppHandler));

		/// <summary>
		/// Hides the base class's class_ref with the handle of this Java class instead of
		/// EMVHandler's.
		/// </summary>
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
		/// Used by the runtime to wrap a Java object that already exists; transfer says whether the
		/// wrapper takes over the given reference.
		/// </summary>
		protected SppHandler (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe SppHandler (global::Android.Content.Context p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle here means a Java peer is already attached to this object, so a
			// second Java object must not be made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Creating for GetType() rather than SppHandler lets a managed subclass get a Java
				// object of its own type. The handle is set before FinishCreateInstance, so the
				// managed object is already bound when construction completes.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
				// Keeps p0 alive until here, since only its raw handle was handed to Java.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Whether the APDUs exchanged with the card are logged.
		/// </summary>
		public unsafe bool ShowAPDU {
			[Register ("isShowAPDU", "()Z", "")]
			get { return _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("isShowAPDU.()Z", this, null); }
			[Register ("setShowAPDU", "(Z)V", "")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setShowAPDU.(Z)V", this, __args);
			}
		}

		/// <summary>
		/// Whether the reader is reached over Bluetooth.
		/// </summary>
		public unsafe bool BlueTooth {
			[Register ("isBlueTooth", "()Z", "")]
			get { return _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("isBlueTooth.()Z", this, null); }
			[Register ("setBlueTooth", "(Z)V", "")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setBlueTooth.(Z)V", this, __args);
			}
		}

		/// <summary>
		/// Reads and writes the Java object's debug flag through isDebug and setDebug.
		/// </summary>
		public unsafe bool Debug {
			[Register ("isDebug", "()Z", "")]
			get { return _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("isDebug.()Z", this, null); }
			[Register ("setDebug", "(Z)V", "")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setDebug.(Z)V", this, __args);
			}
		}

		/// <summary>
		/// The tracks of the last card swiped, as read.
		/// </summary>
		public unsafe string MagAllData {
			// With TransferLocalRef, the local reference to the Java string is released once it is
			// copied into a .NET string; MagPan and MagExpDate do the same.
			[Register ("getMagAllData", "()Ljava/lang/String;", "")]
			get { return JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getMagAllData.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
		}

		/// <summary>
		/// The card number of the last card swiped.
		/// </summary>
		public unsafe string MagPan {
			[Register ("getMagPan", "()Ljava/lang/String;", "")]
			get { return JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getMagPan.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
		}

		/// <summary>
		/// The expiry (YYMM) of the last card swiped.
		/// </summary>
		public unsafe string MagExpDate {
			[Register ("getMagExpDate", "()Ljava/lang/String;", "")]
			get { return JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getMagExpDate.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
		}

		/// <summary>
		/// The listener must be a Java-backed object, since it is cast to Java.Lang.Object to take
		/// its handle; null is passed to Java as null.
		/// </summary>
		[Register ("addSppListener", "(Lcom/brivovo/spp/SppListener;)V", "")]
		public unsafe void AddSppListener (global::Com.Brivovo.Spp.ISppListener p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("addSppListener.(Lcom/brivovo/spp/SppListener;)V", this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Opens the SPP link to the reader; false when it cannot be reached.
		/// </summary>
		[Register ("connect", "(Landroid/bluetooth/BluetoothDevice;)Z", "")]
		public unsafe bool Connect (global::Android.Bluetooth.BluetoothDevice p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Returns Java's boolean as is; a null device reaches Java as null.
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("connect.(Landroid/bluetooth/BluetoothDevice;)Z", this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		[Register ("close", "()V", "")]
		public unsafe void Close ()
		{
			// Takes no arguments, so a null argument pointer is passed.
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("close.()V", this, null);
		}
	}
}
