/*
 * Bridges the Java interface com.brivovo.emv.EMVListener and the managed IEMVListener in both
 * directions. For a Java object, the constructor checks its type and keeps a global reference to
 * its runtime class. Each outgoing method then looks up its JNI method ID once on that class and
 * calls it through the handle, converting strings, lists and EMVResponse objects. For calls from
 * Java, each Get...Handler lazily builds and caches a static delegate over an n_ method, which
 * finds the managed IEMVListener behind the Java reference, calls it and converts the result back.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Brivovo.Emv {
	/// <summary>
	/// Wraps a Java object that implements EMVListener so managed code can call it through
	/// IEMVListener, and holds the connectors through which Java calls a managed IEMVListener.
	/// </summary>
	[global::Android.Runtime.Register ("com/brivovo/emv/EMVListener", DoNotGenerateAcw=true)]
	internal class IEMVListenerInvoker : global::Java.Lang.Object, global::Com.Brivovo.Emv.IEMVListener {

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/brivovo/emv/EMVListener", typeof (IEMVListenerInvoker));

		/// <summary>
		/// Holds the interface class itself, which only Validate uses; method IDs are looked up on
		/// class_ref instead.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Global reference to the class of the wrapped object; released in Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Returns the wrapped object's own class rather than the interface class that
		/// java_class_ref holds.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public static global::Com.Brivovo.Emv.IEMVListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Brivovo.Emv.IEMVListener> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor takes the handle, so a wrong type throws
		/// InvalidCastException, naming the Java class, before this wrapper owns anything.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.brivovo.emv.EMVListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The base class does not free this global reference, so it is deleted here once;
			// zeroing it makes a second Dispose skip the delete.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IEMVListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is valid only in the current JNI
			// frame, so it is promoted to a global one for later calls and the local one is
			// released.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_onConfirmData;
#pragma warning disable 0169
		/// <summary>
		/// Lazily creates one shared delegate; the static field keeps it reachable for as long as
		/// Java may call through it.
		/// </summary>
		static Delegate GetOnConfirmDataHandler ()
		{
			if (cb_onConfirmData == null)
				cb_onConfirmData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnConfirmData);
			return cb_onConfirmData;
		}

		static void n_OnConfirmData (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because Java still owns native__this, so the lookup neither
			// takes nor deletes that reference.
			global::Com.Brivovo.Emv.IEMVListener __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Emv.IEMVListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnConfirmData ();
		}
#pragma warning restore 0169

		IntPtr id_onConfirmData;
		public unsafe void OnConfirmData ()
		{
			// The method ID is looked up on the first call and reused afterwards; IDs stay valid
			// while the class stays loaded, which the global class_ref ensures.
			if (id_onConfirmData == IntPtr.Zero)
				id_onConfirmData = JNIEnv.GetMethodID (class_ref, "onConfirmData", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onConfirmData);
		}

		static Delegate cb_onReadData;
#pragma warning disable 0169
		static Delegate GetOnReadDataHandler ()
		{
			if (cb_onReadData == null)
				cb_onReadData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_OnReadData);
			return cb_onReadData;
		}

		static bool n_OnReadData (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.Emv.IEMVListener __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Emv.IEMVListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.OnReadData ();
		}
#pragma warning restore 0169

		IntPtr id_onReadData;
		public unsafe bool OnReadData ()
		{
			if (id_onReadData == IntPtr.Zero)
				id_onReadData = JNIEnv.GetMethodID (class_ref, "onReadData", "()Z");
			return JNIEnv.CallBooleanMethod (Handle, id_onReadData);
		}

		static Delegate cb_onReadPin_II;
#pragma warning disable 0169
		static Delegate GetOnReadPin_IIHandler ()
		{
			if (cb_onReadPin_II == null)
				cb_onReadPin_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_L) n_OnReadPin_II);
			return cb_onReadPin_II;
		}

		/// <summary>
		/// The PIN goes back to Java as a new local reference, which Java then owns.
		/// </summary>
		static IntPtr n_OnReadPin_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Brivovo.Emv.IEMVListener __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Emv.IEMVListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.OnReadPin (p0, p1));
		}
#pragma warning restore 0169

		IntPtr id_onReadPin_II;
		public unsafe string OnReadPin (int p0, int p1)
		{
			if (id_onReadPin_II == IntPtr.Zero)
				id_onReadPin_II = JNIEnv.GetMethodID (class_ref, "onReadPin", "(II)Ljava/lang/String;");
			// Two JNI arguments go on the stack in Java parameter order, p0 and then p1.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			// The returned jstring is a local reference; TransferLocalRef lets GetString release
			// it after copying the text, and a Java null gives null.
			return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_onReadPin_II, __args), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_onReversalData;
#pragma warning disable 0169
		static Delegate GetOnReversalDataHandler ()
		{
			if (cb_onReversalData == null)
				cb_onReversalData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnReversalData);
			return cb_onReversalData;
		}

		static void n_OnReversalData (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.Emv.IEMVListener __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Emv.IEMVListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnReversalData ();
		}
#pragma warning restore 0169

		IntPtr id_onReversalData;
		public unsafe void OnReversalData ()
		{
			if (id_onReversalData == IntPtr.Zero)
				id_onReversalData = JNIEnv.GetMethodID (class_ref, "onReversalData", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onReversalData);
		}

		static Delegate cb_onSelectApp_Ljava_util_List_;
#pragma warning disable 0169
		static Delegate GetOnSelectApp_Ljava_util_List_Handler ()
		{
			if (cb_onSelectApp_Ljava_util_List_ == null)
				cb_onSelectApp_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_OnSelectApp_Ljava_util_List_);
			return cb_onSelectApp_Ljava_util_List_;
		}

		/// <summary>
		/// The Java list is copied into a managed one; Java keeps its reference.
		/// </summary>
		static int n_OnSelectApp_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Brivovo.Emv.IEMVListener __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Emv.IEMVListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Android.Runtime.JavaList<string>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.OnSelectApp (p0);
		}
#pragma warning restore 0169

		IntPtr id_onSelectApp_Ljava_util_List_;
		public unsafe int OnSelectApp (IList<string> p0)
		{
			if (id_onSelectApp_Ljava_util_List_ == IntPtr.Zero)
				id_onSelectApp_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "onSelectApp", "(Ljava/util/List;)I");
			// The managed list is converted into a new Java list held by a local reference, which
			// the finally block deletes whether or not the call throws.
			IntPtr native_p0 = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				return JNIEnv.CallIntMethod (Handle, id_onSelectApp_Ljava_util_List_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_onSubmitData;
#pragma warning disable 0169
		static Delegate GetOnSubmitDataHandler ()
		{
			if (cb_onSubmitData == null)
				cb_onSubmitData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_OnSubmitData);
			return cb_onSubmitData;
		}

		static IntPtr n_OnSubmitData (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.Emv.IEMVListener __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Emv.IEMVListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle hands Java a fresh local reference to the response's Java object,
			// or zero when OnSubmitData returns null.
			return JNIEnv.ToLocalJniHandle (__this.OnSubmitData ());
		}
#pragma warning restore 0169

		IntPtr id_onSubmitData;
		public unsafe global::Com.Brivovo.Emv.EMVResponse OnSubmitData ()
		{
			if (id_onSubmitData == IntPtr.Zero)
				id_onSubmitData = JNIEnv.GetMethodID (class_ref, "onSubmitData", "()Lcom/brivovo/emv/EMVResponse;");
			// Wraps the returned local reference as an EMVResponse and takes ownership of it; a
			// Java null gives null.
			return global::Java.Lang.Object.GetObject<global::Com.Brivovo.Emv.EMVResponse> (JNIEnv.CallObjectMethod (Handle, id_onSubmitData), JniHandleOwnership.TransferLocalRef);
		}
	}
}
