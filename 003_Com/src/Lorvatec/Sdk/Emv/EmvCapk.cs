/*
 * Wraps a Java EmvCapk object so managed code can create it and read or write its three byte
 * values and five string values through JNI. Each property accessor calls the matching Java getter
 * or setter through the shared static _members table. String values are turned into Java local
 * references and released after the call. In the other direction, each Java method names a
 * connector that builds a cached delegate. That delegate finds the managed wrapper for the Java
 * object and runs the virtual property, so a managed subclass that overrides a property also
 * answers calls made from Java.
 */
using Android.Runtime;
using Com.Lorvatec.Sdk.Emv;
using Java.Interop;
using Java.Lang;
using System;

namespace Com.Lorvatec.Sdk.Emv {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvCapk']"
	[global::Android.Runtime.Register ("com/lorvatec/sdk/emv/EmvCapk", DoNotGenerateAcw=true)]
	public class EmvCapk : global::Java.Lang.Object {
		/// <summary>
		/// Holds the Java class lookup and caches method IDs by the __id strings used below, which
		/// are a method name followed by its JNI signature. Every constructor, getter and setter
		/// here goes through it, so a wrong name or signature in an __id only fails when that
		/// member is first called.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/lorvatec/sdk/emv/EmvCapk", typeof (EmvCapk));

		/// <summary>
		/// Raw JNI handle of the Java class, resolved through _members. Being internal, it is
		/// reachable only from the same assembly.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this to wrap an existing Java object; no Java constructor runs.
		/// transfer says whether the wrapper takes over the given reference or leaves it with the
		/// caller.
		/// </summary>
		protected EmvCapk (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvCapk']/constructor[@name='EmvCapk' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe EmvCapk () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// JNI signature of the Java no-argument constructor, also used as the cache key for
			// its method ID.
			const string __id = "()V";

			// A non-zero Handle means a Java object is already bound, for example when Java
			// created it and a managed subclass is being activated. A second Java instance must
			// not be built in that case.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// Allocates the Java object for the actual runtime type, so a managed subclass
				// gets its own Java counterpart rather than a plain EmvCapk.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				// TransferLocalRef lets the wrapper take over the returned local reference and
				// keep the object alive beyond this call. The Java constructor has not run yet.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor only after the handle is bound, so any call back into
				// managed code during construction can already find this wrapper.
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvCapk']/constructor[@name='EmvCapk' and count(parameter)=8]"
		[Register (".ctor", "(Ljava/lang/String;BBBLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe EmvCapk (string p0, sbyte p1, sbyte p2, sbyte p3, string p4, string p5, string p6, string p7) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Signature of the eight-argument Java constructor: a String, three bytes, then four
			// Strings. The argument array below must follow exactly this order.
			const string __id = "(Ljava/lang/String;BBBLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V";

			// Same guard as the parameterless constructor: skip creation when a Java object is
			// already attached.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Each string parameter becomes a Java string local reference before the call, while
			// the byte parameters need no conversion. All five references are deleted in the
			// finally block, even if creation throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p4 = JNIEnv.NewString (p4);
			IntPtr native_p5 = JNIEnv.NewString (p5);
			IntPtr native_p6 = JNIEnv.NewString (p6);
			IntPtr native_p7 = JNIEnv.NewString (p7);
			try {
				// Eight argument slots on the stack, valid only for this call. Slot i must hold
				// the value for the i-th parameter of the signature above.
				JniArgumentValue* __args = stackalloc JniArgumentValue [8];
				__args [0] = new JniArgumentValue (native_p0);
				// sbyte maps directly to Java's signed byte and is passed unchanged. A byte
				// written as 200 unsigned arrives here as -56.
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				__args [4] = new JniArgumentValue (native_p4);
				__args [5] = new JniArgumentValue (native_p5);
				__args [6] = new JniArgumentValue (native_p6);
				__args [7] = new JniArgumentValue (native_p7);
				// Same two-step creation as the parameterless constructor, with the argument array
				// passed to both steps.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// The Java strings are needed only for the duration of the constructor call, so
				// their local references are released here whether creation succeeded or failed.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p4);
				JNIEnv.DeleteLocalRef (native_p5);
				JNIEnv.DeleteLocalRef (native_p6);
				JNIEnv.DeleteLocalRef (native_p7);
			}
		}

		/// <summary>
		/// Delegate for Java's getCapkIndicator, built on first use. The static field keeps it
		/// reachable so the native callback stays valid.
		/// </summary>
		static Delegate cb_getCapkIndicator;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in the getter's Register attribute; the runtime asks for it when a
		/// managed subclass overriding CapkIndicator is registered with Java. The null check takes
		/// no lock, so two threads may each build a delegate and one is kept.
		/// </summary>
		static Delegate GetGetCapkIndicatorHandler ()
		{
			if (cb_getCapkIndicator == null) {
				// Wraps n_GetCapkIndicator for the native boundary. The marshal type fixes its
				// shape: environment and object pointers in, one byte out.
				cb_getCapkIndicator = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_B) n_GetCapkIndicator);
			}
			return cb_getCapkIndicator;
		}

		/// <summary>
		/// Called from Java. It looks up the managed wrapper with DoNotTransfer, since the Java
		/// caller still owns that reference, then reads the virtual property so an override's value
		/// is what Java receives.
		/// </summary>
		static sbyte n_GetCapkIndicator (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvCapk __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvCapk> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.CapkIndicator;
		}
#pragma warning restore 0169

		static Delegate cb_setCapkIndicator_B;
#pragma warning disable 0169
		/// <summary>
		/// Setter connector, cached the same way as the getter's.
		/// </summary>
		static Delegate GetSetCapkIndicator_BHandler ()
		{
			if (cb_setCapkIndicator_B == null) {
				cb_setCapkIndicator_B = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPB_V) n_SetCapkIndicator_B);
			}
			return cb_setCapkIndicator_B;
		}

		/// <summary>
		/// Java passes the new byte, which is forwarded through the virtual property setter so a
		/// managed override sees it.
		/// </summary>
		static void n_SetCapkIndicator_B (IntPtr jnienv, IntPtr native__this, sbyte p0)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvCapk __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvCapk> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.CapkIndicator = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Nothing is stored on the managed side, so every read or write crosses JNI and sees
		/// changes made from Java.
		/// </summary>
		public virtual unsafe sbyte CapkIndicator {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvCapk']/method[@name='getCapkIndicator' and count(parameter)=0]"
			[Register ("getCapkIndicator", "()B", "GetGetCapkIndicatorHandler")]
			get {
				const string __id = "getCapkIndicator.()B";
			
				try {
					// Returns Java's signed byte as is; no range check or conversion is applied.
					return _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvCapk']/method[@name='setCapkIndicator' and count(parameter)=1 and parameter[1][@type='byte']]"
			[Register ("setCapkIndicator", "(B)V", "GetSetCapkIndicator_BHandler")]
			set {
				const string __id = "setCapkIndicator.(B)V";
			
				// The byte goes straight into a stack slot without creating a local reference, so
				// the finally block has nothing to release.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for getCheckSum, filled on first use like the byte callbacks.
		/// </summary>
		static Delegate cb_getCheckSum;
#pragma warning disable 0169
		static Delegate GetGetCheckSumHandler ()
		{
			if (cb_getCheckSum == null) {
				cb_getCheckSum = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCheckSum);
			}
			return cb_getCheckSum;
		}

		/// <summary>
		/// Returns a new Java string local reference built from the managed value, which Java takes
		/// as the method's result.
		/// </summary>
		static IntPtr n_GetCheckSum (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvCapk __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvCapk> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.CheckSum);
		}
#pragma warning restore 0169

		static Delegate cb_setCheckSum_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetCheckSum_Ljava_lang_String_Handler ()
		{
			if (cb_setCheckSum_Ljava_lang_String_ == null) {
				cb_setCheckSum_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetCheckSum_Ljava_lang_String_);
			}
			return cb_setCheckSum_Ljava_lang_String_;
		}

		/// <summary>
		/// Java passes its string as a reference it still owns.
		/// </summary>
		static void n_SetCheckSum_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvCapk __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvCapk> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer copies the text without deleting native_p0, because that reference
			// belongs to the Java caller.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.CheckSum = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Each read builds a new managed string from the Java result, so two reads return equal
		/// text but not the same instance.
		/// </summary>
		public virtual unsafe string CheckSum {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvCapk']/method[@name='getCheckSum' and count(parameter)=0]"
			[Register ("getCheckSum", "()Ljava/lang/String;", "GetGetCheckSumHandler")]
			get {
				const string __id = "getCheckSum.()Ljava/lang/String;";
			
				try {
					// TransferLocalRef makes GetString delete the local reference returned by Java
					// once the text is copied, so repeated reads do not pile up references.
					return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvCapk']/method[@name='setCheckSum' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setCheckSum", "(Ljava/lang/String;)V", "GetSetCheckSum_Ljava_lang_String_Handler")]
			set {
				const string __id = "setCheckSum.(Ljava/lang/String;)V";
			
				// The value becomes a Java string local reference that lives only for this call.
				IntPtr native_value = JNIEnv.NewString (value);
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Runs even if the Java setter throws, so the argument's reference is never
					// left behind.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		static Delegate cb_getExpDate;
#pragma warning disable 0169
		static Delegate GetGetExpDateHandler ()
		{
			if (cb_getExpDate == null) {
				cb_getExpDate = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetExpDate);
			}
			return cb_getExpDate;
		}

		/// <summary>
		/// Converts the managed ExpDate back into a Java string for a Java caller, as n_GetCheckSum
		/// does.
		/// </summary>
		static IntPtr n_GetExpDate (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvCapk __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvCapk> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ExpDate);
		}
#pragma warning restore 0169

		static Delegate cb_setExpDate_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetExpDate_Ljava_lang_String_Handler ()
		{
			if (cb_setExpDate_Ljava_lang_String_ == null) {
				cb_setExpDate_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetExpDate_Ljava_lang_String_);
			}
			return cb_setExpDate_Ljava_lang_String_;
		}

		static void n_SetExpDate_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvCapk __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvCapk> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java argument without taking ownership, then routes it through the
			// virtual setter.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ExpDate = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// String property backed by getExpDate and setExpDate. The text is passed through as is;
		/// no date parsing or validation happens here.
		/// </summary>
		public virtual unsafe string ExpDate {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvCapk']/method[@name='getExpDate' and count(parameter)=0]"
			[Register ("getExpDate", "()Ljava/lang/String;", "GetGetExpDateHandler")]
			get {
				const string __id = "getExpDate.()Ljava/lang/String;";
			
				try {
					// The returned local reference is released after copying, as in CheckSum.
					return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvCapk']/method[@name='setExpDate' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setExpDate", "(Ljava/lang/String;)V", "GetSetExpDate_Ljava_lang_String_Handler")]
			set {
				const string __id = "setExpDate.(Ljava/lang/String;)V";
			
				// The Java string for the new value is created here and deleted in the finally
				// block after the call.
				IntPtr native_value = JNIEnv.NewString (value);
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		static Delegate cb_getExponent;
#pragma warning disable 0169
		static Delegate GetGetExponentHandler ()
		{
			if (cb_getExponent == null) {
				cb_getExponent = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetExponent);
			}
			return cb_getExponent;
		}

		static IntPtr n_GetExponent (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvCapk __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvCapk> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the managed Exponent to Java as a new local string reference.
			return JNIEnv.NewString (__this.Exponent);
		}
#pragma warning restore 0169

		static Delegate cb_setExponent_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetExponent_Ljava_lang_String_Handler ()
		{
			if (cb_setExponent_Ljava_lang_String_ == null) {
				cb_setExponent_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetExponent_Ljava_lang_String_);
			}
			return cb_setExponent_Ljava_lang_String_;
		}

		static void n_SetExponent_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvCapk __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvCapk> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Exponent = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// String property backed by getExponent and setExponent. The text crosses JNI unchanged,
		/// with no numeric conversion.
		/// </summary>
		public virtual unsafe string Exponent {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvCapk']/method[@name='getExponent' and count(parameter)=0]"
			[Register ("getExponent", "()Ljava/lang/String;", "GetGetExponentHandler")]
			get {
				const string __id = "getExponent.()Ljava/lang/String;";
			
				try {
					// The local reference from Java is freed once the text is copied into the
					// managed string.
					return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvCapk']/method[@name='setExponent' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setExponent", "(Ljava/lang/String;)V", "GetSetExponent_Ljava_lang_String_Handler")]
			set {
				const string __id = "setExponent.(Ljava/lang/String;)V";
			
				// The new value is wrapped as a Java string for the single argument slot and freed
				// afterward.
				IntPtr native_value = JNIEnv.NewString (value);
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		static Delegate cb_getHashIndicator;
#pragma warning disable 0169
		static Delegate GetGetHashIndicatorHandler ()
		{
			if (cb_getHashIndicator == null) {
				cb_getHashIndicator = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_B) n_GetHashIndicator);
			}
			return cb_getHashIndicator;
		}

		/// <summary>
		/// Called from Java; returns the byte from the virtual HashIndicator property, so a
		/// subclass override is honoured.
		/// </summary>
		static sbyte n_GetHashIndicator (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvCapk __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvCapk> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HashIndicator;
		}
#pragma warning restore 0169

		static Delegate cb_setHashIndicator_B;
#pragma warning disable 0169
		static Delegate GetSetHashIndicator_BHandler ()
		{
			if (cb_setHashIndicator_B == null) {
				cb_setHashIndicator_B = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPB_V) n_SetHashIndicator_B);
			}
			return cb_setHashIndicator_B;
		}

		static void n_SetHashIndicator_B (IntPtr jnienv, IntPtr native__this, sbyte p0)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvCapk __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvCapk> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.HashIndicator = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Signed byte property backed by getHashIndicator and setHashIndicator, with the same JNI
		/// round trip as CapkIndicator.
		/// </summary>
		public virtual unsafe sbyte HashIndicator {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvCapk']/method[@name='getHashIndicator' and count(parameter)=0]"
			[Register ("getHashIndicator", "()B", "GetGetHashIndicatorHandler")]
			get {
				const string __id = "getHashIndicator.()B";
			
				try {
					// The Java byte is returned without conversion; values above 127 unsigned read
					// as negative.
					return _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvCapk']/method[@name='setHashIndicator' and count(parameter)=1 and parameter[1][@type='byte']]"
			[Register ("setHashIndicator", "(B)V", "GetSetHashIndicator_BHandler")]
			set {
				const string __id = "setHashIndicator.(B)V";
			
				// One stack slot holds the byte; no reference needs cleanup.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		static Delegate cb_getKeyID;
#pragma warning disable 0169
		static Delegate GetGetKeyIDHandler ()
		{
			if (cb_getKeyID == null) {
				cb_getKeyID = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_B) n_GetKeyID);
			}
			return cb_getKeyID;
		}

		/// <summary>
		/// Called from Java; returns the byte from the virtual KeyID property.
		/// </summary>
		static sbyte n_GetKeyID (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvCapk __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvCapk> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.KeyID;
		}
#pragma warning restore 0169

		static Delegate cb_setKeyID_B;
#pragma warning disable 0169
		static Delegate GetSetKeyID_BHandler ()
		{
			if (cb_setKeyID_B == null) {
				cb_setKeyID_B = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPB_V) n_SetKeyID_B);
			}
			return cb_setKeyID_B;
		}

		static void n_SetKeyID_B (IntPtr jnienv, IntPtr native__this, sbyte p0)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvCapk __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvCapk> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.KeyID = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Signed byte property backed by getKeyID and setKeyID, following the same pattern as the
		/// other byte properties.
		/// </summary>
		public virtual unsafe sbyte KeyID {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvCapk']/method[@name='getKeyID' and count(parameter)=0]"
			[Register ("getKeyID", "()B", "GetGetKeyIDHandler")]
			get {
				const string __id = "getKeyID.()B";
			
				try {
					// Java's signed byte is returned unchanged.
					return _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvCapk']/method[@name='setKeyID' and count(parameter)=1 and parameter[1][@type='byte']]"
			[Register ("setKeyID", "(B)V", "GetSetKeyID_BHandler")]
			set {
				const string __id = "setKeyID.(B)V";
			
				// The byte goes straight into the single argument slot.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		static Delegate cb_getModul;
#pragma warning disable 0169
		static Delegate GetGetModulHandler ()
		{
			if (cb_getModul == null) {
				cb_getModul = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetModul);
			}
			return cb_getModul;
		}

		static IntPtr n_GetModul (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvCapk __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvCapk> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the managed Modul as a new Java string for the Java caller.
			return JNIEnv.NewString (__this.Modul);
		}
#pragma warning restore 0169

		static Delegate cb_setModul_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetModul_Ljava_lang_String_Handler ()
		{
			if (cb_setModul_Ljava_lang_String_ == null) {
				cb_setModul_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetModul_Ljava_lang_String_);
			}
			return cb_setModul_Ljava_lang_String_;
		}

		static void n_SetModul_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvCapk __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvCapk> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Modul = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// String property backed by getModul and setModul. Only text crosses JNI here; no parsing
		/// of the value happens in this class.
		/// </summary>
		public virtual unsafe string Modul {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvCapk']/method[@name='getModul' and count(parameter)=0]"
			[Register ("getModul", "()Ljava/lang/String;", "GetGetModulHandler")]
			get {
				const string __id = "getModul.()Ljava/lang/String;";
			
				try {
					// Frees the Java result's local reference after the text is copied.
					return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvCapk']/method[@name='setModul' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setModul", "(Ljava/lang/String;)V", "GetSetModul_Ljava_lang_String_Handler")]
			set {
				const string __id = "setModul.(Ljava/lang/String;)V";
			
				// The Java string for the new value exists only for the setter call and is deleted
				// in finally.
				IntPtr native_value = JNIEnv.NewString (value);
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		static Delegate cb_getRID;
#pragma warning disable 0169
		static Delegate GetGetRIDHandler ()
		{
			if (cb_getRID == null) {
				cb_getRID = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetRID);
			}
			return cb_getRID;
		}

		static IntPtr n_GetRID (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvCapk __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvCapk> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the managed RID to Java as a new local string reference.
			return JNIEnv.NewString (__this.RID);
		}
#pragma warning restore 0169

		static Delegate cb_setRID_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetRID_Ljava_lang_String_Handler ()
		{
			if (cb_setRID_Ljava_lang_String_ == null) {
				cb_setRID_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetRID_Ljava_lang_String_);
			}
			return cb_setRID_Ljava_lang_String_;
		}

		static void n_SetRID_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvCapk __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvCapk> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Forwards the copied string through the virtual RID setter.
			__this.RID = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// String property backed by getRID and setRID, using the same conversions and reference
		/// cleanup as the other string properties.
		/// </summary>
		public virtual unsafe string RID {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvCapk']/method[@name='getRID' and count(parameter)=0]"
			[Register ("getRID", "()Ljava/lang/String;", "GetGetRIDHandler")]
			get {
				const string __id = "getRID.()Ljava/lang/String;";
			
				try {
					// TransferLocalRef releases the reference returned by getRID once the managed
					// string is built.
					return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvCapk']/method[@name='setRID' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setRID", "(Ljava/lang/String;)V", "GetSetRID_Ljava_lang_String_Handler")]
			set {
				const string __id = "setRID.(Ljava/lang/String;)V";
			
				IntPtr native_value = JNIEnv.NewString (value);
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Releases the argument's local reference even when setRID throws.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

	}
}
