/*
 * Lets managed code and Java share an EMV listener object in both directions. Calls from Java
 * arrive at a static n_ method, which looks up the managed peer for the Java reference, converts
 * the arguments to managed values and calls the virtual method, so a managed override runs. Calls
 * from managed code go the other way: the virtual method turns its arguments into JNI values,
 * invokes the Java method through the shared static _members table and releases the local
 * references it created. Each callback delegate is built on first request and kept in a static
 * field. Array arguments are copied back after each call, so changes the callee made to them reach
 * the caller.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Lorvatec.Sdk.Emv {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='OnEmvListenerImp']"
	[global::Android.Runtime.Register ("com/lorvatec/sdk/emv/OnEmvListenerImp", DoNotGenerateAcw=true)]
	public partial class OnEmvListenerImp : global::Java.Lang.Object, global::Com.Lorvatec.Sdk.Emv.IOnEmvListener {
		/// <summary>
		/// Managed peer of the Java class com.lorvatec.sdk.emv.OnEmvListenerImp. Subclasses
		/// override the virtual callbacks. Each Register attribute names the handler getter the
		/// runtime uses to route a Java call into the managed override.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/lorvatec/sdk/emv/OnEmvListenerImp", typeof (OnEmvListenerImp));

		/// <summary>
		/// JNI class handle for com/lorvatec/sdk/emv/OnEmvListenerImp, read from _members on each
		/// access; new hides the base class member of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2112:RecognizedReflectionAccessPattern", Justification = "Java.Interop.JniPeerMembers members are preserved by the Java.Interop.JniRuntime.JniValueManager.")]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2112:RecognizedReflectionAccessPattern", Justification = "Java.Interop.JniPeerMembers members are preserved by the Java.Interop.JniRuntime.JniValueManager.")]
		protected override IntPtr ThresholdClass {
			// ThresholdClass and ThresholdType give the Java.Lang.Object base the Java class and
			// managed type this peer is declared for, both taken from the same _members table as
			// class_ref.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2112:RecognizedReflectionAccessPattern", Justification = "Java.Interop.JniPeerMembers members are preserved by the Java.Interop.JniRuntime.JniValueManager.")]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference without creating a new Java object; transfer says
		/// whether this peer takes ownership of that reference or leaves it with the caller.
		/// </summary>
		protected OnEmvListenerImp (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='OnEmvListenerImp']/constructor[@name='OnEmvListenerImp' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe OnEmvListenerImp () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor was given IntPtr.Zero, so a non-zero handle here means a Java
			// instance is already bound to this peer, and a second one must not be created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// The runtime type, not typeof(OnEmvListenerImp), is passed so that a managed subclass
			// is created as its own registered Java type.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			// The new local reference is handed to the peer, which owns it from here on.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java no-argument constructor after SetHandle, so the peer already holds its
			// handle when that constructor runs.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Java-to-managed delegate for onCertVerify, null until the handler getter first runs; the
		/// static field keeps it reachable while the type is loaded.
		/// </summary>
		static Delegate? cb_onCertVerify_ILjava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute of OnCertVerify; the runtime calls it to get the native
		/// entry point, and the delegate is built only on the first call.
		/// </summary>
		static Delegate GetOnCertVerify_ILjava_lang_String_Handler ()
		{
			if (cb_onCertVerify_ILjava_lang_String_ == null)
				cb_onCertVerify_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_I) n_OnCertVerify_ILjava_lang_String_);
			return cb_onCertVerify_ILjava_lang_String_;
		}

		/// <summary>
		/// Entry point for Java calls: resolves the managed peer from native__this without taking
		/// ownership of the reference, converts the Java string, and dispatches to the virtual
		/// OnCertVerify so an override receives the call and its int goes back to Java.
		/// </summary>
		static int n_OnCertVerify_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			global::Com.Lorvatec.Sdk.Emv.OnEmvListenerImp __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.OnEmvListenerImp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			return __this.OnCertVerify (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='OnEmvListenerImp']/method[@name='onCertVerify' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String']]"
		[Register ("onCertVerify", "(ILjava/lang/String;)I", "GetOnCertVerify_ILjava_lang_String_Handler")]
		public virtual unsafe int OnCertVerify (int p0, string? p1)
		{
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				// Arguments go in JNI signature order: the int first, then the string reference.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				// The key is the Java method name joined to its signature; the call is virtual, so
				// a Java subclass override of onCertVerify runs.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("onCertVerify.(ILjava/lang/String;)I", this, __args);
				return __rm;
			} finally {
				// In finally so the local string reference is released even if the Java method
				// throws.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static Delegate? cb_onConfirmCardNo_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetOnConfirmCardNo_Ljava_lang_String_Handler ()
		{
			if (cb_onConfirmCardNo_Ljava_lang_String_ == null)
				cb_onConfirmCardNo_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_OnConfirmCardNo_Ljava_lang_String_);
			return cb_onConfirmCardNo_Ljava_lang_String_;
		}

		static int n_OnConfirmCardNo_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Lorvatec.Sdk.Emv.OnEmvListenerImp __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.OnEmvListenerImp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.OnConfirmCardNo (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='OnEmvListenerImp']/method[@name='onConfirmCardNo' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("onConfirmCardNo", "(Ljava/lang/String;)I", "GetOnConfirmCardNo_Ljava_lang_String_Handler")]
		public virtual unsafe int OnConfirmCardNo (string? p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("onConfirmCardNo.(Ljava/lang/String;)I", this, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate? cb_onExchangeApdu_arrayB;
#pragma warning disable 0169
		static Delegate GetOnExchangeApdu_arrayBHandler ()
		{
			if (cb_onExchangeApdu_arrayB == null)
				cb_onExchangeApdu_arrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_OnExchangeApdu_arrayB);
			return cb_onExchangeApdu_arrayB;
		}

		/// <summary>
		/// Copies the Java byte array into a managed array, passes it to the override and turns the
		/// returned managed array into a new Java array. The managed copy is then written back into
		/// the Java array, so if the override changes p0[0] from 1 to 2, the Java caller sees 2. A
		/// null p0 has nothing to copy back.
		/// </summary>
		static IntPtr n_OnExchangeApdu_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Lorvatec.Sdk.Emv.OnEmvListenerImp __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.OnEmvListenerImp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			byte[]? p0 = (byte[]?) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			IntPtr __ret = JNIEnv.NewArray (__this.OnExchangeApdu (p0));
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='OnEmvListenerImp']/method[@name='onExchangeApdu' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("onExchangeApdu", "([B)[B", "GetOnExchangeApdu_arrayBHandler")]
		public virtual unsafe byte[]? OnExchangeApdu (byte[]? p0)
		{
			// Mirror of the callback above: p0 is copied into a new Java array, and the local
			// reference to the Java result is transferred to GetArray, which returns a managed
			// copy of it.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("onExchangeApdu.([B)[B", this, __args);
				return (byte[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// Only a non-null p0 has a Java array to copy back and release; the copy makes any
				// change the Java method made to the array visible in p0.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				// Keeps p0 reachable until the copy-back has finished.
				GC.KeepAlive (p0);
			}
		}

		static Delegate? cb_onInputPIN_B;
#pragma warning disable 0169
		static Delegate GetOnInputPIN_BHandler ()
		{
			if (cb_onInputPIN_B == null)
				cb_onInputPIN_B = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPB_I) n_OnInputPIN_B);
			return cb_onInputPIN_B;
		}

		/// <summary>
		/// A Java byte is signed, so p0 lies in -128..127; an unsigned 200 (0xC8) arrives here as
		/// -56.
		/// </summary>
		static int n_OnInputPIN_B (IntPtr jnienv, IntPtr native__this, sbyte p0)
		{
			global::Com.Lorvatec.Sdk.Emv.OnEmvListenerImp __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.OnEmvListenerImp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.OnInputPIN (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='OnEmvListenerImp']/method[@name='onInputPIN' and count(parameter)=1 and parameter[1][@type='byte']]"
		[Register ("onInputPIN", "(B)I", "GetOnInputPIN_BHandler")]
		public virtual unsafe int OnInputPIN (sbyte p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("onInputPIN.(B)I", this, __args);
			return __rm;
		}

		static Delegate? cb_onSelApp_arrayLjava_lang_String_;
#pragma warning disable 0169
		static Delegate GetOnSelApp_arrayLjava_lang_String_Handler ()
		{
			if (cb_onSelApp_arrayLjava_lang_String_ == null)
				cb_onSelApp_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_OnSelApp_arrayLjava_lang_String_);
			return cb_onSelApp_arrayLjava_lang_String_;
		}

		/// <summary>
		/// Same pattern as the byte-array callback: the Java String[] becomes a managed array, and
		/// after OnSelApp returns, any element the override replaced is copied back into the Java
		/// array before the int result goes to Java.
		/// </summary>
		static int n_OnSelApp_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Lorvatec.Sdk.Emv.OnEmvListenerImp __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.OnEmvListenerImp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string[]? p0 = (string[]?) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (string));
			int __ret = __this.OnSelApp (p0);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='OnEmvListenerImp']/method[@name='onSelApp' and count(parameter)=1 and parameter[1][@type='java.lang.String[]']]"
		[Register ("onSelApp", "([Ljava/lang/String;)I", "GetOnSelApp_arrayLjava_lang_String_Handler")]
		public virtual unsafe int OnSelApp (string[]? p0)
		{
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("onSelApp.([Ljava/lang/String;)I", this, __args);
				return __rm;
			} finally {
				if (p0 != null) {
					// Copies elements the Java method changed back into p0, then releases the Java
					// array reference.
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				GC.KeepAlive (p0);
			}
		}

		static Delegate? cb_onlineProc;
#pragma warning disable 0169
		static Delegate GetOnlineProcHandler ()
		{
			if (cb_onlineProc == null)
				cb_onlineProc = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_OnlineProc);
			return cb_onlineProc;
		}

		/// <summary>
		/// No arguments to convert: the peer is resolved and the int from OnlineProc is returned to
		/// Java unchanged.
		/// </summary>
		static int n_OnlineProc (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lorvatec.Sdk.Emv.OnEmvListenerImp __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.OnEmvListenerImp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.OnlineProc ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='OnEmvListenerImp']/method[@name='onlineProc' and count(parameter)=0]"
		[Register ("onlineProc", "()I", "GetOnlineProcHandler")]
		public virtual unsafe int OnlineProc ()
		{
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("onlineProc.()I", this, null);
			return __rm;
		}

	}
}
