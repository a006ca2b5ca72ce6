/*
 * Exposes static Bluetooth helper methods of a Java class to managed code, and wraps Java objects
 * that implement the listener interface so managed code can call them. Each call looks up its Java
 * method through the shared `_members` table, using an id string made of the Java name, a dot and
 * the JNI signature. Device arguments are passed as raw Java handles, and Java strings are created
 * and freed around each call. The invoker class works in both directions. Its instance methods
 * call into a Java listener. Its static `n_` methods are entry points that Java invokes to reach a
 * managed implementation of the interface.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Brivovo.Spp {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.brivovo.spp']/class[@name='BTUtils']"
	[global::Android.Runtime.Register ("com/brivovo/spp/BTUtils", DoNotGenerateAcw=true)]
	public sealed class BTUtils : global::Java.Lang.Object {


		/// <summary>
		/// Returns the JNI class handle that `_members` resolved for the Java class. Other types in
		/// the assembly use it when they need the raw class reference.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning the shared `_members` makes the base object resolve instance calls against
		/// this Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members; }
		}

		/// <summary>
		/// The class boundary the base object uses is the same Java class that `_members` resolved.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type bound to the Java class, taken from `_members`.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists. `transfer` decides whether this peer takes
		/// over, copies, or leaves the incoming reference.
		/// </summary>
		internal BTUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.brivovo.spp']/class[@name='BTUtils']/constructor[@name='BTUtils' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe BTUtils () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means this peer is already bound to a Java object, so a second Java
			// instance must not be created.
			if (Handle != IntPtr.Zero)
				return;

			// Signature `()V` selects the Java no-argument constructor returning void.
			const string __id = "()V";
			// Passing `GetType()` lets a managed subclass cause its own Java peer class to be
			// instantiated, not only the base class.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			// The peer must own the new handle before `FinishCreateInstance` runs, because that
			// call receives `this` and needs its Handle. TransferLocalRef makes the peer take over
			// the local reference, so nothing else may delete it.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		// Metadata.xml XPath property reference: path="/api/package[@name='com.brivovo.spp']/class[@name='BTUtils']/method[@name='isDiscovering' and count(parameter)=0]"
		public static unsafe bool IsDiscovering {
			// The trailing `Z` in the signature means the Java getter returns a boolean.
			[global::Android.Runtime.Register ("isDiscovering", "()Z", "")]
			get {
				const string __id = "isDiscovering.()Z";
				// A null argument array is passed because the Java method takes no parameters.
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
				return __rm;
			}
		}

		// Metadata.xml XPath property reference: path="/api/package[@name='com.brivovo.spp']/class[@name='BTUtils']/method[@name='isEnable' and count(parameter)=0]"
		public static unsafe bool IsEnable {
			[global::Android.Runtime.Register ("isEnable", "()Z", "")]
			get {
				const string __id = "isEnable.()Z";
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
				return __rm;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.spp']/class[@name='BTUtils']/method[@name='backupEnabled' and count(parameter)=0]"
		[global::Android.Runtime.Register ("backupEnabled", "()V", "")]
		public static unsafe void BackupEnabled ()
		{
			// `V` marks a void return, so the call is made with InvokeVoidMethod and nothing is
			// returned.
			const string __id = "backupEnabled.()V";
			_members.StaticMethods.InvokeVoidMethod (__id, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.spp']/class[@name='BTUtils']/method[@name='cancelBondProcess' and count(parameter)=1 and parameter[1][@type='android.bluetooth.BluetoothDevice']]"
		[global::Android.Runtime.Register ("cancelBondProcess", "(Landroid/bluetooth/BluetoothDevice;)Z", "")]
		public static unsafe bool CancelBondProcess (global::Android.Bluetooth.BluetoothDevice? p0)
		{
			// Pattern shared by every single-device method below: the device's handle goes in one
			// argument slot, and `GC.KeepAlive` runs in `finally`.
			const string __id = "cancelBondProcess.(Landroid/bluetooth/BluetoothDevice;)Z";
			try {
				// `stackalloc` puts the one-slot argument array on the stack, so it is freed when
				// the method returns, without a heap allocation.
				var __args = stackalloc JniArgumentValue [1];
				// A null device is sent as IntPtr.Zero, which the Java side receives as null.
				// Otherwise the raw handle of the managed wrapper is sent.
				__args [0] = new JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				// Keeps `p0` reachable until the Java call has returned. Without this, the wrapper
				// could be collected mid-call and its handle released while Java still uses it.
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.spp']/class[@name='BTUtils']/method[@name='cancelDiscovery' and count(parameter)=0]"
		[global::Android.Runtime.Register ("cancelDiscovery", "()Z", "")]
		public static unsafe bool CancelDiscovery ()
		{
			// A Java method with no parameters that returns a boolean, so no argument array is
			// built.
			const string __id = "cancelDiscovery.()Z";
			var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.spp']/class[@name='BTUtils']/method[@name='cancelPairingUserInput' and count(parameter)=1 and parameter[1][@type='android.bluetooth.BluetoothDevice']]"
		[global::Android.Runtime.Register ("cancelPairingUserInput", "(Landroid/bluetooth/BluetoothDevice;)Z", "")]
		public static unsafe bool CancelPairingUserInput (global::Android.Bluetooth.BluetoothDevice? p0)
		{
			const string __id = "cancelPairingUserInput.(Landroid/bluetooth/BluetoothDevice;)Z";
			try {
				// Same single-device marshalling as CancelBondProcess, with only the Java method
				// name changed.
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.spp']/class[@name='BTUtils']/method[@name='createBond' and count(parameter)=1 and parameter[1][@type='android.bluetooth.BluetoothDevice']]"
		[global::Android.Runtime.Register ("createBond", "(Landroid/bluetooth/BluetoothDevice;)Z", "")]
		public static unsafe bool CreateBond (global::Android.Bluetooth.BluetoothDevice? p0)
		{
			const string __id = "createBond.(Landroid/bluetooth/BluetoothDevice;)Z";
			try {
				// Same single-device marshalling. The boolean returned by Java is passed straight
				// through.
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.spp']/class[@name='BTUtils']/method[@name='disable' and count(parameter)=0]"
		[global::Android.Runtime.Register ("disable", "()Z", "")]
		public static unsafe bool Disable ()
		{
			// The boolean comes directly from the Java method. Nothing on the managed side changes
			// state.
			const string __id = "disable.()Z";
			var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.spp']/class[@name='BTUtils']/method[@name='enable' and count(parameter)=0]"
		[global::Android.Runtime.Register ("enable", "()Z", "")]
		public static unsafe bool Enable ()
		{
			// Same no-argument boolean call as Disable, with a different Java method name.
			const string __id = "enable.()Z";
			var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.spp']/class[@name='BTUtils']/method[@name='pair' and count(parameter)=2 and parameter[1][@type='android.bluetooth.BluetoothDevice'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("pair", "(Landroid/bluetooth/BluetoothDevice;Ljava/lang/String;)Z", "")]
		public static unsafe bool Pair (global::Android.Bluetooth.BluetoothDevice? p0, string p1)
		{
			// Overload taking a device and a string. The two overloads are told apart by their
			// signature strings, not by name.
			const string __id = "pair.(Landroid/bluetooth/BluetoothDevice;Ljava/lang/String;)Z";
			// The Java string is created before the `try` block. It is a local reference that must
			// be deleted in `finally`, even if the Java call throws.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				// The string is freed before KeepAlive. Order does not matter here, but both must
				// run on every exit path.
				JNIEnv.DeleteLocalRef (native_p1);
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.spp']/class[@name='BTUtils']/method[@name='pair' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("pair", "(Ljava/lang/String;Ljava/lang/String;)Landroid/bluetooth/BluetoothDevice;", "")]

		public static unsafe global::Android.Bluetooth.BluetoothDevice? Pair (string p0, string p1)
		{
			// Overload taking two strings and returning a device. The `L...;` return type means
			// the result is an object, so InvokeObjectMethod is used instead of
			// InvokeBooleanMethod.
			const string __id = "pair.(Ljava/lang/String;Ljava/lang/String;)Landroid/bluetooth/BluetoothDevice;";
			// Both strings are allocated before the `try` block. Each must be deleted on every
			// path, whether the call returns or throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// GetObject takes ownership of the returned local reference, reusing an existing
				// wrapper for the same Java object if there is one. A null Java result comes back
				// as null.
				return global::Java.Lang.Object.GetObject<global::Android.Bluetooth.BluetoothDevice> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// No KeepAlive is needed here because no managed wrapper is passed as an argument.
				// Only the two string references need freeing.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.spp']/class[@name='BTUtils']/method[@name='removeBond' and count(parameter)=1 and parameter[1][@type='android.bluetooth.BluetoothDevice']]"
		[global::Android.Runtime.Register ("removeBond", "(Landroid/bluetooth/BluetoothDevice;)Z", "")]
		public static unsafe bool RemoveBond (global::Android.Bluetooth.BluetoothDevice? p0)
		{
			// Same single-device marshalling as CreateBond.
			const string __id = "removeBond.(Landroid/bluetooth/BluetoothDevice;)Z";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.spp']/class[@name='BTUtils']/method[@name='restoreEnabled' and count(parameter)=0]"
		[global::Android.Runtime.Register ("restoreEnabled", "()V", "")]
		public static unsafe void RestoreEnabled ()
		{
			// A static void call with no arguments, mirroring BackupEnabled.
			const string __id = "restoreEnabled.()V";
			_members.StaticMethods.InvokeVoidMethod (__id, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.spp']/class[@name='BTUtils']/method[@name='setPin' and count(parameter)=2 and parameter[1][@type='android.bluetooth.BluetoothDevice'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("setPin", "(Landroid/bluetooth/BluetoothDevice;Ljava/lang/String;)Z", "")]
		public static unsafe bool SetPin (global::Android.Bluetooth.BluetoothDevice? p0, string p1)
		{
			// The device and string marshalling is the same as in the first Pair overload. Only
			// the Java method name differs.
			const string __id = "setPin.(Landroid/bluetooth/BluetoothDevice;Ljava/lang/String;)Z";
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				// Frees the Java string and then keeps the device wrapper alive until the call has
				// finished.
				JNIEnv.DeleteLocalRef (native_p1);
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.spp']/class[@name='BTUtils']/method[@name='startDiscovery' and count(parameter)=0]"
		[global::Android.Runtime.Register ("startDiscovery", "()Z", "")]
		public static unsafe bool StartDiscovery ()
		{
			// A static boolean call with no arguments.
			const string __id = "startDiscovery.()Z";
			var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
			return __rm;
		}


		/// <summary>
		/// A single static lookup table for the Java class. It caches method ids by their `__id`
		/// strings, and every member of BTUtils depends on it.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/brivovo/spp/BTUtils", typeof (BTUtils));
	}
	/// <summary>
	/// Managed proxy for a Java object that implements the listener interface. GetObject or the
	/// constructor produce it when Java hands over a listener that has no managed peer.
	/// </summary>
	[global::Android.Runtime.Register ("com/brivovo/spp/SppListener", DoNotGenerateAcw=true)]
	internal class ISppListenerInvoker : global::Java.Lang.Object, global::Com.Brivovo.Spp.ISppListener {
		/// <summary>
		/// A global reference to the wrapped object's actual runtime class, not to the interface.
		/// Method ids are resolved against it. This instance owns the reference and releases it in
		/// Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// The interface's class handle. Validate uses it to test whether an incoming object
		/// implements the interface.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Per instance, the threshold is the object's own class held in `class_ref`, not the
			// interface class.
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Turns a raw handle into a managed listener. It returns an existing managed peer when one
		/// exists, and otherwise wraps the handle.
		/// </summary>
		public static global::Com.Brivovo.Spp.ISppListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Brivovo.Spp.ISppListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Runs before the base constructor, so a handle to an object that does not implement
			// the interface throws InvalidCastException instead of being wrapped. The message
			// names the object's actual Java class and the interface name.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.brivovo.spp.SppListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing after the delete means a repeated Dispose skips DeleteGlobalRef instead of
			// deleting the same reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ISppListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is only valid in the current JNI
			// frame. It is promoted to a global reference so it can be kept in a field, and then
			// the local reference is dropped.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Cache for the delegate that Java uses to reach a managed OnCardDetected. The
		/// `Get...Handler` name matches the connector string in the interface's Register attribute.
		/// </summary>
		static Delegate? cb_onCardDetected_Lcom_brivovo_enums_CardDetected_;
#pragma warning disable 0169
		static Delegate GetOnCardDetected_Lcom_brivovo_enums_CardDetected_Handler ()
		{
			// Created on first request and reused afterwards, so all callbacks share one delegate.
			// `_JniMarshal_PPL_V` describes env, this and one object argument, with a void return.
			if (cb_onCardDetected_Lcom_brivovo_enums_CardDetected_ == null)
				cb_onCardDetected_Lcom_brivovo_enums_CardDetected_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnCardDetected_Lcom_brivovo_enums_CardDetected_);
			return cb_onCardDetected_Lcom_brivovo_enums_CardDetected_;
		}

		static void n_OnCardDetected_Lcom_brivovo_enums_CardDetected_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Java owns both incoming references, so DoNotTransfer wraps them without taking
			// ownership. The managed object behind `native__this` receives the call.
			global::Com.Brivovo.Spp.ISppListener __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Spp.ISppListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Brivovo.Enums.CardDetected p0 = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Enums.CardDetected> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.OnCardDetected (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method id, filled on first use from `class_ref` and reused for later calls on this
		/// instance.
		/// </summary>
		IntPtr id_onCardDetected_Lcom_brivovo_enums_CardDetected_;
		public unsafe void OnCardDetected (global::Com.Brivovo.Enums.CardDetected? p0)
		{
			if (id_onCardDetected_Lcom_brivovo_enums_CardDetected_ == IntPtr.Zero)
				id_onCardDetected_Lcom_brivovo_enums_CardDetected_ = JNIEnv.GetMethodID (class_ref, "onCardDetected", "(Lcom/brivovo/enums/CardDetected;)V");
			JValue* __args = stackalloc JValue [1];
			// A null card value is sent to Java as a null reference.
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_onCardDetected_Lcom_brivovo_enums_CardDetected_, __args);
		}

		static Delegate? cb_onConnected;
#pragma warning disable 0169
		static Delegate GetOnConnectedHandler ()
		{
			// Same lazy caching. `_JniMarshal_PP_V` has no argument beyond env and this.
			if (cb_onConnected == null)
				cb_onConnected = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnConnected);
			return cb_onConnected;
		}

		static void n_OnConnected (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed implementation behind the Java object and forwards the call,
			// which has no arguments.
			global::Com.Brivovo.Spp.ISppListener __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Spp.ISppListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnConnected ();
		}
#pragma warning restore 0169

		IntPtr id_onConnected;
		public unsafe void OnConnected ()
		{
			// Looked up once per instance. `()V` identifies a Java method with no parameters and a
			// void return.
			if (id_onConnected == IntPtr.Zero)
				id_onConnected = JNIEnv.GetMethodID (class_ref, "onConnected", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_onConnected);
		}

		static Delegate? cb_onDisconnect;
#pragma warning disable 0169
		static Delegate GetOnDisconnectHandler ()
		{
			// Same lazy creation as the connect callback, with its own cache field.
			if (cb_onDisconnect == null)
				cb_onDisconnect = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnDisconnect);
			return cb_onDisconnect;
		}

		static void n_OnDisconnect (IntPtr jnienv, IntPtr native__this)
		{
			// Forwards a disconnect from Java to the managed implementation, with no arguments.
			global::Com.Brivovo.Spp.ISppListener __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Spp.ISppListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnDisconnect ();
		}
#pragma warning restore 0169

		IntPtr id_onDisconnect;
		public unsafe void OnDisconnect ()
		{
			// Method id cached per instance, as with onConnected.
			if (id_onDisconnect == IntPtr.Zero)
				id_onDisconnect = JNIEnv.GetMethodID (class_ref, "onDisconnect", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_onDisconnect);
		}

		static Delegate? cb_onFindReader_Landroid_bluetooth_BluetoothDevice_;
#pragma warning disable 0169
		static Delegate GetOnFindReader_Landroid_bluetooth_BluetoothDevice_Handler ()
		{
			// `_JniMarshal_PPL_Z` has one object argument and a boolean result, so the managed
			// answer flows back to Java.
			if (cb_onFindReader_Landroid_bluetooth_BluetoothDevice_ == null)
				cb_onFindReader_Landroid_bluetooth_BluetoothDevice_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_OnFindReader_Landroid_bluetooth_BluetoothDevice_);
			return cb_onFindReader_Landroid_bluetooth_BluetoothDevice_;
		}

		static bool n_OnFindReader_Landroid_bluetooth_BluetoothDevice_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Brivovo.Spp.ISppListener __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Spp.ISppListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The device is wrapped without `!`, so a null Java device reaches OnFindReader as
			// null.
			global::Android.Bluetooth.BluetoothDevice? p0 = global::Java.Lang.Object.GetObject<global::Android.Bluetooth.BluetoothDevice> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The managed implementation's boolean is returned unchanged to the Java caller.
			bool __ret = __this.OnFindReader (p0);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_onFindReader_Landroid_bluetooth_BluetoothDevice_;
		public unsafe bool OnFindReader (global::Android.Bluetooth.BluetoothDevice? p0)
		{
			if (id_onFindReader_Landroid_bluetooth_BluetoothDevice_ == IntPtr.Zero)
				id_onFindReader_Landroid_bluetooth_BluetoothDevice_ = JNIEnv.GetMethodID (class_ref, "onFindReader", "(Landroid/bluetooth/BluetoothDevice;)Z");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Uses CallBooleanMethod because the Java signature ends in `Z`. The Java result is
			// passed through as is.
			var __rm = JNIEnv.CallBooleanMethod  (Handle, id_onFindReader_Landroid_bluetooth_BluetoothDevice_, __args);
			return __rm;
		}

		static Delegate? cb_onFinishedDiscovery;
#pragma warning disable 0169
		static Delegate GetOnFinishedDiscoveryHandler ()
		{
			// Same lazy creation for the discovery-finished callback.
			if (cb_onFinishedDiscovery == null)
				cb_onFinishedDiscovery = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnFinishedDiscovery);
			return cb_onFinishedDiscovery;
		}

		static void n_OnFinishedDiscovery (IntPtr jnienv, IntPtr native__this)
		{
			// Forwards the end of discovery from Java to the managed implementation.
			global::Com.Brivovo.Spp.ISppListener __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Spp.ISppListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnFinishedDiscovery ();
		}
#pragma warning restore 0169

		IntPtr id_onFinishedDiscovery;
		public unsafe void OnFinishedDiscovery ()
		{
			// Cached per instance, with the `()V` signature.
			if (id_onFinishedDiscovery == IntPtr.Zero)
				id_onFinishedDiscovery = JNIEnv.GetMethodID (class_ref, "onFinishedDiscovery", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_onFinishedDiscovery);
		}

		static Delegate? cb_onParseData_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetOnParseData_Ljava_lang_String_Handler ()
		{
			// The string callback has the same `PPL_V` shape as the card callback, with one
			// reference argument.
			if (cb_onParseData_Ljava_lang_String_ == null)
				cb_onParseData_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnParseData_Ljava_lang_String_);
			return cb_onParseData_Ljava_lang_String_;
		}

		static void n_OnParseData_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Brivovo.Spp.ISppListener __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Spp.ISppListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The Java string is copied into a managed string. DoNotTransfer leaves the Java
			// reference for Java to release.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnParseData (p0);
		}
#pragma warning restore 0169

		IntPtr id_onParseData_Ljava_lang_String_;
		public unsafe void OnParseData (string p0)
		{
			// Looked up against `class_ref` on the first call only.
			if (id_onParseData_Ljava_lang_String_ == IntPtr.Zero)
				id_onParseData_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onParseData", "(Ljava/lang/String;)V");
			// A new Java string local reference is created for each call and deleted right after
			// CallVoidMethod.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			JNIEnv.CallVoidMethod  (Handle, id_onParseData_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static Delegate? cb_onPinPad_Lcom_brivovo_enums_PinPadEvent_;
#pragma warning disable 0169
		static Delegate GetOnPinPad_Lcom_brivovo_enums_PinPadEvent_Handler ()
		{
			// Lazy, cached creation of the pin pad callback delegate.
			if (cb_onPinPad_Lcom_brivovo_enums_PinPadEvent_ == null)
				cb_onPinPad_Lcom_brivovo_enums_PinPadEvent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnPinPad_Lcom_brivovo_enums_PinPadEvent_);
			return cb_onPinPad_Lcom_brivovo_enums_PinPadEvent_;
		}

		static void n_OnPinPad_Lcom_brivovo_enums_PinPadEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Brivovo.Spp.ISppListener __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Spp.ISppListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the pin pad event without taking ownership and forwards it.
			global::Com.Brivovo.Enums.PinPadEvent p0 = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Enums.PinPadEvent> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.OnPinPad (p0);
		}
#pragma warning restore 0169

		IntPtr id_onPinPad_Lcom_brivovo_enums_PinPadEvent_;
		public unsafe void OnPinPad (global::Com.Brivovo.Enums.PinPadEvent? p0)
		{
			// Method id resolved once for this instance.
			if (id_onPinPad_Lcom_brivovo_enums_PinPadEvent_ == IntPtr.Zero)
				id_onPinPad_Lcom_brivovo_enums_PinPadEvent_ = JNIEnv.GetMethodID (class_ref, "onPinPad", "(Lcom/brivovo/enums/PinPadEvent;)V");
			JValue* __args = stackalloc JValue [1];
			// A null event value is sent to Java as a null reference.
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_onPinPad_Lcom_brivovo_enums_PinPadEvent_, __args);
		}

		static Delegate? cb_onStartedDiscovery;
#pragma warning disable 0169
		static Delegate GetOnStartedDiscoveryHandler ()
		{
			// Lazy, cached creation of the discovery-started callback delegate.
			if (cb_onStartedDiscovery == null)
				cb_onStartedDiscovery = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnStartedDiscovery);
			return cb_onStartedDiscovery;
		}

		static void n_OnStartedDiscovery (IntPtr jnienv, IntPtr native__this)
		{
			// Forwards the start of discovery to the managed implementation.
			global::Com.Brivovo.Spp.ISppListener __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Spp.ISppListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnStartedDiscovery ();
		}
#pragma warning restore 0169

		IntPtr id_onStartedDiscovery;
		public unsafe void OnStartedDiscovery ()
		{
			// Cached on first use, like the other no-argument callbacks.
			if (id_onStartedDiscovery == IntPtr.Zero)
				id_onStartedDiscovery = JNIEnv.GetMethodID (class_ref, "onStartedDiscovery", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_onStartedDiscovery);
		}

		/// <summary>
		/// Lookup table for the interface class. It backs `java_class_ref`, JniPeerMembers and
		/// ThresholdType.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/brivovo/spp/SppListener", typeof (ISppListenerInvoker));
	}
}
