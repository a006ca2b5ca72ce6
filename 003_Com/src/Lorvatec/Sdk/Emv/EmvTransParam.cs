/*
 * Exposes a Java object that holds a set of string and byte settings, so managed code can read and
 * write them. Each property getter and setter forwards through JNI to the matching Java get/set
 * method, and DateToStr forwards to a static Java method. All of these calls resolve through the
 * shared _members table, which is keyed by the Java class name. Calls also run the other way. Each
 * accessor's Register attribute names a handler, and that handler lazily builds a cached delegate
 * around an n_ method. Java invokes the n_ method when a managed subclass overrides the property.
 * String values cross as JNI local references that are released after use, while byte values cross
 * as sbyte with no conversion.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Lorvatec.Sdk.Emv
{
	/// <summary>
	/// Binds this managed type to the Java class at the given JNI path. DoNotGenerateAcw means no
	/// Java wrapper class is produced for this type, so the existing Java class is used directly.
	/// </summary>
	[global::Android.Runtime.Register ("com/lorvatec/sdk/emv/EmvTransParam", DoNotGenerateAcw=true)]
	public class EmvTransParam : global::Java.Lang.Object {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvTransParam']/method[@name='DateToStr' and count(parameter)=2 and parameter[1][@type='java.util.Date'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("DateToStr", "(Ljava/util/Date;Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string DateToStr (global::Java.Util.Date p0, string p1)
		{
			// The managed string is turned into a JNI local reference before the try, so the
			// finally below only ever releases a reference that was actually created.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				// Two argument slots on the stack, in the order of the Java signature: the Date
				// first, then the String.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null Date is passed to Java as a null reference instead of being dereferenced.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				// The key joins the method name and its JNI signature, here two parameters (Date,
				// String) returning String. The static side of the table uses it to find the Java
				// method.
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("DateToStr.(Ljava/util/Date;Ljava/lang/String;)Ljava/lang/String;", __args);
				// TransferLocalRef makes GetString delete the returned local reference after
				// copying its characters. A null Java result comes back as null.
				return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Releasing the argument's local reference here stops repeated calls from filling
				// the JNI local reference table.
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps the managed Date wrapper reachable until the Java call has returned, so
				// its handle stays valid for the whole call.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// One lookup table for this Java class, shared by all instances and by the static method.
		/// Every JNI call in this class resolves its Java method through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/lorvatec/sdk/emv/EmvTransParam", typeof (EmvTransParam));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Using member 'IJavaPeerable.JniPeerMembers.Constructor.LaunchJIT(...)' which has 'RequiresUnreferencedCodeAttribute' can break functionality when trimming application code.", Justification = "Warning appears to be wrong; analysis doesn't see Type.GetType(string,Boolean)'s DynamicallyAccessedMembers.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:Using member 'Android.Runtime.JavaObject.JniPeerMembers virtual property' which has 'RequiresDynamicCodeAttribute' can break functionality when AOT compiling.", Justification = "Since this is an Android.Runtime.IJavaObject and not an Android.Runtime.IJavaPeerableWithDynamicInvoker, the code is JIT compiled. See https://github.com/dotnet/runtime/blob/c36a42dfccdcb270e8b01100394c4a1099c4ac61/docs/design/features/dynamic-java-bindings-interface-implementation.md?plain=1#L93-L94")]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Handing this table to the base class makes inherited Java.Lang.Object members
			// resolve against this Java class.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// JNI handle of the Java class, taken from the same table. Together with
			// ThresholdType, it tells the runtime which peer type declares these bindings.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// Managed type the table was registered with, which is EmvTransParam itself.
			get { return _members.ManagedPeerType; }
		}

		internal static IntPtr class_ref {
			get {
				// Same Java class handle as ThresholdClass, exposed as a static for internal
				// callers.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Wraps an existing Java object instead of creating one. The ownership flag tells the base
		/// whether it takes over the passed reference or only copies it.
		/// </summary>
		protected EmvTransParam (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached delegate for the Java-to-managed getAmountAuth callback. It stays null until a
		/// handler is first requested.
		/// </summary>
		static Delegate cb_getAmountAuth;
#pragma warning disable 0169
		/// <summary>
		/// The runtime finds this method by the name given in the getter's Register attribute, so
		/// renaming it breaks the override path. Concurrent first calls may each build a delegate,
		/// and either one wraps the same method.
		/// </summary>
		static Delegate GetGetAmountAuthHandler ()
		{
			// CreateDelegate wraps n_GetAmountAuth with the runtime's exception handling for JNI
			// callbacks before it is cached.
			if (cb_getAmountAuth == null)
				cb_getAmountAuth = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAmountAuth);
			return cb_getAmountAuth;
		}

		/// <summary>
		/// Entered from Java with the raw JNI environment and the Java object's reference. The
		/// _PP_L shape means two pointers come in and one object reference goes out.
		/// </summary>
		static IntPtr n_GetAmountAuth (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the reference still belongs to the JNI caller.
			// GetObject finds or creates the managed peer, and reading the property then runs any
			// managed override.
			global::Com.Lorvatec.Sdk.Emv.EmvTransParam __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvTransParam> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The result goes back to Java as a new local reference, which the JVM frees when this
			// native call returns.
			return JNIEnv.NewString (__this.AmountAuth);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the setAmountAuth callback, filled on first request like the
		/// getter's.
		/// </summary>
		static Delegate cb_setAmountAuth_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetAmountAuth_Ljava_lang_String_Handler ()
		{
			if (cb_setAmountAuth_Ljava_lang_String_ == null)
				cb_setAmountAuth_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetAmountAuth_Ljava_lang_String_);
			return cb_setAmountAuth_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed setter. The _PPL_V shape takes the environment, this and one object
		/// reference, and returns nothing.
		/// </summary>
		static void n_SetAmountAuth_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvTransParam __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvTransParam> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Copies the Java string without taking over its reference. A null reference gives
			// null.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Assigning through the virtual property sends the value to the managed override.
			__this.AmountAuth = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// The value lives only in the Java object. Nothing is stored on the managed side, so each
		/// read makes a fresh JNI call and returns a new string.
		/// </summary>
		public virtual unsafe string AmountAuth {
			[global::Android.Runtime.Register ("getAmountAuth", "()Ljava/lang/String;", "GetGetAmountAuthHandler")]
			get {
				// Method name plus JNI signature: no parameters, returns String.
				const string __id = "getAmountAuth.()Ljava/lang/String;";

				// No argument array is passed because the Java getter takes none.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Frees the local reference after copying. The '!' only silences the nullability
				// check, so a null Java value still returns null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
			[global::Android.Runtime.Register ("setAmountAuth", "(Ljava/lang/String;)V", "GetSetAmountAuth_Ljava_lang_String_Handler")]
			set {
				const string __id = "setAmountAuth.(Ljava/lang/String;)V";
				// The string must become a Java reference before the call. The finally frees it
				// even when the Java setter throws.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					// Virtual dispatch reaches any Java-side override of setAmountAuth.
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached delegate for getAmountOther. It follows the same callback pattern as AmountAuth.
		/// </summary>
		static Delegate cb_getAmountOther;
#pragma warning disable 0169
		static Delegate GetGetAmountOtherHandler ()
		{
			if (cb_getAmountOther == null)
				cb_getAmountOther = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAmountOther);
			return cb_getAmountOther;
		}

		/// <summary>
		/// Returns the managed property's value to Java as a new local string reference.
		/// </summary>
		static IntPtr n_GetAmountOther (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvTransParam __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvTransParam> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.AmountOther);
		}
#pragma warning restore 0169

		static Delegate cb_setAmountOther_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetAmountOther_Ljava_lang_String_Handler ()
		{
			if (cb_setAmountOther_Ljava_lang_String_ == null)
				cb_setAmountOther_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetAmountOther_Ljava_lang_String_);
			return cb_setAmountOther_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the incoming Java string and assigns it through the managed property.
		/// </summary>
		static void n_SetAmountOther_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvTransParam __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvTransParam> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AmountOther = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// String property forwarded to getAmountOther and setAmountOther, with the same reference
		/// handling as AmountAuth.
		/// </summary>
		public virtual unsafe string AmountOther {
			[global::Android.Runtime.Register ("getAmountOther", "()Ljava/lang/String;", "GetGetAmountOtherHandler")]
			get {
				const string __id = "getAmountOther.()Ljava/lang/String;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
			[global::Android.Runtime.Register ("setAmountOther", "(Ljava/lang/String;)V", "GetSetAmountOther_Ljava_lang_String_Handler")]
			set {
				const string __id = "setAmountOther.(Ljava/lang/String;)V";
				// Local reference for the new value. It is released in the finally below.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached getter delegate for a byte property. The _PP_B shape returns a Java byte, which
		/// is an sbyte here.
		/// </summary>
		static Delegate cb_getIsForceOnline;
#pragma warning disable 0169
		static Delegate GetGetIsForceOnlineHandler ()
		{
			if (cb_getIsForceOnline == null)
				cb_getIsForceOnline = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_B) n_GetIsForceOnline);
			return cb_getIsForceOnline;
		}

		/// <summary>
		/// Returns a primitive, so no JNI reference is created for Java to free.
		/// </summary>
		static sbyte n_GetIsForceOnline (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvTransParam __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvTransParam> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsForceOnline;
		}
#pragma warning restore 0169

		static Delegate cb_setIsForceOnline_B;
#pragma warning disable 0169
		static Delegate GetSetIsForceOnline_BHandler ()
		{
			if (cb_setIsForceOnline_B == null)
				cb_setIsForceOnline_B = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPB_V) n_SetIsForceOnline_B);
			return cb_setIsForceOnline_B;
		}

		/// <summary>
		/// The byte arrives by value, so nothing is copied or released.
		/// </summary>
		static void n_SetIsForceOnline_B (IntPtr jnienv, IntPtr native__this, sbyte p0)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvTransParam __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvTransParam> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.IsForceOnline = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Java byte maps to sbyte, so values range from -128 to 127. A byte Java stores as 0xFF
		/// reads here as -1.
		/// </summary>
		public virtual unsafe sbyte IsForceOnline {
			[global::Android.Runtime.Register ("getIsForceOnline", "()B", "GetGetIsForceOnlineHandler")]
			get {
				const string __id = "getIsForceOnline.()B";

				// A primitive result leaves no local reference to release, unlike the string
				// getters.
				var __rm = _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
				return __rm;
			}
			[global::Android.Runtime.Register ("setIsForceOnline", "(B)V", "GetSetIsForceOnline_BHandler")]
			set {
				const string __id = "setIsForceOnline.(B)V";
				// No try/finally is needed here, because a byte argument allocates no JNI
				// reference.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Cached getter delegate for getIsSimpleFlow. It follows the same byte pattern as
		/// IsForceOnline.
		/// </summary>
		static Delegate cb_getIsSimpleFlow;
#pragma warning disable 0169
		static Delegate GetGetIsSimpleFlowHandler ()
		{
			if (cb_getIsSimpleFlow == null)
				cb_getIsSimpleFlow = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_B) n_GetIsSimpleFlow);
			return cb_getIsSimpleFlow;
		}

		static sbyte n_GetIsSimpleFlow (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvTransParam __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvTransParam> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsSimpleFlow;
		}
#pragma warning restore 0169

		static Delegate cb_setIsSimpleFlow_B;
#pragma warning disable 0169
		static Delegate GetSetIsSimpleFlow_BHandler ()
		{
			if (cb_setIsSimpleFlow_B == null)
				cb_setIsSimpleFlow_B = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPB_V) n_SetIsSimpleFlow_B);
			return cb_setIsSimpleFlow_B;
		}

		/// <summary>
		/// Java-to-managed setter for the byte value, which is assigned as it arrives.
		/// </summary>
		static void n_SetIsSimpleFlow_B (IntPtr jnienv, IntPtr native__this, sbyte p0)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvTransParam __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvTransParam> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.IsSimpleFlow = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// sbyte property forwarded to getIsSimpleFlow and setIsSimpleFlow. The value is never
		/// converted on either side.
		/// </summary>
		public virtual unsafe sbyte IsSimpleFlow {
			[global::Android.Runtime.Register ("getIsSimpleFlow", "()B", "GetGetIsSimpleFlowHandler")]
			get {
				const string __id = "getIsSimpleFlow.()B";

				var __rm = _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
				return __rm;
			}
			[global::Android.Runtime.Register ("setIsSimpleFlow", "(B)V", "GetSetIsSimpleFlow_BHandler")]
			set {
				const string __id = "setIsSimpleFlow.(B)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Cached getter delegate for getReaderTTQ, a string-valued property.
		/// </summary>
		static Delegate cb_getReaderTTQ;
#pragma warning disable 0169
		static Delegate GetGetReaderTTQHandler ()
		{
			if (cb_getReaderTTQ == null)
				cb_getReaderTTQ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetReaderTTQ);
			return cb_getReaderTTQ;
		}

		static IntPtr n_GetReaderTTQ (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvTransParam __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvTransParam> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.ReaderTTQ);
		}
#pragma warning restore 0169

		static Delegate cb_setReaderTTQ_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetReaderTTQ_Ljava_lang_String_Handler ()
		{
			if (cb_setReaderTTQ_Ljava_lang_String_ == null)
				cb_setReaderTTQ_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetReaderTTQ_Ljava_lang_String_);
			return cb_setReaderTTQ_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the incoming Java string and assigns it through the managed property.
		/// </summary>
		static void n_SetReaderTTQ_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvTransParam __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvTransParam> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ReaderTTQ = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// String property forwarded to getReaderTTQ and setReaderTTQ. Each read returns a new
		/// managed string copy.
		/// </summary>
		public virtual unsafe string ReaderTTQ {
			[global::Android.Runtime.Register ("getReaderTTQ", "()Ljava/lang/String;", "GetGetReaderTTQHandler")]
			get {
				const string __id = "getReaderTTQ.()Ljava/lang/String;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
			[global::Android.Runtime.Register ("setReaderTTQ", "(Ljava/lang/String;)V", "GetSetReaderTTQ_Ljava_lang_String_Handler")]
			set {
				const string __id = "setReaderTTQ.(Ljava/lang/String;)V";
				// Local reference released in the finally, whether or not the Java setter throws.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached getter delegate for getTerminalSupportIndicator, a byte-valued property.
		/// </summary>
		static Delegate cb_getTerminalSupportIndicator;
#pragma warning disable 0169
		static Delegate GetGetTerminalSupportIndicatorHandler ()
		{
			if (cb_getTerminalSupportIndicator == null)
				cb_getTerminalSupportIndicator = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_B) n_GetTerminalSupportIndicator);
			return cb_getTerminalSupportIndicator;
		}

		static sbyte n_GetTerminalSupportIndicator (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvTransParam __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvTransParam> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.TerminalSupportIndicator;
		}
#pragma warning restore 0169

		static Delegate cb_setTerminalSupportIndicator_B;
#pragma warning disable 0169
		static Delegate GetSetTerminalSupportIndicator_BHandler ()
		{
			if (cb_setTerminalSupportIndicator_B == null)
				cb_setTerminalSupportIndicator_B = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPB_V) n_SetTerminalSupportIndicator_B);
			return cb_setTerminalSupportIndicator_B;
		}

		/// <summary>
		/// Assigns the byte from Java through the managed property.
		/// </summary>
		static void n_SetTerminalSupportIndicator_B (IntPtr jnienv, IntPtr native__this, sbyte p0)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvTransParam __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvTransParam> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.TerminalSupportIndicator = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// sbyte property forwarded to getTerminalSupportIndicator and setTerminalSupportIndicator.
		/// </summary>
		public virtual unsafe sbyte TerminalSupportIndicator {
			[global::Android.Runtime.Register ("getTerminalSupportIndicator", "()B", "GetGetTerminalSupportIndicatorHandler")]
			get {
				const string __id = "getTerminalSupportIndicator.()B";

				var __rm = _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
				return __rm;
			}
			[global::Android.Runtime.Register ("setTerminalSupportIndicator", "(B)V", "GetSetTerminalSupportIndicator_BHandler")]
			set {
				const string __id = "setTerminalSupportIndicator.(B)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Cached getter delegate for getTransDate. On the Java side this value is a String, not a
		/// Date.
		/// </summary>
		static Delegate cb_getTransDate;
#pragma warning disable 0169
		static Delegate GetGetTransDateHandler ()
		{
			if (cb_getTransDate == null)
				cb_getTransDate = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetTransDate);
			return cb_getTransDate;
		}

		static IntPtr n_GetTransDate (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvTransParam __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvTransParam> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.TransDate);
		}
#pragma warning restore 0169

		static Delegate cb_setTransDate_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetTransDate_Ljava_lang_String_Handler ()
		{
			if (cb_setTransDate_Ljava_lang_String_ == null)
				cb_setTransDate_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetTransDate_Ljava_lang_String_);
			return cb_setTransDate_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the incoming Java string and assigns it through the managed property.
		/// </summary>
		static void n_SetTransDate_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvTransParam __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvTransParam> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.TransDate = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// String property forwarded to getTransDate and setTransDate. No format is checked on the
		/// managed side.
		/// </summary>
		public virtual unsafe string TransDate {
			[global::Android.Runtime.Register ("getTransDate", "()Ljava/lang/String;", "GetGetTransDateHandler")]
			get {
				const string __id = "getTransDate.()Ljava/lang/String;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
			[global::Android.Runtime.Register ("setTransDate", "(Ljava/lang/String;)V", "GetSetTransDate_Ljava_lang_String_Handler")]
			set {
				const string __id = "setTransDate.(Ljava/lang/String;)V";
				// Local reference released in the finally after the Java call.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached getter delegate for getTransKernalType, a byte-valued property.
		/// </summary>
		static Delegate cb_getTransKernalType;
#pragma warning disable 0169
		static Delegate GetGetTransKernalTypeHandler ()
		{
			if (cb_getTransKernalType == null)
				cb_getTransKernalType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_B) n_GetTransKernalType);
			return cb_getTransKernalType;
		}

		static sbyte n_GetTransKernalType (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvTransParam __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvTransParam> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.TransKernalType;
		}
#pragma warning restore 0169

		static Delegate cb_setTransKernalType_B;
#pragma warning disable 0169
		static Delegate GetSetTransKernalType_BHandler ()
		{
			if (cb_setTransKernalType_B == null)
				cb_setTransKernalType_B = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPB_V) n_SetTransKernalType_B);
			return cb_setTransKernalType_B;
		}

		/// <summary>
		/// Assigns the byte from Java through the managed property.
		/// </summary>
		static void n_SetTransKernalType_B (IntPtr jnienv, IntPtr native__this, sbyte p0)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvTransParam __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvTransParam> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.TransKernalType = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// sbyte property forwarded to getTransKernalType and setTransKernalType.
		/// </summary>
		public virtual unsafe sbyte TransKernalType {
			[global::Android.Runtime.Register ("getTransKernalType", "()B", "GetGetTransKernalTypeHandler")]
			get {
				const string __id = "getTransKernalType.()B";

				var __rm = _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
				return __rm;
			}
			[global::Android.Runtime.Register ("setTransKernalType", "(B)V", "GetSetTransKernalType_BHandler")]
			set {
				const string __id = "setTransKernalType.(B)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Cached getter delegate for getTransNo. The number is held as a Java String.
		/// </summary>
		static Delegate cb_getTransNo;
#pragma warning disable 0169
		static Delegate GetGetTransNoHandler ()
		{
			if (cb_getTransNo == null)
				cb_getTransNo = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetTransNo);
			return cb_getTransNo;
		}

		static IntPtr n_GetTransNo (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvTransParam __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvTransParam> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.TransNo);
		}
#pragma warning restore 0169

		static Delegate cb_setTransNo_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetTransNo_Ljava_lang_String_Handler ()
		{
			if (cb_setTransNo_Ljava_lang_String_ == null)
				cb_setTransNo_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetTransNo_Ljava_lang_String_);
			return cb_setTransNo_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the incoming Java string and assigns it through the managed property.
		/// </summary>
		static void n_SetTransNo_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvTransParam __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvTransParam> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.TransNo = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// String property forwarded to getTransNo and setTransNo. A null value read from Java
		/// comes back as null.
		/// </summary>
		public virtual unsafe string TransNo {
			[global::Android.Runtime.Register ("getTransNo", "()Ljava/lang/String;", "GetGetTransNoHandler")]
			get {
				const string __id = "getTransNo.()Ljava/lang/String;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
			[global::Android.Runtime.Register ("setTransNo", "(Ljava/lang/String;)V", "GetSetTransNo_Ljava_lang_String_Handler")]
			set {
				const string __id = "setTransNo.(Ljava/lang/String;)V";
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached getter delegate for getTransTime, a string-valued property.
		/// </summary>
		static Delegate cb_getTransTime;
#pragma warning disable 0169
		static Delegate GetGetTransTimeHandler ()
		{
			if (cb_getTransTime == null)
				cb_getTransTime = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetTransTime);
			return cb_getTransTime;
		}

		static IntPtr n_GetTransTime (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvTransParam __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvTransParam> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.TransTime);
		}
#pragma warning restore 0169

		static Delegate cb_setTransTime_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetTransTime_Ljava_lang_String_Handler ()
		{
			if (cb_setTransTime_Ljava_lang_String_ == null)
				cb_setTransTime_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetTransTime_Ljava_lang_String_);
			return cb_setTransTime_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the incoming Java string and assigns it through the managed property.
		/// </summary>
		static void n_SetTransTime_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvTransParam __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvTransParam> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.TransTime = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// String property forwarded to getTransTime and setTransTime.
		/// </summary>
		public virtual unsafe string TransTime {
			[global::Android.Runtime.Register ("getTransTime", "()Ljava/lang/String;", "GetGetTransTimeHandler")]
			get {
				const string __id = "getTransTime.()Ljava/lang/String;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
			[global::Android.Runtime.Register ("setTransTime", "(Ljava/lang/String;)V", "GetSetTransTime_Ljava_lang_String_Handler")]
			set {
				const string __id = "setTransTime.(Ljava/lang/String;)V";
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached getter delegate for getTransType, the last byte-valued property.
		/// </summary>
		static Delegate cb_getTransType;
#pragma warning disable 0169
		static Delegate GetGetTransTypeHandler ()
		{
			if (cb_getTransType == null)
				cb_getTransType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_B) n_GetTransType);
			return cb_getTransType;
		}

		static sbyte n_GetTransType (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvTransParam __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvTransParam> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.TransType;
		}
#pragma warning restore 0169

		static Delegate cb_setTransType_B;
#pragma warning disable 0169
		static Delegate GetSetTransType_BHandler ()
		{
			if (cb_setTransType_B == null)
				cb_setTransType_B = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPB_V) n_SetTransType_B);
			return cb_setTransType_B;
		}

		/// <summary>
		/// Assigns the byte from Java through the managed property.
		/// </summary>
		static void n_SetTransType_B (IntPtr jnienv, IntPtr native__this, sbyte p0)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvTransParam __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvTransParam> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.TransType = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// sbyte property forwarded to getTransType and setTransType.
		/// </summary>
		public virtual unsafe sbyte TransType {
			[global::Android.Runtime.Register ("getTransType", "()B", "GetGetTransTypeHandler")]
			get {
				const string __id = "getTransType.()B";

				var __rm = _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
				return __rm;
			}
			[global::Android.Runtime.Register ("setTransType", "(B)V", "GetSetTransType_BHandler")]
			set {
				const string __id = "setTransType.(B)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Creates a new Java object through its no-argument constructor. The base first receives
		/// IntPtr.Zero. If a handle is already attached when the base returns, the Java side
		/// started this construction, and the early return avoids creating a second Java object.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe EmvTransParam () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (base.Handle != IntPtr.Zero)
				return;

			// The bare JNI signature of the no-argument constructor, used as the key for both
			// creation steps.
			const string __id = "()V";

			try {
				// Uses GetType() rather than the declared type, so a managed subclass gets its own
				// Java counterpart allocated.
				var __o = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
				// Takes over the returned local reference and makes this peer the owner of the
				// handle.
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java no-argument constructor on the object allocated above. It must
				// follow SetHandle so the call has a target.
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

	}
}
