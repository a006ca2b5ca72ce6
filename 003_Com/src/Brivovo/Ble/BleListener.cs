/*
 * Connects an abstract Java listener class to .NET in both directions, so that Java code can raise
 * card reader events on managed objects and managed code can raise them on Java objects. Calls
 * from Java arrive through the static n_ methods. The runtime reaches these through the
 * Get...Handler methods named in each Register attribute. Each n_ method wraps the raw JNI handles
 * as managed peers and calls the matching abstract override on BleListener. A managed subclass
 * gets its Java peer from the parameterless constructor. BleListenerInvoker handles the other
 * direction: it stands in for a Java object that is not a managed subclass, and each override
 * forwards the call back to the Java method through JNI.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Brivovo.Ble {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.brivovo.ble']/class[@name='BleListener']"
	[global::Android.Runtime.Register ("com/brivovo/ble/BleListener", DoNotGenerateAcw=true)]
	public abstract partial class BleListener : global::Java.Lang.Object {

		/// <summary>
		/// Caches the JNI class and method lookups for the Java listener type. It is shared by
		/// every BleListener instance and serves the constructor, class_ref and the threshold
		/// properties.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/brivovo/ble/BleListener", typeof (BleListener));

		internal static IntPtr class_ref {
			// Resolves the JNI reference to the Java class through the shared member cache rather
			// than doing a fresh class lookup.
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
			// Reports this binding type's Java class, and ThresholdType reports its managed type,
			// so the base Java.Lang.Object machinery can tell this bound type apart from a managed
			// subclass.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java instance that already exists. The transfer argument
		/// decides whether this peer takes ownership of the incoming reference.
		/// </summary>
		protected BleListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.brivovo.ble']/class[@name='BleListener']/constructor[@name='BleListener' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe BleListener () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// JNI signature of the Java constructor that takes no arguments and returns void.
			const string __id = "()V";

			// A nonzero handle means a Java object is already attached, for example when the
			// runtime built this peer around an existing instance. Returning here avoids creating
			// a second Java object.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// The runtime type is passed so that a managed subclass is created with its own Java
			// class. SetHandle takes over the returned local reference, and it must bind the peer
			// before FinishCreateInstance completes construction.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Delegate for the Java-to-managed callback, built on first request and reused on later
		/// requests.
		/// </summary>
		static Delegate cb_onCardDetected_Lcom_brivovo_enums_CardDetected_;
#pragma warning disable 0169
		/// <summary>
		/// Named in OnCardDetected's Register attribute, so the runtime calls it while binding the
		/// Java native method. After the first call it returns the cached delegate.
		/// </summary>
		static Delegate GetOnCardDetected_Lcom_brivovo_enums_CardDetected_Handler ()
		{
			if (cb_onCardDetected_Lcom_brivovo_enums_CardDetected_ == null)
				cb_onCardDetected_Lcom_brivovo_enums_CardDetected_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnCardDetected_Lcom_brivovo_enums_CardDetected_);
			return cb_onCardDetected_Lcom_brivovo_enums_CardDetected_;
		}

		/// <summary>
		/// Runs when Java calls onCardDetected. It maps the receiver and argument handles to
		/// managed peers without taking ownership of either reference, then dispatches to the
		/// override. A zero argument handle reaches the override as null.
		/// </summary>
		static void n_OnCardDetected_Lcom_brivovo_enums_CardDetected_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			BleListener __this = global::Java.Lang.Object.GetObject<BleListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Brivovo.Enums.CardDetected p0 = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Enums.CardDetected> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnCardDetected (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.ble']/class[@name='BleListener']/method[@name='onCardDetected' and count(parameter)=1 and parameter[1][@type='com.brivovo.enums.CardDetected']]"
		[Register ("onCardDetected", "(Lcom/brivovo/enums/CardDetected;)V", "GetOnCardDetected_Lcom_brivovo_enums_CardDetected_Handler")]
		public abstract void OnCardDetected (global::Com.Brivovo.Enums.CardDetected p0);

		/// <summary>
		/// Cached callback delegate for onConnected, which has no arguments beyond the receiver.
		/// </summary>
		static Delegate cb_onConnected;
#pragma warning disable 0169
		static Delegate GetOnConnectedHandler ()
		{
			if (cb_onConnected == null)
				cb_onConnected = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnConnected);
			return cb_onConnected;
		}

		static void n_OnConnected (IntPtr jnienv, IntPtr native__this)
		{
			// Looks up the managed peer behind the Java receiver, so a managed subclass instance
			// gets its own override called.
			BleListener __this = global::Java.Lang.Object.GetObject<BleListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnConnected ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.ble']/class[@name='BleListener']/method[@name='onConnected' and count(parameter)=0]"
		[Register ("onConnected", "()V", "GetOnConnectedHandler")]
		public abstract void OnConnected ();

		/// <summary>
		/// Cached callback delegate for onDisconnect, following the same lazy pattern as the other
		/// handlers.
		/// </summary>
		static Delegate cb_onDisconnect;
#pragma warning disable 0169
		static Delegate GetOnDisconnectHandler ()
		{
			if (cb_onDisconnect == null)
				cb_onDisconnect = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnDisconnect);
			return cb_onDisconnect;
		}

		static void n_OnDisconnect (IntPtr jnienv, IntPtr native__this)
		{
			BleListener __this = global::Java.Lang.Object.GetObject<BleListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnDisconnect ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.ble']/class[@name='BleListener']/method[@name='onDisconnect' and count(parameter)=0]"
		[Register ("onDisconnect", "()V", "GetOnDisconnectHandler")]
		public abstract void OnDisconnect ();

		/// <summary>
		/// The delegate type takes an object and an int and returns a boolean, matching the Java
		/// signature of onFindReader.
		/// </summary>
		static Delegate cb_onFindReader_Landroid_bluetooth_BluetoothDevice_I;
#pragma warning disable 0169
		static Delegate GetOnFindReader_Landroid_bluetooth_BluetoothDevice_IHandler ()
		{
			if (cb_onFindReader_Landroid_bluetooth_BluetoothDevice_I == null)
				cb_onFindReader_Landroid_bluetooth_BluetoothDevice_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_Z) n_OnFindReader_Landroid_bluetooth_BluetoothDevice_I);
			return cb_onFindReader_Landroid_bluetooth_BluetoothDevice_I;
		}

		/// <summary>
		/// The int argument arrives by value and needs no conversion. The override's bool result
		/// goes straight back to Java as the method's return value.
		/// </summary>
		static bool n_OnFindReader_Landroid_bluetooth_BluetoothDevice_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			BleListener __this = global::Java.Lang.Object.GetObject<BleListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the Java device handle as a managed peer, leaving the reference owned by the
			// caller.
			global::Android.Bluetooth.BluetoothDevice p0 = global::Java.Lang.Object.GetObject<global::Android.Bluetooth.BluetoothDevice> (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.OnFindReader (p0, p1);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.ble']/class[@name='BleListener']/method[@name='onFindReader' and count(parameter)=2 and parameter[1][@type='android.bluetooth.BluetoothDevice'] and parameter[2][@type='int']]"
		[Register ("onFindReader", "(Landroid/bluetooth/BluetoothDevice;I)Z", "GetOnFindReader_Landroid_bluetooth_BluetoothDevice_IHandler")]
		public abstract bool OnFindReader (global::Android.Bluetooth.BluetoothDevice p0, int p1);

		/// <summary>
		/// Cached callback delegate for onFinishedDiscovery.
		/// </summary>
		static Delegate cb_onFinishedDiscovery;
#pragma warning disable 0169
		static Delegate GetOnFinishedDiscoveryHandler ()
		{
			if (cb_onFinishedDiscovery == null)
				cb_onFinishedDiscovery = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnFinishedDiscovery);
			return cb_onFinishedDiscovery;
		}

		static void n_OnFinishedDiscovery (IntPtr jnienv, IntPtr native__this)
		{
			BleListener __this = global::Java.Lang.Object.GetObject<BleListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnFinishedDiscovery ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.ble']/class[@name='BleListener']/method[@name='onFinishedDiscovery' and count(parameter)=0]"
		[Register ("onFinishedDiscovery", "()V", "GetOnFinishedDiscoveryHandler")]
		public abstract void OnFinishedDiscovery ();

		/// <summary>
		/// Cached callback delegate for onParseData, which carries a single Java string.
		/// </summary>
		static Delegate cb_onParseData_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetOnParseData_Ljava_lang_String_Handler ()
		{
			if (cb_onParseData_Ljava_lang_String_ == null)
				cb_onParseData_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnParseData_Ljava_lang_String_);
			return cb_onParseData_Ljava_lang_String_;
		}

		static void n_OnParseData_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			BleListener __this = global::Java.Lang.Object.GetObject<BleListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string's contents into a managed string. DoNotTransfer leaves the
			// local reference for the caller to release.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnParseData (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.ble']/class[@name='BleListener']/method[@name='onParseData' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("onParseData", "(Ljava/lang/String;)V", "GetOnParseData_Ljava_lang_String_Handler")]
		public abstract void OnParseData (string p0);

		/// <summary>
		/// Cached callback delegate for onPinPad, whose argument is a PinPadEvent object.
		/// </summary>
		static Delegate cb_onPinPad_Lcom_brivovo_ble_PinPadEvent_;
#pragma warning disable 0169
		static Delegate GetOnPinPad_Lcom_brivovo_ble_PinPadEvent_Handler ()
		{
			if (cb_onPinPad_Lcom_brivovo_ble_PinPadEvent_ == null)
				cb_onPinPad_Lcom_brivovo_ble_PinPadEvent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnPinPad_Lcom_brivovo_ble_PinPadEvent_);
			return cb_onPinPad_Lcom_brivovo_ble_PinPadEvent_;
		}

		static void n_OnPinPad_Lcom_brivovo_ble_PinPadEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			BleListener __this = global::Java.Lang.Object.GetObject<BleListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the event handle as a PinPadEvent peer before dispatching it to the override.
			global::Com.Brivovo.Ble.PinPadEvent p0 = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Ble.PinPadEvent> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnPinPad (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.ble']/class[@name='BleListener']/method[@name='onPinPad' and count(parameter)=1 and parameter[1][@type='com.brivovo.ble.PinPadEvent']]"
		[Register ("onPinPad", "(Lcom/brivovo/ble/PinPadEvent;)V", "GetOnPinPad_Lcom_brivovo_ble_PinPadEvent_Handler")]
		public abstract void OnPinPad (global::Com.Brivovo.Ble.PinPadEvent p0);

		/// <summary>
		/// Cached callback delegate for onStartedDiscovery.
		/// </summary>
		static Delegate cb_onStartedDiscovery;
#pragma warning disable 0169
		static Delegate GetOnStartedDiscoveryHandler ()
		{
			if (cb_onStartedDiscovery == null)
				cb_onStartedDiscovery = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnStartedDiscovery);
			return cb_onStartedDiscovery;
		}

		static void n_OnStartedDiscovery (IntPtr jnienv, IntPtr native__this)
		{
			// Same dispatch as the other no-argument callbacks: find the managed peer, then call
			// its override.
			BleListener __this = global::Java.Lang.Object.GetObject<BleListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnStartedDiscovery ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.ble']/class[@name='BleListener']/method[@name='onStartedDiscovery' and count(parameter)=0]"
		[Register ("onStartedDiscovery", "()V", "GetOnStartedDiscoveryHandler")]
		public abstract void OnStartedDiscovery ();

	}

	[global::Android.Runtime.Register ("com/brivovo/ble/BleListener", DoNotGenerateAcw=true)]
	internal partial class BleListenerInvoker : BleListener {

		/// <summary>
		/// Built by the runtime when a BleListener reference comes from Java and has no managed
		/// subclass behind it.
		/// </summary>
		public BleListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// Separate member cache keyed to the invoker type, so method lookups for the forwarding
		/// calls resolve against the Java listener class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/brivovo/ble/BleListener", typeof (BleListenerInvoker));

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		[Register ("onCardDetected", "(Lcom/brivovo/enums/CardDetected;)V", "GetOnCardDetected_Lcom_brivovo_enums_CardDetected_Handler")]
		public override unsafe void OnCardDetected (global::Com.Brivovo.Enums.CardDetected p0)
		{
			// Method key in name.signature form, used by the cache to find the Java method ID.
			const string __id = "onCardDetected.(Lcom/brivovo/enums/CardDetected;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null argument becomes a zero JNI reference; otherwise the peer's handle is
				// passed.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Dispatches virtually on the Java object, so the Java class's implementation of
				// onCardDetected runs.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps p0 reachable until the JNI call returns, so its handle stays valid while
				// Java is using it.
				global::System.GC.KeepAlive (p0);
			}
		}

		[Register ("onConnected", "()V", "GetOnConnectedHandler")]
		public override unsafe void OnConnected ()
		{
			const string __id = "onConnected.()V";
			// Passes no argument array because the Java method takes only the receiver.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		[Register ("onDisconnect", "()V", "GetOnDisconnectHandler")]
		public override unsafe void OnDisconnect ()
		{
			const string __id = "onDisconnect.()V";
			// Same no-argument forwarding as OnConnected, aimed at onDisconnect.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		[Register ("onFindReader", "(Landroid/bluetooth/BluetoothDevice;I)Z", "GetOnFindReader_Landroid_bluetooth_BluetoothDevice_IHandler")]
		public override unsafe bool OnFindReader (global::Android.Bluetooth.BluetoothDevice p0, int p1)
		{
			const string __id = "onFindReader.(Landroid/bluetooth/BluetoothDevice;I)Z";
			try {
				// Room for two JNI arguments: the device reference followed by the int.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1);
				// Returns the Java method's boolean result unchanged to the managed caller.
				var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		[Register ("onFinishedDiscovery", "()V", "GetOnFinishedDiscoveryHandler")]
		public override unsafe void OnFinishedDiscovery ()
		{
			const string __id = "onFinishedDiscovery.()V";
			// Forwards to the Java onFinishedDiscovery with no arguments.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		[Register ("onParseData", "(Ljava/lang/String;)V", "GetOnParseData_Ljava_lang_String_Handler")]
		public override unsafe void OnParseData (string p0)
		{
			const string __id = "onParseData.(Ljava/lang/String;)V";
			// Creates a Java string local reference from p0. It is released in the finally block
			// whether or not the call throws, so repeated calls do not pile up local references.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		[Register ("onPinPad", "(Lcom/brivovo/ble/PinPadEvent;)V", "GetOnPinPad_Lcom_brivovo_ble_PinPadEvent_Handler")]
		public override unsafe void OnPinPad (global::Com.Brivovo.Ble.PinPadEvent p0)
		{
			const string __id = "onPinPad.(Lcom/brivovo/ble/PinPadEvent;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null maps to a zero reference, the same as the other object arguments.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the event object alive until Java has finished with its handle.
				global::System.GC.KeepAlive (p0);
			}
		}

		[Register ("onStartedDiscovery", "()V", "GetOnStartedDiscoveryHandler")]
		public override unsafe void OnStartedDiscovery ()
		{
			const string __id = "onStartedDiscovery.()V";
			// Forwards to the Java onStartedDiscovery with no arguments.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

	}
}
