/*
 * Lets managed code call a Java object that implements com.brivovo.SwipeListener through the
 * ISwipeListener interface, and lets Java calls reach managed implementations of it. Construction
 * checks the Java handle's type and keeps a global reference to the object's runtime class. Each
 * outgoing method uses that reference to look up and cache its JNI method ID, then calls it with
 * the event's handle as the only argument. Incoming calls go through static delegates built on
 * first request; each turns the native pointers back into managed objects and dispatches to the
 * interface method. Dispose releases the class reference.
 */
using System;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using Android.Runtime;
using Java.Interop;

namespace Com.Brivovo {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.brivovo']/interface[@name='SwipeListener']"
	[global::Android.Runtime.RegisterAttribute ("com/brivovo/SwipeListener", DoNotGenerateAcw=true)]
	internal class ISwipeListenerInvoker : global::Java.Lang.Object, global::Com.Brivovo.ISwipeListener {

		/// <summary>
		/// Peer metadata keyed by the Java interface name and this type. It is shared by every
		/// instance and supplies both the interface class handle and the managed peer type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/brivovo/SwipeListener", typeof (ISwipeListenerInvoker));

		/// <summary>
		/// Handle of the interface class itself, read only by Validate for the instance-of test.
		/// The per-object class reference is kept separately in class_ref.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Global reference to the wrapped object's runtime class. The constructor creates it and
		/// Dispose deletes it. GetMethodID lookups and ThresholdClass read it, so it must stay
		/// valid for the object's lifetime.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Hides the inherited lookup so callers get an ISwipeListener back. The transfer flag
		/// decides whether the returned wrapper takes ownership of the handle.
		/// </summary>
		public static new global::Com.Brivovo.ISwipeListener GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Brivovo.ISwipeListener> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor stores the handle. A Java object that does not
		/// implement SwipeListener is therefore rejected with an InvalidCastException naming its
		/// actual class, instead of being wrapped.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.brivovo.SwipeListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// After the global reference is deleted the field is zeroed, so a second Dispose sees
			// IntPtr.Zero and does not delete the same reference twice. The base class is disposed
			// last.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ISwipeListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is valid only in the current JNI
			// frame. It is promoted to a global reference for later method lookups, and the local
			// one is freed at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Reports the object's runtime class taken in the constructor, not the interface class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return this.class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Cached delegate for Java-to-managed onConnected calls. It stays null until the getter
		/// first runs and is then reused for every later request.
		/// </summary>
		static Delegate cb_onConnected_Lcom_brivovo_SwipeEvent_;
#pragma warning disable 0169
		static Delegate GetOnConnected_Lcom_brivovo_SwipeEvent_Handler ()
		{
			// Built on first request by wrapping n_OnConnected through JNINativeWrapper, using the
			// delegate type that matches its three-IntPtr, void signature. The six getters below
			// repeat this with their own n_ methods.
			if (cb_onConnected_Lcom_brivovo_SwipeEvent_ == null)
				cb_onConnected_Lcom_brivovo_SwipeEvent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnConnected_Lcom_brivovo_SwipeEvent_);
			return cb_onConnected_Lcom_brivovo_SwipeEvent_;
		}

		static void n_OnConnected_Lcom_brivovo_SwipeEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Both lookups use DoNotTransfer because the JNI caller still owns these local
			// references, so the managed wrappers must not delete them. native__this resolves to
			// the managed ISwipeListener bound to the Java object, and the call is forwarded to
			// it.
			global::Com.Brivovo.ISwipeListener __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.ISwipeListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Brivovo.SwipeEvent p0 = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeEvent> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnConnected (p0);
		}
#pragma warning restore 0169

		IntPtr id_onConnected_Lcom_brivovo_SwipeEvent_;
		public unsafe void OnConnected (global::Com.Brivovo.SwipeEvent p0)
		{
			// The method ID is looked up against class_ref on first use and kept in this
			// instance's field; IntPtr.Zero means it has not been resolved yet.
			if (id_onConnected_Lcom_brivovo_SwipeEvent_ == IntPtr.Zero)
				id_onConnected_Lcom_brivovo_SwipeEvent_ = JNIEnv.GetMethodID (class_ref, "onConnected", "(Lcom/brivovo/SwipeEvent;)V");
			// One stack-allocated JValue holds the single argument. A null p0 is sent as a null
			// Java reference (IntPtr.Zero) rather than throwing.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Calls onConnected on the wrapped Java object with the cached ID. The other six
			// outgoing methods below differ only in the Java method name and their own ID field.
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onConnected_Lcom_brivovo_SwipeEvent_, __args);
		}

		/// <summary>
		/// The same lazy delegate cache as for onConnected, here for Java-to-managed onDisconnected
		/// calls.
		/// </summary>
		static Delegate cb_onDisconnected_Lcom_brivovo_SwipeEvent_;
#pragma warning disable 0169
		static Delegate GetOnDisconnected_Lcom_brivovo_SwipeEvent_Handler ()
		{
			if (cb_onDisconnected_Lcom_brivovo_SwipeEvent_ == null)
				cb_onDisconnected_Lcom_brivovo_SwipeEvent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnDisconnected_Lcom_brivovo_SwipeEvent_);
			return cb_onDisconnected_Lcom_brivovo_SwipeEvent_;
		}

		static void n_OnDisconnected_Lcom_brivovo_SwipeEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Resolves the callee and the event without taking ownership of either reference, then
			// forwards to OnDisconnected.
			global::Com.Brivovo.ISwipeListener __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.ISwipeListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Brivovo.SwipeEvent p0 = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeEvent> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnDisconnected (p0);
		}
#pragma warning restore 0169

		IntPtr id_onDisconnected_Lcom_brivovo_SwipeEvent_;
		public unsafe void OnDisconnected (global::Com.Brivovo.SwipeEvent p0)
		{
			// Resolved from class_ref on the first outgoing onDisconnected call and reused after
			// that.
			if (id_onDisconnected_Lcom_brivovo_SwipeEvent_ == IntPtr.Zero)
				id_onDisconnected_Lcom_brivovo_SwipeEvent_ = JNIEnv.GetMethodID (class_ref, "onDisconnected", "(Lcom/brivovo/SwipeEvent;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onDisconnected_Lcom_brivovo_SwipeEvent_, __args);
		}

		static Delegate cb_onICDetected_Lcom_brivovo_SwipeEvent_;
#pragma warning disable 0169
		static Delegate GetOnICDetected_Lcom_brivovo_SwipeEvent_Handler ()
		{
			// Created once and then reused; it wraps the n_ method below that handles Java calls
			// to onICDetected.
			if (cb_onICDetected_Lcom_brivovo_SwipeEvent_ == null)
				cb_onICDetected_Lcom_brivovo_SwipeEvent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnICDetected_Lcom_brivovo_SwipeEvent_);
			return cb_onICDetected_Lcom_brivovo_SwipeEvent_;
		}

		static void n_OnICDetected_Lcom_brivovo_SwipeEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Brivovo.ISwipeListener __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.ISwipeListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Brivovo.SwipeEvent p0 = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeEvent> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnICDetected (p0);
		}
#pragma warning restore 0169

		IntPtr id_onICDetected_Lcom_brivovo_SwipeEvent_;
		public unsafe void OnICDetected (global::Com.Brivovo.SwipeEvent p0)
		{
			if (id_onICDetected_Lcom_brivovo_SwipeEvent_ == IntPtr.Zero)
				id_onICDetected_Lcom_brivovo_SwipeEvent_ = JNIEnv.GetMethodID (class_ref, "onICDetected", "(Lcom/brivovo/SwipeEvent;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Forwards to the Java onICDetected method; a null event arrives there as a null
			// reference.
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onICDetected_Lcom_brivovo_SwipeEvent_, __args);
		}

		static Delegate cb_onParseData_Lcom_brivovo_SwipeEvent_;
#pragma warning disable 0169
		static Delegate GetOnParseData_Lcom_brivovo_SwipeEvent_Handler ()
		{
			// The same lazy creation, for onParseData.
			if (cb_onParseData_Lcom_brivovo_SwipeEvent_ == null)
				cb_onParseData_Lcom_brivovo_SwipeEvent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnParseData_Lcom_brivovo_SwipeEvent_);
			return cb_onParseData_Lcom_brivovo_SwipeEvent_;
		}

		static void n_OnParseData_Lcom_brivovo_SwipeEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Brivovo.ISwipeListener __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.ISwipeListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Brivovo.SwipeEvent p0 = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeEvent> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnParseData (p0);
		}
#pragma warning restore 0169

		IntPtr id_onParseData_Lcom_brivovo_SwipeEvent_;
		public unsafe void OnParseData (global::Com.Brivovo.SwipeEvent p0)
		{
			// The first call resolves and caches the onParseData method ID on this instance.
			if (id_onParseData_Lcom_brivovo_SwipeEvent_ == IntPtr.Zero)
				id_onParseData_Lcom_brivovo_SwipeEvent_ = JNIEnv.GetMethodID (class_ref, "onParseData", "(Lcom/brivovo/SwipeEvent;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onParseData_Lcom_brivovo_SwipeEvent_, __args);
		}

		static Delegate cb_onReadData_Lcom_brivovo_SwipeEvent_;
#pragma warning disable 0169
		static Delegate GetOnReadData_Lcom_brivovo_SwipeEvent_Handler ()
		{
			if (cb_onReadData_Lcom_brivovo_SwipeEvent_ == null)
				cb_onReadData_Lcom_brivovo_SwipeEvent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnReadData_Lcom_brivovo_SwipeEvent_);
			return cb_onReadData_Lcom_brivovo_SwipeEvent_;
		}

		static void n_OnReadData_Lcom_brivovo_SwipeEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// The callee and event lookups do not take ownership, as in the other incoming
			// handlers; the call goes on to OnReadData.
			global::Com.Brivovo.ISwipeListener __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.ISwipeListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Brivovo.SwipeEvent p0 = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeEvent> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnReadData (p0);
		}
#pragma warning restore 0169

		IntPtr id_onReadData_Lcom_brivovo_SwipeEvent_;
		public unsafe void OnReadData (global::Com.Brivovo.SwipeEvent p0)
		{
			// The onReadData method ID is cached per instance after the first lookup.
			if (id_onReadData_Lcom_brivovo_SwipeEvent_ == IntPtr.Zero)
				id_onReadData_Lcom_brivovo_SwipeEvent_ = JNIEnv.GetMethodID (class_ref, "onReadData", "(Lcom/brivovo/SwipeEvent;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onReadData_Lcom_brivovo_SwipeEvent_, __args);
		}

		static Delegate cb_onStarted_Lcom_brivovo_SwipeEvent_;
#pragma warning disable 0169
		static Delegate GetOnStarted_Lcom_brivovo_SwipeEvent_Handler ()
		{
			if (cb_onStarted_Lcom_brivovo_SwipeEvent_ == null)
				cb_onStarted_Lcom_brivovo_SwipeEvent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnStarted_Lcom_brivovo_SwipeEvent_);
			return cb_onStarted_Lcom_brivovo_SwipeEvent_;
		}

		static void n_OnStarted_Lcom_brivovo_SwipeEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Incoming onStarted dispatch: the pointers are mapped to managed objects without
			// taking ownership, then forwarded.
			global::Com.Brivovo.ISwipeListener __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.ISwipeListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Brivovo.SwipeEvent p0 = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeEvent> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnStarted (p0);
		}
#pragma warning restore 0169

		IntPtr id_onStarted_Lcom_brivovo_SwipeEvent_;
		public unsafe void OnStarted (global::Com.Brivovo.SwipeEvent p0)
		{
			// The first outgoing onStarted call resolves this ID from class_ref.
			if (id_onStarted_Lcom_brivovo_SwipeEvent_ == IntPtr.Zero)
				id_onStarted_Lcom_brivovo_SwipeEvent_ = JNIEnv.GetMethodID (class_ref, "onStarted", "(Lcom/brivovo/SwipeEvent;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onStarted_Lcom_brivovo_SwipeEvent_, __args);
		}

		static Delegate cb_onStopped_Lcom_brivovo_SwipeEvent_;
#pragma warning disable 0169
		static Delegate GetOnStopped_Lcom_brivovo_SwipeEvent_Handler ()
		{
			if (cb_onStopped_Lcom_brivovo_SwipeEvent_ == null)
				cb_onStopped_Lcom_brivovo_SwipeEvent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnStopped_Lcom_brivovo_SwipeEvent_);
			return cb_onStopped_Lcom_brivovo_SwipeEvent_;
		}

		static void n_OnStopped_Lcom_brivovo_SwipeEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Incoming onStopped dispatch, the same as the other six.
			global::Com.Brivovo.ISwipeListener __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.ISwipeListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Brivovo.SwipeEvent p0 = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeEvent> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnStopped (p0);
		}
#pragma warning restore 0169

		IntPtr id_onStopped_Lcom_brivovo_SwipeEvent_;
		public unsafe void OnStopped (global::Com.Brivovo.SwipeEvent p0)
		{
			if (id_onStopped_Lcom_brivovo_SwipeEvent_ == IntPtr.Zero)
				id_onStopped_Lcom_brivovo_SwipeEvent_ = JNIEnv.GetMethodID (class_ref, "onStopped", "(Lcom/brivovo/SwipeEvent;)V");
			// Single-slot argument buffer as in OnConnected; the stack memory is released when the
			// method returns.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onStopped_Lcom_brivovo_SwipeEvent_, __args);
		}

	}
}
