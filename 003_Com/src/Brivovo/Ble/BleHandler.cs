/*
 * Exposes a Java BLE handler class, which extends the EMV handler binding, to .NET code and lets
 * managed subclasses override its Java methods. Calls flow in two directions. Each managed member
 * builds a method id from the Java name and JNI signature, looks it up through the shared static
 * _members table, and invokes it on this object's Java peer. Each overridable Java method also has
 * a static n_ callback, reached through a lazily cached delegate, that turns raw JNI pointers back
 * into managed objects and calls the matching virtual member. Local references created for a call
 * are released or handed over before the call returns.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Brivovo.Ble {
	/// <summary>
	/// DoNotGenerateAcw=true means no Java wrapper class is produced for this type, because the
	/// Java class named here already exists and is used directly.
	/// </summary>
	[global::Android.Runtime.Register ("com/brivovo/ble/BleHandler", DoNotGenerateAcw=true)]
	public class BleHandler : global::Com.Brivovo.Emv.EMVHandler {
		/// <summary>
		/// Single per-type cache of the Java class and its method ids, shared by every instance and
		/// every member below; lookups are keyed by the "name.(signature)" strings the members pass
		/// in.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/brivovo/ble/BleHandler", typeof (BleHandler));

		/// <summary>
		/// Hides the base class's class_ref so code in this assembly gets the JNI class handle for
		/// the BLE handler class rather than for its Java superclass.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Base-class machinery uses this to resolve method ids against this Java class; returning
		/// the base's table instead would look members up on the wrong class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType this tells the runtime which Java class and managed type
		/// mark the binding boundary, used when deciding how to dispatch calls on managed
		/// subclasses.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// When the runtime type of an instance differs from this managed peer type (a managed
		/// subclass), virtual invocations target this class's Java implementation non-virtually, so
		/// a subclass override calling the base member does not loop back into itself through n_
		/// callbacks.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap an already existing Java object; transfer states whether
		/// this wrapper takes over the given reference or leaves it with the caller.
		/// </summary>
		protected BleHandler (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.brivovo.ble']/class[@name='BleHandler']/constructor[@name='BleHandler' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe BleHandler (global::Android.Content.Context p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the Java peer already exists and is bound to this object, as
			// when construction began on the Java side, so creating a second Java object is
			// skipped.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null Context is passed to Java as a null reference (IntPtr.Zero) rather than
				// throwing here.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Passing GetType() lets a managed subclass be created as its own Java type
				// instead of the plain BLE handler class.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", GetType (), __args);
				// The handle is stored before the Java constructor runs so that any callback made
				// during construction can already find this managed object; TransferLocalRef hands
				// the local reference to this wrapper.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor with the same signature and arguments used to start
				// creation.
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
				// Keeps the Context wrapper reachable until the JNI calls that use its raw handle
				// have finished.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached delegate for isAutoScan, created on first request and reused afterwards.
		/// </summary>
		static Delegate cb_isAutoScan;
#pragma warning disable 0169
		static Delegate GetIsAutoScanHandler ()
		{
			if (cb_isAutoScan == null)
				cb_isAutoScan = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsAutoScan);
			return cb_isAutoScan;
		}

		/// <summary>
		/// Entry point when Java code calls isAutoScan on an object with a managed peer; it
		/// dispatches to the virtual AutoScan getter, so a subclass override is what Java sees.
		/// </summary>
		static bool n_IsAutoScan (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the reference to this object belongs to the calling Java
			// frame, not to the wrapper.
			global::Com.Brivovo.Ble.BleHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Ble.BleHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.AutoScan;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for setAutoScan, built by the handler method below on first use.
		/// </summary>
		static Delegate cb_setAutoScan_Z;
#pragma warning disable 0169
		static Delegate GetSetAutoScan_ZHandler ()
		{
			if (cb_setAutoScan_Z == null)
				cb_setAutoScan_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetAutoScan_Z);
			return cb_setAutoScan_Z;
		}

		static void n_SetAutoScan_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Brivovo.Ble.BleHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Ble.BleHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Assigning the virtual property routes the Java setter call into any managed
			// override.
			__this.AutoScan = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegates for the magnetic-stripe getters and the connection-control methods,
		/// each filled in lazily by its own Get...Handler method further down.
		/// </summary>
		static Delegate cb_getMagAllData;
		static Delegate cb_getMagExpDate;
		static Delegate cb_getMagPan;
		static Delegate cb_getTrack1Data;
		static Delegate cb_getTrack2Data;
		static Delegate cb_getTrack3Data;
		static Delegate cb_cancelConnect;
		static Delegate cb_close;
		static Delegate cb_reConnect;
#pragma warning disable 0169
		static Delegate GetGetMagAllDataHandler ()
		{
			if (cb_getMagAllData == null)
				cb_getMagAllData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetMagAllData);
			return cb_getMagAllData;
		}

		/// <summary>
		/// Converts the managed MagAllData result into a new Java string for the JVM; the same
		/// shape is used by the MagExpDate, MagPan and track callbacks below.
		/// </summary>
		static IntPtr n_GetMagAllData (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.Ble.BleHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Ble.BleHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.MagAllData);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static Delegate GetGetMagExpDateHandler ()
		{
			if (cb_getMagExpDate == null)
				cb_getMagExpDate = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetMagExpDate);
			return cb_getMagExpDate;
		}

		static IntPtr n_GetMagExpDate (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.Ble.BleHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Ble.BleHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.MagExpDate);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static Delegate GetGetMagPanHandler ()
		{
			if (cb_getMagPan == null)
				cb_getMagPan = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetMagPan);
			return cb_getMagPan;
		}

		static IntPtr n_GetMagPan (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.Ble.BleHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Ble.BleHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.MagPan);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static Delegate GetGetTrack1DataHandler ()
		{
			if (cb_getTrack1Data == null)
				cb_getTrack1Data = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetTrack1Data);
			return cb_getTrack1Data;
		}

		static IntPtr n_GetTrack1Data (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.Ble.BleHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Ble.BleHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Track1Data);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static Delegate GetGetTrack2DataHandler ()
		{
			if (cb_getTrack2Data == null)
				cb_getTrack2Data = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetTrack2Data);
			return cb_getTrack2Data;
		}

		static IntPtr n_GetTrack2Data (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.Ble.BleHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Ble.BleHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Track2Data);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static Delegate GetGetTrack3DataHandler ()
		{
			if (cb_getTrack3Data == null)
				cb_getTrack3Data = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetTrack3Data);
			return cb_getTrack3Data;
		}

		static IntPtr n_GetTrack3Data (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.Ble.BleHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Ble.BleHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Track3Data);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for addBleListener callbacks.
		/// </summary>
		static Delegate cb_addBleListener_Lcom_brivovo_ble_BleListener_;
#pragma warning disable 0169
		static Delegate GetAddBleListener_Lcom_brivovo_ble_BleListener_Handler ()
		{
			if (cb_addBleListener_Lcom_brivovo_ble_BleListener_ == null)
				cb_addBleListener_Lcom_brivovo_ble_BleListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AddBleListener_Lcom_brivovo_ble_BleListener_);
			return cb_addBleListener_Lcom_brivovo_ble_BleListener_;
		}

		static void n_AddBleListener_Lcom_brivovo_ble_BleListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Brivovo.Ble.BleHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Ble.BleHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The listener is wrapped without taking its reference, since the caller still owns
			// it.
			global::Com.Brivovo.Ble.BleListener p0 = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Ble.BleListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AddBleListener (p0);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static Delegate GetCancelConnectHandler ()
		{
			if (cb_cancelConnect == null)
				cb_cancelConnect = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_CancelConnect);
			return cb_cancelConnect;
		}

		/// <summary>
		/// Java calls to cancelConnect land here and are forwarded to the virtual managed method;
		/// n_Close and n_ReConnect follow the same path.
		/// </summary>
		static void n_CancelConnect (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.Ble.BleHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Ble.BleHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.CancelConnect ();
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static Delegate GetCloseHandler ()
		{
			if (cb_close == null)
				cb_close = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Close);
			return cb_close;
		}

		static void n_Close (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.Ble.BleHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Ble.BleHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Close ();
		}
#pragma warning restore 0169

		static Delegate cb_connect_Landroid_bluetooth_BluetoothDevice_;
#pragma warning disable 0169
		static Delegate GetConnect_Landroid_bluetooth_BluetoothDevice_Handler ()
		{
			if (cb_connect_Landroid_bluetooth_BluetoothDevice_ == null)
				cb_connect_Landroid_bluetooth_BluetoothDevice_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Connect_Landroid_bluetooth_BluetoothDevice_);
			return cb_connect_Landroid_bluetooth_BluetoothDevice_;
		}

		static void n_Connect_Landroid_bluetooth_BluetoothDevice_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Brivovo.Ble.BleHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Ble.BleHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The device argument is wrapped as a managed BluetoothDevice, reusing the caller's
			// reference.
			global::Android.Bluetooth.BluetoothDevice p0 = global::Java.Lang.Object.GetObject<global::Android.Bluetooth.BluetoothDevice> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Connect (p0);
		}
#pragma warning restore 0169

		static Delegate cb_connect_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetConnect_Ljava_lang_String_Handler ()
		{
			if (cb_connect_Ljava_lang_String_ == null)
				cb_connect_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Connect_Ljava_lang_String_);
			return cb_connect_Ljava_lang_String_;
		}

		static void n_Connect_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Brivovo.Ble.BleHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Ble.BleHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java string is copied into a .NET string; the caller keeps ownership of the
			// original reference.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Connect (p0);
		}
#pragma warning restore 0169

		static Delegate cb_init;
#pragma warning disable 0169
		static Delegate GetInitHandler ()
		{
			if (cb_init == null)
				cb_init = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Init);
			return cb_init;
		}

		/// <summary>
		/// Java callers of init receive the managed result as a fresh local reference made by
		/// ToLocalJniHandle, which the JVM then owns.
		/// </summary>
		static IntPtr n_Init (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.Ble.BleHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Ble.BleHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle( __this.Init () );
		}
#pragma warning restore 0169

		static Delegate cb_onPinPad_Lcom_brivovo_ble_PinPadEvent_;
#pragma warning disable 0169
		static Delegate GetOnPinPad_Lcom_brivovo_ble_PinPadEvent_Handler ()
		{
			if (cb_onPinPad_Lcom_brivovo_ble_PinPadEvent_ == null)
				cb_onPinPad_Lcom_brivovo_ble_PinPadEvent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnPinPad_Lcom_brivovo_ble_PinPadEvent_);
			return cb_onPinPad_Lcom_brivovo_ble_PinPadEvent_;
		}

		/// <summary>
		/// Forwards Java onPinPad calls to the virtual managed OnPinPad so subclasses can react to
		/// pin pad events.
		/// </summary>
		static void n_OnPinPad_Lcom_brivovo_ble_PinPadEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Brivovo.Ble.BleHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Ble.BleHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Brivovo.Ble.PinPadEvent p0 = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Ble.PinPadEvent> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnPinPad (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for onStop callbacks.
		/// </summary>
		static Delegate cb_onStop;
#pragma warning disable 0169
		static Delegate GetOnStopHandler ()
		{
			if (cb_onStop == null)
				cb_onStop = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnStop);
			return cb_onStop;
		}

		static void n_OnStop (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.Ble.BleHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Ble.BleHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnStop ();
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static Delegate GetReConnectHandler ()
		{
			if (cb_reConnect == null)
				cb_reConnect = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ReConnect);
			return cb_reConnect;
		}

		static void n_ReConnect (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.Ble.BleHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Ble.BleHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ReConnect ();
		}
#pragma warning restore 0169

		static Delegate cb_removeBleListener_Lcom_brivovo_ble_BleListener_;
#pragma warning disable 0169
		static Delegate GetRemoveBleListener_Lcom_brivovo_ble_BleListener_Handler ()
		{
			if (cb_removeBleListener_Lcom_brivovo_ble_BleListener_ == null)
				cb_removeBleListener_Lcom_brivovo_ble_BleListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RemoveBleListener_Lcom_brivovo_ble_BleListener_);
			return cb_removeBleListener_Lcom_brivovo_ble_BleListener_;
		}

		/// <summary>
		/// Mirrors the add-listener callback: wraps the listener without taking its reference and
		/// forwards it to the virtual removal method.
		/// </summary>
		static void n_RemoveBleListener_Lcom_brivovo_ble_BleListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Brivovo.Ble.BleHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Ble.BleHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Brivovo.Ble.BleListener p0 = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Ble.BleListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RemoveBleListener (p0);
		}
#pragma warning restore 0169

		static Delegate cb_scanDevice;
#pragma warning disable 0169
		static Delegate GetScanDeviceHandler ()
		{
			if (cb_scanDevice == null)
				cb_scanDevice = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ScanDevice);
			return cb_scanDevice;
		}

		/// <summary>
		/// Forwards Java scanDevice calls to the virtual managed ScanDevice.
		/// </summary>
		static void n_ScanDevice (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.Ble.BleHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Ble.BleHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ScanDevice ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Each accessor calls the Java method of the same name; the Register strings on the
		/// accessors link Java overrides back through the n_ callbacks above.
		/// </summary>
		public virtual unsafe bool AutoScan {
			[Register ("isAutoScan", "()Z", "GetIsAutoScanHandler")]
			get {
				const string __id = "isAutoScan.()Z";
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
			[Register ("setAutoScan", "(Z)V", "GetSetAutoScan_ZHandler")]
			set {
				const string __id = "setAutoScan.(Z)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The bool is packed into a one-element argument block as a JNI boolean for
				// setAutoScan.
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		public virtual unsafe string MagAllData {
			[Register ("getMagAllData", "()Ljava/lang/String;", "GetGetMagAllDataHandler")]
			get {
				const string __id = "getMagAllData.()Ljava/lang/String;";
				// TransferLocalRef makes GetString release the local reference after copying the
				// text, so repeated reads do not pile up references; the other string getters
				// below work the same way.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public virtual unsafe string MagExpDate {
			[Register ("getMagExpDate", "()Ljava/lang/String;", "GetGetMagExpDateHandler")]
			get {
				const string __id = "getMagExpDate.()Ljava/lang/String;";
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public virtual unsafe string MagPan {
			[Register ("getMagPan", "()Ljava/lang/String;", "GetGetMagPanHandler")]
			get {
				const string __id = "getMagPan.()Ljava/lang/String;";
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public virtual unsafe string Track1Data {
			[Register ("getTrack1Data", "()Ljava/lang/String;", "GetGetTrack1DataHandler")]
			get {
				const string __id = "getTrack1Data.()Ljava/lang/String;";
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public virtual unsafe string Track2Data {
			[Register ("getTrack2Data", "()Ljava/lang/String;", "GetGetTrack2DataHandler")]
			get {
				const string __id = "getTrack2Data.()Ljava/lang/String;";
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public virtual unsafe string Track3Data {
			[Register ("getTrack3Data", "()Ljava/lang/String;", "GetGetTrack3DataHandler")]
			get {
				const string __id = "getTrack3Data.()Ljava/lang/String;";
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.ble']/class[@name='BleHandler']/method[@name='addBleListener' and count(parameter)=1 and parameter[1][@type='com.brivovo.ble.BleListener']]"
		[Register ("addBleListener", "(Lcom/brivovo/ble/BleListener;)V", "GetAddBleListener_Lcom_brivovo_ble_BleListener_Handler")]
		public virtual unsafe void AddBleListener (global::Com.Brivovo.Ble.BleListener p0)
		{
			// The id must match the Java name and signature exactly, because it is the key used to
			// find the method in the shared table.
			const string __id = "addBleListener.(Lcom/brivovo/ble/BleListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null listener is passed to Java as a null reference.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the listener wrapper alive until Java has received its handle.
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.ble']/class[@name='BleHandler']/method[@name='cancelConnect' and count(parameter)=0]"
		[Register ("cancelConnect", "()V", "GetCancelConnectHandler")]
		public virtual unsafe void CancelConnect ()
		{
			const string __id = "cancelConnect.()V";
			// No arguments, so null is passed instead of an argument block.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.ble']/class[@name='BleHandler']/method[@name='close' and count(parameter)=0]"
		[Register ("close", "()V", "GetCloseHandler")]
		public virtual unsafe void Close ()
		{
			const string __id = "close.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.ble']/class[@name='BleHandler']/method[@name='connect' and count(parameter)=1 and parameter[1][@type='android.bluetooth.BluetoothDevice']]"
		[Register ("connect", "(Landroid/bluetooth/BluetoothDevice;)V", "GetConnect_Landroid_bluetooth_BluetoothDevice_Handler")]
		public virtual unsafe void Connect (global::Android.Bluetooth.BluetoothDevice p0)
		{
			// This overload and the string overload share the Java name connect; only the
			// signature part of the id distinguishes them.
			const string __id = "connect.(Landroid/bluetooth/BluetoothDevice;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null device reaches Java as a null reference.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.ble']/class[@name='BleHandler']/method[@name='connect' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("connect", "(Ljava/lang/String;)V", "GetConnect_Ljava_lang_String_Handler")]
		public virtual unsafe void Connect (string p0)
		{
			const string __id = "connect.(Ljava/lang/String;)V";
			// Creates a Java string holding a copy of the text; this local reference belongs to
			// this method.
			var p0_ = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The argument block carries the new local reference, not the .NET string itself.
				__args [0] = new JniArgumentValue (p0_);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Deleting the local reference in finally frees it even if the Java call throws.
				JNIEnv.DeleteLocalRef (p0_);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.ble']/class[@name='BleHandler']/method[@name='init' and count(parameter)=0]"
		[Register ("init", "()Lcom/brivovo/enums/BleInitStatus;", "GetInitHandler")]
		public virtual unsafe global::Com.Brivovo.Enums.BleInitStatus Init ()
		{
			const string __id = "init.()Lcom/brivovo/enums/BleInitStatus;";
			// TransferLocalRef lets the returned wrapper take over the Java result reference, so
			// the caller gets a managed BleInitStatus with no extra cleanup.
			return global::Java.Lang.Object.GetObject<global::Com.Brivovo.Enums.BleInitStatus> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.ble']/class[@name='BleHandler']/method[@name='onPinPad' and count(parameter)=1 and parameter[1][@type='com.brivovo.ble.PinPadEvent']]"
		[Register ("onPinPad", "(Lcom/brivovo/ble/PinPadEvent;)V", "GetOnPinPad_Lcom_brivovo_ble_PinPadEvent_Handler")]
		public virtual unsafe void OnPinPad (global::Com.Brivovo.Ble.PinPadEvent p0)
		{
			const string __id = "onPinPad.(Lcom/brivovo/ble/PinPadEvent;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null event is passed to Java as a null reference.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.ble']/class[@name='BleHandler']/method[@name='onStop' and count(parameter)=0]"
		[Register ("onStop", "()V", "GetOnStopHandler")]
		public virtual unsafe void OnStop ()
		{
			// No arguments; calls onStop on this object's Java class as chosen by the dispatch
			// rules above.
			const string __id = "onStop.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.ble']/class[@name='BleHandler']/method[@name='reConnect' and count(parameter)=0]"
		[Register ("reConnect", "()V", "GetReConnectHandler")]
		public virtual unsafe void ReConnect ()
		{
			// Same zero-argument pattern as onStop, for reConnect.
			const string __id = "reConnect.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.ble']/class[@name='BleHandler']/method[@name='removeBleListener' and count(parameter)=1 and parameter[1][@type='com.brivovo.ble.BleListener']]"
		[Register ("removeBleListener", "(Lcom/brivovo/ble/BleListener;)V", "GetRemoveBleListener_Lcom_brivovo_ble_BleListener_Handler")]
		public virtual unsafe void RemoveBleListener (global::Com.Brivovo.Ble.BleListener p0)
		{
			// Uses the listener signature exactly as addBleListener does, differing only in the
			// method name.
			const string __id = "removeBleListener.(Lcom/brivovo/ble/BleListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.ble']/class[@name='BleHandler']/method[@name='scanDevice' and count(parameter)=0]"
		[Register ("scanDevice", "()V", "GetScanDeviceHandler")]
		public virtual unsafe void ScanDevice ()
		{
			// Zero-argument call to scanDevice.
			const string __id = "scanDevice.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

	}
}
