/*
 * Wraps one Java object so .NET code can read and write its settings as properties. Each property
 * accessor calls the matching Java getter or setter through the shared static _members table.
 * Strings cross as short-lived JNI local references; Java byte and int values cross as sbyte and
 * int. When a managed subclass overrides a member, Java reaches the override through the static
 * n_* callbacks; the Get*Handler methods named in each Register attribute build their delegates on
 * first use. A constructor must create or bind the Java object before any accessor runs, because
 * every call is made on that handle.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Lorvatec.Sdk.Emv
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']"
	[global::Android.Runtime.Register ("com/lorvatec/sdk/emv/EmvApp", DoNotGenerateAcw=true)]
	public class EmvApp : global::Java.Lang.Object
	{
		/// <summary>
		/// One table shared by every instance and every accessor in this class. It resolves the
		/// Java class from the registered JNI name and caches method and constructor IDs. The cache
		/// key is the "name.signature" string each member passes as __id, so each ID is looked up
		/// once and reused.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/lorvatec/sdk/emv/EmvApp", typeof (EmvApp));

		/// <summary>
		/// Raw JNI class handle taken from the cached peer type. It is not a new reference, so
		/// callers must not delete it. Its lifetime is that of _members.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Returning the static table lets the Java.Lang.Object base class and the Invoke* helpers
		/// find this class's cached IDs. A subclass with its own table would override this again.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The base Java.Lang.Object uses these two values to tell this class's own Java class and
		/// managed type apart from derived ones. Both read the same cached table as class_ref, so
		/// they always agree with it.
		/// </summary>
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
		/// Wraps a Java object that already exists, for example one returned from a Java call. With
		/// TransferLocalRef or TransferGlobalRef the wrapper takes over javaReference; with
		/// DoNotTransfer the caller keeps it and must release it.
		/// </summary>
		protected EmvApp (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/constructor[@name='EmvApp' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe EmvApp () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// JNI signature of the no-argument Java constructor, "()V". It is also the cache key
			// for the constructor ID in _members.
			const string __id = "()V";

			// A non-zero handle means a Java object is already bound to this managed instance, for
			// instance when Java constructed a subclass and is now activating its managed peer.
			// Creating a second Java object would leave one of them unbound, so the method returns
			// at once.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// StartCreateInstance gets the runtime type, not typeof(EmvApp), so a managed
				// subclass gets a Java object of its own Java type. It returns a local reference
				// to the new object.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				// SetHandle has to come before FinishCreateInstance, which works on this
				// instance's handle. TransferLocalRef lets the wrapper keep its own reference and
				// release the local one it was given.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Finishes the construction that StartCreateInstance began, using the same
				// signature. A null argument pointer matches the empty parameter list.
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

		[Register (".ctor", "(Ljava/lang/String;BBBIBILjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;BLjava/lang/String;BLjava/lang/String;)V", "")]
		public unsafe EmvApp (string p0, sbyte p1, sbyte p2, sbyte p3, int p4, sbyte p5, int p6, string p7, string p8, string p9, string p10, string p11, string p12, string p13, string p14, string p15, string p16, string p17, string p18, string p19, string p20, string p21, string p22, sbyte p23, string p24, sbyte p25, string p26) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Counting the types in the signature gives 27 slots. Slot 0 is a string; slots 1, 2,
			// 3 and 5 are bytes; slots 4 and 6 are ints; slots 7 through 22 are strings; slot 23
			// is a byte, 24 a string, 25 a byte and 26 a string. That makes 19 strings, 6 bytes
			// and 2 ints.
			const string __id = "(Ljava/lang/String;BBBIBILjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;BLjava/lang/String;BLjava/lang/String;)V";

			// Same early return as the no-argument constructor: a handle that is already bound
			// means Java construction has happened.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Each of the 19 string parameters becomes a new Java string local reference before
			// the call. The byte and int parameters need no conversion and are copied straight
			// into their slots below.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p7 = JNIEnv.NewString (p7);
			IntPtr native_p8 = JNIEnv.NewString (p8);
			IntPtr native_p9 = JNIEnv.NewString (p9);
			IntPtr native_p10 = JNIEnv.NewString (p10);
			IntPtr native_p11 = JNIEnv.NewString (p11);
			IntPtr native_p12 = JNIEnv.NewString (p12);
			IntPtr native_p13 = JNIEnv.NewString (p13);
			IntPtr native_p14 = JNIEnv.NewString (p14);
			IntPtr native_p15 = JNIEnv.NewString (p15);
			IntPtr native_p16 = JNIEnv.NewString (p16);
			IntPtr native_p17 = JNIEnv.NewString (p17);
			IntPtr native_p18 = JNIEnv.NewString (p18);
			IntPtr native_p19 = JNIEnv.NewString (p19);
			IntPtr native_p20 = JNIEnv.NewString (p20);
			IntPtr native_p21 = JNIEnv.NewString (p21);
			IntPtr native_p22 = JNIEnv.NewString (p22);
			IntPtr native_p24 = JNIEnv.NewString (p24);
			// This is the last string conversion. There are none for p1 to p6, p23 or p25, because
			// those are value types.
			IntPtr native_p26 = JNIEnv.NewString (p26);
			try {
				// One JniArgumentValue per Java parameter, in signature order. Each slot holds a
				// JNI jvalue of 8 bytes, so the buffer is 27 × 8 = 216 bytes of stack and is freed
				// when the method returns.
				JniArgumentValue* __args = stackalloc JniArgumentValue [27];
				// String slots take the native reference created above; byte and int slots take
				// the value itself. For example, p1 = -1 reaches Java as the byte 0xFF.
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				// Slots 4 and 6 carry Java ints with the full 32-bit range. The sbyte slots around
				// them hold only -128 to 127.
				__args [4] = new JniArgumentValue (p4);
				__args [5] = new JniArgumentValue (p5);
				__args [6] = new JniArgumentValue (p6);
				// Slots 7 to 22 are sixteen strings in a row. Swapping two of these arguments
				// would still compile and reach Java, but the values would land in the wrong
				// fields.
				__args [7] = new JniArgumentValue (native_p7);
				__args [8] = new JniArgumentValue (native_p8);
				__args [9] = new JniArgumentValue (native_p9);
				__args [10] = new JniArgumentValue (native_p10);
				__args [11] = new JniArgumentValue (native_p11);
				__args [12] = new JniArgumentValue (native_p12);
				__args [13] = new JniArgumentValue (native_p13);
				__args [14] = new JniArgumentValue (native_p14);
				__args [15] = new JniArgumentValue (native_p15);
				__args [16] = new JniArgumentValue (native_p16);
				__args [17] = new JniArgumentValue (native_p17);
				__args [18] = new JniArgumentValue (native_p18);
				__args [19] = new JniArgumentValue (native_p19);
				__args [20] = new JniArgumentValue (native_p20);
				__args [21] = new JniArgumentValue (native_p21);
				__args [22] = new JniArgumentValue (native_p22);
				// Slots 23 and 25 are bytes between string slots 22, 24 and 26. Their order has to
				// stay exactly as in the signature.
				__args [23] = new JniArgumentValue (p23);
				__args [24] = new JniArgumentValue (native_p24);
				__args [25] = new JniArgumentValue (p25);
				__args [26] = new JniArgumentValue (native_p26);
				// The same args buffer goes to both calls, so it must stay valid until
				// FinishCreateInstance returns. stackalloc memory lasts until this constructor
				// exits, which covers that.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				// As in the no-argument constructor, the handle is bound before the Java
				// construction is finished on it.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// The finally deletes all 19 local references whether the Java constructor
				// returned or threw. The Java object holds its own references to any strings it
				// kept, so deleting these leaves its fields intact.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p7);
				JNIEnv.DeleteLocalRef (native_p8);
				JNIEnv.DeleteLocalRef (native_p9);
				JNIEnv.DeleteLocalRef (native_p10);
				JNIEnv.DeleteLocalRef (native_p11);
				JNIEnv.DeleteLocalRef (native_p12);
				JNIEnv.DeleteLocalRef (native_p13);
				JNIEnv.DeleteLocalRef (native_p14);
				JNIEnv.DeleteLocalRef (native_p15);
				JNIEnv.DeleteLocalRef (native_p16);
				JNIEnv.DeleteLocalRef (native_p17);
				JNIEnv.DeleteLocalRef (native_p18);
				JNIEnv.DeleteLocalRef (native_p19);
				JNIEnv.DeleteLocalRef (native_p20);
				JNIEnv.DeleteLocalRef (native_p21);
				JNIEnv.DeleteLocalRef (native_p22);
				JNIEnv.DeleteLocalRef (native_p24);
				JNIEnv.DeleteLocalRef (native_p26);
			}
		}

		/// <summary>
		/// Delegate for Java calls to getAcquierId. It stays null until the runtime first asks for
		/// it through the handler below, then the same instance is reused for every later
		/// registration.
		/// </summary>
		static Delegate cb_getAcquierId;
		/// <summary>
		/// The getter's Register attribute names this method as its connector. The runtime calls it
		/// when registering native methods for a managed subclass that overrides AcquierId.
		/// JNINativeWrapper.CreateDelegate wraps n_GetAcquierId with exception handling so a
		/// managed exception does not unwind through JNI frames.
		/// </summary>
		static Delegate GetGetAcquierIdHandler ()
		{
			if (cb_getAcquierId == null)
				cb_getAcquierId = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetAcquierId));
			return cb_getAcquierId;
		}

		/// <summary>
		/// Entry point from Java. The this reference belongs to the JNI call frame, so it is
		/// wrapped without taking ownership. Reading the virtual property then reaches any managed
		/// override.
		/// </summary>
		static IntPtr n_GetAcquierId (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The .NET string becomes a new Java string local reference and is returned to the
			// Java caller. The JVM releases it with the native frame, so no delete follows.
			return JNIEnv.NewString (__this.AcquierId);
		}

		/// <summary>
		/// Setter counterpart of cb_getAcquierId, built and cached the same way. Its key carries
		/// the signature suffix because the Java setter takes a String.
		/// </summary>
		static Delegate cb_setAcquierId_Ljava_lang_String_;
		static Delegate GetSetAcquierId_Ljava_lang_String_Handler ()
		{
			if (cb_setAcquierId_Ljava_lang_String_ == null)
				cb_setAcquierId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetAcquierId_Ljava_lang_String_));
			return cb_setAcquierId_Ljava_lang_String_;
		}

		/// <summary>
		/// Java calls setAcquierId here on a managed subclass. Both the object and the string
		/// argument are borrowed from the Java caller, hence DoNotTransfer for each.
		/// </summary>
		static void n_SetAcquierId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java string is copied into a .NET string before assignment. After that the
			// managed value no longer depends on the JNI reference.
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AcquierId = p0;
		}

		/// <summary>
		/// Every get and set goes to the Java object; nothing is cached on the managed side. Two
		/// reads can therefore differ if Java code changed the value in between.
		/// </summary>
		public virtual unsafe string AcquierId {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getAcquierId' and count(parameter)=0]"
			[Register ("getAcquierId", "()Ljava/lang/String;", "GetGetAcquierIdHandler")]
			get {
				// Method name plus JNI signature: no parameters, String result. This is the key
				// under which _members caches the method ID after the first lookup.
				const string __id = "getAcquierId.()Ljava/lang/String;";
				try {
					 // When this is exactly EmvApp, InvokeVirtualObjectMethod makes a virtual JNI
					 // call. For a managed subclass it calls EmvApp's Java method non-virtually.
					 // An override that calls base then reaches the Java implementation instead of
					 // looping back through n_GetAcquierId.
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef lets GetString delete the returned local reference once its
					// characters are copied, so each read leaves no reference behind.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setAcquierId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setAcquierId", "(Ljava/lang/String;)V", "GetSetAcquierId_Ljava_lang_String_Handler")]
			set {
				// Void setter signature taking one String. The value reaches Java only through the
				// argument slot below.
				const string __id = "setAcquierId.(Ljava/lang/String;)V";
				// The Java string is created before the try so the finally always has a reference
				// to delete, even when the Java setter throws.
				IntPtr native_p0 = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// The Java field now holds its own reference to the string, so releasing this
					// local one does not clear the value that was set.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Cached callback delegate for getAid, created by the handler on first request and reused
		/// afterwards.
		/// </summary>
		static Delegate cb_getAid;
		/// <summary>
		/// Connector named in the Aid getter's Register attribute. It is used only when a managed
		/// type derives from EmvApp and the runtime registers its overrides.
		/// </summary>
		static Delegate GetGetAidHandler ()
		{
			if (cb_getAid == null)
				cb_getAid = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetAid));
			return cb_getAid;
		}

		/// <summary>
		/// Java-side entry for getAid on a managed subclass. It looks up the managed peer for the
		/// incoming reference and returns the property through a new Java string.
		/// </summary>
		static IntPtr n_GetAid (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Aid);
		}

		static Delegate cb_setAid_Ljava_lang_String_;
		static Delegate GetSetAid_Ljava_lang_String_Handler ()
		{
			if (cb_setAid_Ljava_lang_String_ == null)
				cb_setAid_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetAid_Ljava_lang_String_));
			return cb_setAid_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the borrowed Java string argument and passes it to the virtual Aid setter, so
		/// an override sees a plain .NET string.
		/// </summary>
		static void n_SetAid_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Aid = p0;
		}

		/// <summary>
		/// Aid is held as a string; this wrapper does no format or length check, so whatever Java
		/// accepts is stored.
		/// </summary>
		public virtual unsafe string Aid {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getAid' and count(parameter)=0]"
			[Register ("getAid", "()Ljava/lang/String;", "GetGetAidHandler")]
			get {
				// Key "getAid.()Ljava/lang/String;" is looked up once in _members and cached for
				// later reads.
				const string __id = "getAid.()Ljava/lang/String;";
				try {
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setAid' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setAid", "(Ljava/lang/String;)V", "GetSetAid_Ljava_lang_String_Handler")]
			set {
				const string __id = "setAid.(Ljava/lang/String;)V";
				// One local reference per assignment. It is released in the finally, so repeated
				// sets in a loop do not pile up references.
				IntPtr native_p0 = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Runs after the Java setter returns or throws.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Lazily built delegate for getClCVMLimit callbacks, shared by all instances.
		/// </summary>
		static Delegate cb_getClCVMLimit;
		static Delegate GetGetClCVMLimitHandler ()
		{
			if (cb_getClCVMLimit == null)
				cb_getClCVMLimit = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetClCVMLimit));
			return cb_getClCVMLimit;
		}

		/// <summary>
		/// Reads ClCVMLimit through the virtual property, so a managed override supplies the value
		/// Java receives.
		/// </summary>
		static IntPtr n_GetClCVMLimit (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ClCVMLimit);
		}

		static Delegate cb_setClCVMLimit_Ljava_lang_String_;
		static Delegate GetSetClCVMLimit_Ljava_lang_String_Handler ()
		{
			if (cb_setClCVMLimit_Ljava_lang_String_ == null)
				cb_setClCVMLimit_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetClCVMLimit_Ljava_lang_String_));
			return cb_setClCVMLimit_Ljava_lang_String_;
		}

		/// <summary>
		/// Java's setClCVMLimit reaches a managed override here. The string is copied out before
		/// assignment.
		/// </summary>
		static void n_SetClCVMLimit_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ClCVMLimit = p0;
		}

		/// <summary>
		/// Like the other Cl limits, this value crosses as a string rather than a number, unlike
		/// FloorLimit and Threshold, which are ints. Parsing and formatting are left to the caller
		/// and to the Java class.
		/// </summary>
		public virtual unsafe string ClCVMLimit {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getClCVMLimit' and count(parameter)=0]"
			[Register ("getClCVMLimit", "()Ljava/lang/String;", "GetGetClCVMLimitHandler")]
			get {
				const string __id = "getClCVMLimit.()Ljava/lang/String;";
				try {
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The result string is copied and its local reference is dropped in the same
					// call.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setClCVMLimit' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setClCVMLimit", "(Ljava/lang/String;)V", "GetSetClCVMLimit_Ljava_lang_String_Handler")]
			set {
				const string __id = "setClCVMLimit.(Ljava/lang/String;)V";
				// The Java string made from value is passed in slot 0 and deleted in the finally.
				IntPtr native_p0 = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Delegate cache for getClOfflineLimit, filled on the first handler call.
		/// </summary>
		static Delegate cb_getClOfflineLimit;
		static Delegate GetGetClOfflineLimitHandler ()
		{
			if (cb_getClOfflineLimit == null)
				cb_getClOfflineLimit = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetClOfflineLimit));
			return cb_getClOfflineLimit;
		}

		/// <summary>
		/// Java-to-managed getter path for ClOfflineLimit, with the caller's reference borrowed.
		/// </summary>
		static IntPtr n_GetClOfflineLimit (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ClOfflineLimit);
		}

		static Delegate cb_setClOfflineLimit_Ljava_lang_String_;
		static Delegate GetSetClOfflineLimit_Ljava_lang_String_Handler ()
		{
			if (cb_setClOfflineLimit_Ljava_lang_String_ == null)
				cb_setClOfflineLimit_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetClOfflineLimit_Ljava_lang_String_));
			return cb_setClOfflineLimit_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed setter path. Conversion happens before the property assignment so an
		/// override receives a .NET string.
		/// </summary>
		static void n_SetClOfflineLimit_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ClOfflineLimit = p0;
		}

		/// <summary>
		/// A string-typed limit; no numeric check happens on either side of this wrapper.
		/// </summary>
		public virtual unsafe string ClOfflineLimit {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getClOfflineLimit' and count(parameter)=0]"
			[Register ("getClOfflineLimit", "()Ljava/lang/String;", "GetGetClOfflineLimitHandler")]
			get {
				const string __id = "getClOfflineLimit.()Ljava/lang/String;";
				try {
					 // Virtual dispatch for EmvApp itself, non-virtual for a managed subclass, as
					 // with the other getters.
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setClOfflineLimit' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setClOfflineLimit", "(Ljava/lang/String;)V", "GetSetClOfflineLimit_Ljava_lang_String_Handler")]
			set {
				const string __id = "setClOfflineLimit.(Ljava/lang/String;)V";
				// The argument local reference lives only for the duration of the setter call.
				IntPtr native_p0 = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Delegate cache for getClTransLimit callbacks.
		/// </summary>
		static Delegate cb_getClTransLimit;
		static Delegate GetGetClTransLimitHandler ()
		{
			if (cb_getClTransLimit == null)
				cb_getClTransLimit = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetClTransLimit));
			return cb_getClTransLimit;
		}

		/// <summary>
		/// Returns ClTransLimit to Java as a new string reference that the JVM releases with the
		/// native frame.
		/// </summary>
		static IntPtr n_GetClTransLimit (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ClTransLimit);
		}

		static Delegate cb_setClTransLimit_Ljava_lang_String_;
		static Delegate GetSetClTransLimit_Ljava_lang_String_Handler ()
		{
			if (cb_setClTransLimit_Ljava_lang_String_ == null)
				cb_setClTransLimit_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetClTransLimit_Ljava_lang_String_));
			return cb_setClTransLimit_Ljava_lang_String_;
		}

		/// <summary>
		/// Borrowed object and argument references, converted and then assigned through the
		/// property.
		/// </summary>
		static void n_SetClTransLimit_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ClTransLimit = p0;
		}

		/// <summary>
		/// Third of the string-typed Cl limits; each is read and written independently, and no
		/// relation between them is enforced here.
		/// </summary>
		public virtual unsafe string ClTransLimit {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getClTransLimit' and count(parameter)=0]"
			[Register ("getClTransLimit", "()Ljava/lang/String;", "GetGetClTransLimitHandler")]
			get {
				const string __id = "getClTransLimit.()Ljava/lang/String;";
				try {
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setClTransLimit' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setClTransLimit", "(Ljava/lang/String;)V", "GetSetClTransLimit_Ljava_lang_String_Handler")]
			set {
				const string __id = "setClTransLimit.(Ljava/lang/String;)V";
				// Created outside the try so the finally can always delete it.
				IntPtr native_p0 = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Delegate cache for getEcTTLVal callbacks.
		/// </summary>
		static Delegate cb_getEcTTLVal;
		static Delegate GetGetEcTTLValHandler ()
		{
			if (cb_getEcTTLVal == null)
				cb_getEcTTLVal = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetEcTTLVal));
			return cb_getEcTTLVal;
		}

		/// <summary>
		/// Callback path for EcTTLVal getter overrides.
		/// </summary>
		static IntPtr n_GetEcTTLVal (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.EcTTLVal);
		}

		static Delegate cb_setEcTTLVal_Ljava_lang_String_;
		static Delegate GetSetEcTTLVal_Ljava_lang_String_Handler ()
		{
			if (cb_setEcTTLVal_Ljava_lang_String_ == null)
				cb_setEcTTLVal_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetEcTTLVal_Ljava_lang_String_));
			return cb_setEcTTLVal_Ljava_lang_String_;
		}

		/// <summary>
		/// Callback path for EcTTLVal setter overrides.
		/// </summary>
		static void n_SetEcTTLVal_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.EcTTLVal = p0;
		}

		/// <summary>
		/// String property with no managed-side state. Each access is a JNI call on this instance's
		/// handle.
		/// </summary>
		public virtual unsafe string EcTTLVal {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getEcTTLVal' and count(parameter)=0]"
			[Register ("getEcTTLVal", "()Ljava/lang/String;", "GetGetEcTTLValHandler")]
			get {
				const string __id = "getEcTTLVal.()Ljava/lang/String;";
				try {
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Copies the Java string and releases the local reference returned by the
					// call.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setEcTTLVal' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setEcTTLVal", "(Ljava/lang/String;)V", "GetSetEcTTLVal_Ljava_lang_String_Handler")]
			set {
				const string __id = "setEcTTLVal.(Ljava/lang/String;)V";
				// Same reference handling as the other string setters: create, pass in slot 0,
				// delete in the finally.
				IntPtr native_p0 = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Delegate cache for getFloorLimit. Its marshal type _JniMarshal_PP_I returns a Java int
		/// directly.
		/// </summary>
		static Delegate cb_getFloorLimit;
		static Delegate GetGetFloorLimitHandler ()
		{
			if (cb_getFloorLimit == null)
				cb_getFloorLimit = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetFloorLimit));
			return cb_getFloorLimit;
		}

		/// <summary>
		/// A Java int maps to a C# int with no conversion, so the value is returned as is, with no
		/// reference to create or free.
		/// </summary>
		static int n_GetFloorLimit (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.FloorLimit;
		}

		static Delegate cb_setFloorLimit_I;
		static Delegate GetSetFloorLimit_IHandler ()
		{
			if (cb_setFloorLimit_I == null)
				cb_setFloorLimit_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_SetFloorLimit_I));
			return cb_setFloorLimit_I;
		}

		/// <summary>
		/// The int arrives by value, so unlike the string setters there is no conversion step
		/// before the assignment.
		/// </summary>
		static void n_SetFloorLimit_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.FloorLimit = p0;
		}

		/// <summary>
		/// FloorLimit is a 32-bit int on both sides, range -2147483648 to 2147483647. Values that
		/// fit pass through unchanged.
		/// </summary>
		public virtual unsafe int FloorLimit {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getFloorLimit' and count(parameter)=0]"
			[Register ("getFloorLimit", "()I", "GetGetFloorLimitHandler")]
			get {
				const string __id = "getFloorLimit.()I";
				try {
					// The Int32 variant of the virtual call returns the primitive directly. There
					// is nothing to release, so the finally is empty.
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setFloorLimit' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setFloorLimit", "(I)V", "GetSetFloorLimit_IHandler")]
			set {
				// Signature "(I)V": one int parameter, void result.
				const string __id = "setFloorLimit.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The int is stored in the slot by value, so no cleanup is needed after the
					// call.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for getMagStripeInd. The _B marshal type carries a Java byte.
		/// </summary>
		static Delegate cb_getMagStripeInd;
		static Delegate GetGetMagStripeIndHandler ()
		{
			if (cb_getMagStripeInd == null)
				cb_getMagStripeInd = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_B (n_GetMagStripeInd));
			return cb_getMagStripeInd;
		}

		/// <summary>
		/// Java bytes are signed, so the callback returns an sbyte. For example, a managed value of
		/// -128 arrives in Java as the byte 0x80.
		/// </summary>
		static sbyte n_GetMagStripeInd (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.MagStripeInd;
		}

		static Delegate cb_setMagStripeInd_B;
		static Delegate GetSetMagStripeInd_BHandler ()
		{
			if (cb_setMagStripeInd_B == null)
				cb_setMagStripeInd_B = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPB_V (n_SetMagStripeInd_B));
			return cb_setMagStripeInd_B;
		}

		/// <summary>
		/// The Java byte arrives as sbyte and is assigned directly.
		/// </summary>
		static void n_SetMagStripeInd_B (IntPtr jnienv, IntPtr native__this, sbyte p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.MagStripeInd = p0;
		}

		/// <summary>
		/// Java byte maps to sbyte, range -128 to 127. Code that thinks of the value as 0–255 must
		/// cast: (byte)MagStripeInd turns -1 into 255.
		/// </summary>
		public virtual unsafe sbyte MagStripeInd {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getMagStripeInd' and count(parameter)=0]"
			[Register ("getMagStripeInd", "()B", "GetGetMagStripeIndHandler")]
			get {
				const string __id = "getMagStripeInd.()B";
				try {
					// The SByte variant of the virtual call returns the Java byte without any
					// reference handling.
					return _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setMagStripeInd' and count(parameter)=1 and parameter[1][@type='byte']]"
			[Register ("setMagStripeInd", "(B)V", "GetSetMagStripeInd_BHandler")]
			set {
				// Signature "(B)V": a single Java byte argument.
				const string __id = "setMagStripeInd.(B)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The sbyte is stored by value in the argument slot.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for getMagStripeVer callbacks.
		/// </summary>
		static Delegate cb_getMagStripeVer;
		static Delegate GetGetMagStripeVerHandler ()
		{
			if (cb_getMagStripeVer == null)
				cb_getMagStripeVer = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetMagStripeVer));
			return cb_getMagStripeVer;
		}

		/// <summary>
		/// Getter callback for MagStripeVer overrides, returning a fresh Java string.
		/// </summary>
		static IntPtr n_GetMagStripeVer (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.MagStripeVer);
		}

		static Delegate cb_setMagStripeVer_Ljava_lang_String_;
		static Delegate GetSetMagStripeVer_Ljava_lang_String_Handler ()
		{
			if (cb_setMagStripeVer_Ljava_lang_String_ == null)
				cb_setMagStripeVer_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetMagStripeVer_Ljava_lang_String_));
			return cb_setMagStripeVer_Ljava_lang_String_;
		}

		/// <summary>
		/// Setter callback for MagStripeVer overrides, converting the borrowed string first.
		/// </summary>
		static void n_SetMagStripeVer_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.MagStripeVer = p0;
		}

		/// <summary>
		/// This is a string property, whereas MagStripeInd is a byte; the two are read and written
		/// separately.
		/// </summary>
		public virtual unsafe string MagStripeVer {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getMagStripeVer' and count(parameter)=0]"
			[Register ("getMagStripeVer", "()Ljava/lang/String;", "GetGetMagStripeVerHandler")]
			get {
				const string __id = "getMagStripeVer.()Ljava/lang/String;";
				try {
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef hands ownership of the returned reference to GetString,
					// which deletes it after copying.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setMagStripeVer' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setMagStripeVer", "(Ljava/lang/String;)V", "GetSetMagStripeVer_Ljava_lang_String_Handler")]
			set {
				const string __id = "setMagStripeVer.(Ljava/lang/String;)V";
				// The argument reference is released in the finally once the Java call finishes.
				IntPtr native_p0 = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Delegate cache for getMaxTargetPer.
		/// </summary>
		static Delegate cb_getMaxTargetPer;
		static Delegate GetGetMaxTargetPerHandler ()
		{
			if (cb_getMaxTargetPer == null)
				cb_getMaxTargetPer = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_B (n_GetMaxTargetPer));
			return cb_getMaxTargetPer;
		}

		/// <summary>
		/// Returns the sbyte from the virtual property. Java receives it as a signed byte.
		/// </summary>
		static sbyte n_GetMaxTargetPer (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.MaxTargetPer;
		}

		static Delegate cb_setMaxTargetPer_B;
		static Delegate GetSetMaxTargetPer_BHandler ()
		{
			if (cb_setMaxTargetPer_B == null)
				cb_setMaxTargetPer_B = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPB_V (n_SetMaxTargetPer_B));
			return cb_setMaxTargetPer_B;
		}

		/// <summary>
		/// Assigns the incoming Java byte through the virtual setter.
		/// </summary>
		static void n_SetMaxTargetPer_B (IntPtr jnienv, IntPtr native__this, sbyte p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.MaxTargetPer = p0;
		}

		/// <summary>
		/// Signed byte property. Values above 127 cannot be represented; a Java byte of 0xC8 reads
		/// here as -56.
		/// </summary>
		public virtual unsafe sbyte MaxTargetPer {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getMaxTargetPer' and count(parameter)=0]"
			[Register ("getMaxTargetPer", "()B", "GetGetMaxTargetPerHandler")]
			get {
				const string __id = "getMaxTargetPer.()B";
				try {
					// Direct primitive return with no reference handling.
					return _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setMaxTargetPer' and count(parameter)=1 and parameter[1][@type='byte']]"
			[Register ("setMaxTargetPer", "(B)V", "GetSetMaxTargetPer_BHandler")]
			set {
				const string __id = "setMaxTargetPer.(B)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// By-value slot; nothing is left to release afterwards.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for getMerName callbacks.
		/// </summary>
		static Delegate cb_getMerName;
		static Delegate GetGetMerNameHandler ()
		{
			if (cb_getMerName == null)
				cb_getMerName = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetMerName));
			return cb_getMerName;
		}

		/// <summary>
		/// Getter callback: managed string out to Java as a new local reference.
		/// </summary>
		static IntPtr n_GetMerName (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.MerName);
		}

		static Delegate cb_setMerName_Ljava_lang_String_;
		static Delegate GetSetMerName_Ljava_lang_String_Handler ()
		{
			if (cb_setMerName_Ljava_lang_String_ == null)
				cb_setMerName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetMerName_Ljava_lang_String_));
			return cb_setMerName_Ljava_lang_String_;
		}

		/// <summary>
		/// Setter callback: Java string converted before the virtual assignment.
		/// </summary>
		static void n_SetMerName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.MerName = p0;
		}

		/// <summary>
		/// Text is copied each way on every access, so the managed string and the Java string are
		/// independent after each call.
		/// </summary>
		public virtual unsafe string MerName {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getMerName' and count(parameter)=0]"
			[Register ("getMerName", "()Ljava/lang/String;", "GetGetMerNameHandler")]
			get {
				const string __id = "getMerName.()Ljava/lang/String;";
				try {
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Deletes the result reference after copying, so repeated reads leave no
					// references behind.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setMerName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setMerName", "(Ljava/lang/String;)V", "GetSetMerName_Ljava_lang_String_Handler")]
			set {
				const string __id = "setMerName.(Ljava/lang/String;)V";
				// Each set creates and deletes one reference around the Java call.
				IntPtr native_p0 = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Delegate cache for getMerchCateCode callbacks.
		/// </summary>
		static Delegate cb_getMerchCateCode;
		static Delegate GetGetMerchCateCodeHandler ()
		{
			if (cb_getMerchCateCode == null)
				cb_getMerchCateCode = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetMerchCateCode));
			return cb_getMerchCateCode;
		}

		/// <summary>
		/// Getter callback for MerchCateCode overrides.
		/// </summary>
		static IntPtr n_GetMerchCateCode (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.MerchCateCode);
		}

		static Delegate cb_setMerchCateCode_Ljava_lang_String_;
		static Delegate GetSetMerchCateCode_Ljava_lang_String_Handler ()
		{
			if (cb_setMerchCateCode_Ljava_lang_String_ == null)
				cb_setMerchCateCode_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetMerchCateCode_Ljava_lang_String_));
			return cb_setMerchCateCode_Ljava_lang_String_;
		}

		/// <summary>
		/// Setter callback for MerchCateCode overrides.
		/// </summary>
		static void n_SetMerchCateCode_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.MerchCateCode = p0;
		}

		/// <summary>
		/// Held as a string; any fixed length or digit format is left to the caller and the Java
		/// class, since nothing here checks it.
		/// </summary>
		public virtual unsafe string MerchCateCode {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getMerchCateCode' and count(parameter)=0]"
			[Register ("getMerchCateCode", "()Ljava/lang/String;", "GetGetMerchCateCodeHandler")]
			get {
				const string __id = "getMerchCateCode.()Ljava/lang/String;";
				try {
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The string result is copied and its reference released here.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setMerchCateCode' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setMerchCateCode", "(Ljava/lang/String;)V", "GetSetMerchCateCode_Ljava_lang_String_Handler")]
			set {
				const string __id = "setMerchCateCode.(Ljava/lang/String;)V";
				// Local reference for the argument, deleted in the finally below.
				IntPtr native_p0 = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Delegate cache for getMerchId callbacks.
		/// </summary>
		static Delegate cb_getMerchId;
		static Delegate GetGetMerchIdHandler ()
		{
			if (cb_getMerchId == null)
				cb_getMerchId = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetMerchId));
			return cb_getMerchId;
		}

		/// <summary>
		/// Getter callback returning MerchId to Java.
		/// </summary>
		static IntPtr n_GetMerchId (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.MerchId);
		}

		static Delegate cb_setMerchId_Ljava_lang_String_;
		static Delegate GetSetMerchId_Ljava_lang_String_Handler ()
		{
			if (cb_setMerchId_Ljava_lang_String_ == null)
				cb_setMerchId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetMerchId_Ljava_lang_String_));
			return cb_setMerchId_Ljava_lang_String_;
		}

		/// <summary>
		/// Setter callback storing a converted MerchId.
		/// </summary>
		static void n_SetMerchId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.MerchId = p0;
		}

		/// <summary>
		/// String property; each access makes one JNI call with a cached method ID.
		/// </summary>
		public virtual unsafe string MerchId {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getMerchId' and count(parameter)=0]"
			[Register ("getMerchId", "()Ljava/lang/String;", "GetGetMerchIdHandler")]
			get {
				const string __id = "getMerchId.()Ljava/lang/String;";
				try {
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Result reference ownership passes to GetString.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setMerchId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setMerchId", "(Ljava/lang/String;)V", "GetSetMerchId_Ljava_lang_String_Handler")]
			set {
				const string __id = "setMerchId.(Ljava/lang/String;)V";
				// Argument reference released after the call.
				IntPtr native_p0 = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Delegate cache for getOnLinePINFlag, a byte-returning callback.
		/// </summary>
		static Delegate cb_getOnLinePINFlag;
		static Delegate GetGetOnLinePINFlagHandler ()
		{
			if (cb_getOnLinePINFlag == null)
				cb_getOnLinePINFlag = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_B (n_GetOnLinePINFlag));
			return cb_getOnLinePINFlag;
		}

		/// <summary>
		/// Returns the flag as a signed byte. No conversion happens between sbyte and Java byte.
		/// </summary>
		static sbyte n_GetOnLinePINFlag (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.OnLinePINFlag;
		}

		static Delegate cb_setOnLinePINFlag_B;
		static Delegate GetSetOnLinePINFlag_BHandler ()
		{
			if (cb_setOnLinePINFlag_B == null)
				cb_setOnLinePINFlag_B = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPB_V (n_SetOnLinePINFlag_B));
			return cb_setOnLinePINFlag_B;
		}

		/// <summary>
		/// Assigns the incoming byte through the virtual property.
		/// </summary>
		static void n_SetOnLinePINFlag_B (IntPtr jnienv, IntPtr native__this, sbyte p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnLinePINFlag = p0;
		}

		/// <summary>
		/// Stored as a byte, not a bool. Any value from -128 to 127 passes through, and this
		/// wrapper gives no meaning to particular values.
		/// </summary>
		public virtual unsafe sbyte OnLinePINFlag {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getOnLinePINFlag' and count(parameter)=0]"
			[Register ("getOnLinePINFlag", "()B", "GetGetOnLinePINFlagHandler")]
			get {
				const string __id = "getOnLinePINFlag.()B";
				try {
					// Direct SByte call; the finally has nothing to clean up.
					return _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setOnLinePINFlag' and count(parameter)=1 and parameter[1][@type='byte']]"
			[Register ("setOnLinePINFlag", "(B)V", "GetSetOnLinePINFlag_BHandler")]
			set {
				const string __id = "setOnLinePINFlag.(B)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The flag value sits in the slot by value.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for getPayPassAddTermCapa callbacks.
		/// </summary>
		static Delegate cb_getPayPassAddTermCapa;
		static Delegate GetGetPayPassAddTermCapaHandler ()
		{
			if (cb_getPayPassAddTermCapa == null)
				cb_getPayPassAddTermCapa = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetPayPassAddTermCapa));
			return cb_getPayPassAddTermCapa;
		}

		/// <summary>
		/// Getter callback that hands the string back to Java.
		/// </summary>
		static IntPtr n_GetPayPassAddTermCapa (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.PayPassAddTermCapa);
		}

		static Delegate cb_setPayPassAddTermCapa_Ljava_lang_String_;
		static Delegate GetSetPayPassAddTermCapa_Ljava_lang_String_Handler ()
		{
			if (cb_setPayPassAddTermCapa_Ljava_lang_String_ == null)
				cb_setPayPassAddTermCapa_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetPayPassAddTermCapa_Ljava_lang_String_));
			return cb_setPayPassAddTermCapa_Ljava_lang_String_;
		}

		/// <summary>
		/// Setter callback that converts and assigns the string.
		/// </summary>
		static void n_SetPayPassAddTermCapa_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.PayPassAddTermCapa = p0;
		}

		/// <summary>
		/// String property using the same reference pattern as the others: a fresh local reference
		/// per call, released before returning.
		/// </summary>
		public virtual unsafe string PayPassAddTermCapa {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getPayPassAddTermCapa' and count(parameter)=0]"
			[Register ("getPayPassAddTermCapa", "()Ljava/lang/String;", "GetGetPayPassAddTermCapaHandler")]
			get {
				const string __id = "getPayPassAddTermCapa.()Ljava/lang/String;";
				try {
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The returned reference is consumed and deleted by GetString.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setPayPassAddTermCapa' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setPayPassAddTermCapa", "(Ljava/lang/String;)V", "GetSetPayPassAddTermCapa_Ljava_lang_String_Handler")]
			set {
				const string __id = "setPayPassAddTermCapa.(Ljava/lang/String;)V";
				// Created before the try so the finally can always release it.
				IntPtr native_p0 = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Delegate cache for getPaypassRFU callbacks.
		/// </summary>
		static Delegate cb_getPaypassRFU;
		static Delegate GetGetPaypassRFUHandler ()
		{
			if (cb_getPaypassRFU == null)
				cb_getPaypassRFU = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetPaypassRFU));
			return cb_getPaypassRFU;
		}

		/// <summary>
		/// Getter callback for PaypassRFU overrides.
		/// </summary>
		static IntPtr n_GetPaypassRFU (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.PaypassRFU);
		}

		static Delegate cb_setPaypassRFU_Ljava_lang_String_;
		static Delegate GetSetPaypassRFU_Ljava_lang_String_Handler ()
		{
			if (cb_setPaypassRFU_Ljava_lang_String_ == null)
				cb_setPaypassRFU_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetPaypassRFU_Ljava_lang_String_));
			return cb_setPaypassRFU_Ljava_lang_String_;
		}

		/// <summary>
		/// Setter callback for PaypassRFU overrides.
		/// </summary>
		static void n_SetPaypassRFU_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.PaypassRFU = p0;
		}

		/// <summary>
		/// String property stored and returned as given; no default is supplied on the managed
		/// side.
		/// </summary>
		public virtual unsafe string PaypassRFU {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getPaypassRFU' and count(parameter)=0]"
			[Register ("getPaypassRFU", "()Ljava/lang/String;", "GetGetPaypassRFUHandler")]
			get {
				const string __id = "getPaypassRFU.()Ljava/lang/String;";
				try {
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Copies the result and drops the local reference.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setPaypassRFU' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setPaypassRFU", "(Ljava/lang/String;)V", "GetSetPaypassRFU_Ljava_lang_String_Handler")]
			set {
				const string __id = "setPaypassRFU.(Ljava/lang/String;)V";
				// Argument reference deleted in the finally.
				IntPtr native_p0 = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Delegate cache for getSelFlag callbacks.
		/// </summary>
		static Delegate cb_getSelFlag;
		static Delegate GetGetSelFlagHandler ()
		{
			if (cb_getSelFlag == null)
				cb_getSelFlag = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_B (n_GetSelFlag));
			return cb_getSelFlag;
		}

		/// <summary>
		/// Returns the sbyte straight to Java.
		/// </summary>
		static sbyte n_GetSelFlag (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SelFlag;
		}

		static Delegate cb_setSelFlag_B;
		static Delegate GetSetSelFlag_BHandler ()
		{
			if (cb_setSelFlag_B == null)
				cb_setSelFlag_B = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPB_V (n_SetSelFlag_B));
			return cb_setSelFlag_B;
		}

		/// <summary>
		/// Assigns the Java byte through the property.
		/// </summary>
		static void n_SetSelFlag_B (IntPtr jnienv, IntPtr native__this, sbyte p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SelFlag = p0;
		}

		/// <summary>
		/// Byte-valued flag carried as sbyte. Values pass unchanged, with no check on range or
		/// meaning.
		/// </summary>
		public virtual unsafe sbyte SelFlag {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getSelFlag' and count(parameter)=0]"
			[Register ("getSelFlag", "()B", "GetGetSelFlagHandler")]
			get {
				const string __id = "getSelFlag.()B";
				try {
					// No reference handling is needed for a primitive result.
					return _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setSelFlag' and count(parameter)=1 and parameter[1][@type='byte']]"
			[Register ("setSelFlag", "(B)V", "GetSetSelFlag_BHandler")]
			set {
				const string __id = "setSelFlag.(B)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Value slot for the byte argument.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for getTacDefault callbacks.
		/// </summary>
		static Delegate cb_getTacDefault;
		static Delegate GetGetTacDefaultHandler ()
		{
			if (cb_getTacDefault == null)
				cb_getTacDefault = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetTacDefault));
			return cb_getTacDefault;
		}

		/// <summary>
		/// Getter callback for TacDefault overrides.
		/// </summary>
		static IntPtr n_GetTacDefault (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.TacDefault);
		}

		static Delegate cb_setTacDefault_Ljava_lang_String_;
		static Delegate GetSetTacDefault_Ljava_lang_String_Handler ()
		{
			if (cb_setTacDefault_Ljava_lang_String_ == null)
				cb_setTacDefault_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetTacDefault_Ljava_lang_String_));
			return cb_setTacDefault_Ljava_lang_String_;
		}

		/// <summary>
		/// Setter callback for TacDefault overrides.
		/// </summary>
		static void n_SetTacDefault_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.TacDefault = p0;
		}

		/// <summary>
		/// One of three Tac string properties. Each has its own Java getter and setter, and no
		/// relation between them is enforced here.
		/// </summary>
		public virtual unsafe string TacDefault {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getTacDefault' and count(parameter)=0]"
			[Register ("getTacDefault", "()Ljava/lang/String;", "GetGetTacDefaultHandler")]
			get {
				const string __id = "getTacDefault.()Ljava/lang/String;";
				try {
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Result reference is released after the copy.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setTacDefault' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setTacDefault", "(Ljava/lang/String;)V", "GetSetTacDefault_Ljava_lang_String_Handler")]
			set {
				const string __id = "setTacDefault.(Ljava/lang/String;)V";
				// Created outside the try so the finally can always delete it.
				IntPtr native_p0 = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Delegate cache for getTacDenial callbacks.
		/// </summary>
		static Delegate cb_getTacDenial;
		static Delegate GetGetTacDenialHandler ()
		{
			if (cb_getTacDenial == null)
				cb_getTacDenial = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetTacDenial));
			return cb_getTacDenial;
		}

		/// <summary>
		/// Getter callback for TacDenial overrides.
		/// </summary>
		static IntPtr n_GetTacDenial (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.TacDenial);
		}

		static Delegate cb_setTacDenial_Ljava_lang_String_;
		static Delegate GetSetTacDenial_Ljava_lang_String_Handler ()
		{
			if (cb_setTacDenial_Ljava_lang_String_ == null)
				cb_setTacDenial_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetTacDenial_Ljava_lang_String_));
			return cb_setTacDenial_Ljava_lang_String_;
		}

		/// <summary>
		/// Setter callback for TacDenial overrides.
		/// </summary>
		static void n_SetTacDenial_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.TacDenial = p0;
		}

		/// <summary>
		/// String property; each access makes one Java call on this object.
		/// </summary>
		public virtual unsafe string TacDenial {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getTacDenial' and count(parameter)=0]"
			[Register ("getTacDenial", "()Ljava/lang/String;", "GetGetTacDenialHandler")]
			get {
				const string __id = "getTacDenial.()Ljava/lang/String;";
				try {
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Copies the string and frees the returned reference.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setTacDenial' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setTacDenial", "(Ljava/lang/String;)V", "GetSetTacDenial_Ljava_lang_String_Handler")]
			set {
				const string __id = "setTacDenial.(Ljava/lang/String;)V";
				// Argument reference, released once the Java setter finishes.
				IntPtr native_p0 = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Delegate cache for getTacOnline callbacks.
		/// </summary>
		static Delegate cb_getTacOnline;
		static Delegate GetGetTacOnlineHandler ()
		{
			if (cb_getTacOnline == null)
				cb_getTacOnline = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetTacOnline));
			return cb_getTacOnline;
		}

		/// <summary>
		/// Getter callback for TacOnline overrides.
		/// </summary>
		static IntPtr n_GetTacOnline (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.TacOnline);
		}

		static Delegate cb_setTacOnline_Ljava_lang_String_;
		static Delegate GetSetTacOnline_Ljava_lang_String_Handler ()
		{
			if (cb_setTacOnline_Ljava_lang_String_ == null)
				cb_setTacOnline_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetTacOnline_Ljava_lang_String_));
			return cb_setTacOnline_Ljava_lang_String_;
		}

		/// <summary>
		/// Setter callback for TacOnline overrides.
		/// </summary>
		static void n_SetTacOnline_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.TacOnline = p0;
		}

		/// <summary>
		/// Third Tac string; same handling as TacDefault and TacDenial.
		/// </summary>
		public virtual unsafe string TacOnline {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getTacOnline' and count(parameter)=0]"
			[Register ("getTacOnline", "()Ljava/lang/String;", "GetGetTacOnlineHandler")]
			get {
				const string __id = "getTacOnline.()Ljava/lang/String;";
				try {
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The returned reference goes to GetString and is deleted there.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setTacOnline' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setTacOnline", "(Ljava/lang/String;)V", "GetSetTacOnline_Ljava_lang_String_Handler")]
			set {
				const string __id = "setTacOnline.(Ljava/lang/String;)V";
				// Argument reference deleted in the finally.
				IntPtr native_p0 = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Delegate cache for getTargetPer callbacks.
		/// </summary>
		static Delegate cb_getTargetPer;
		static Delegate GetGetTargetPerHandler ()
		{
			if (cb_getTargetPer == null)
				cb_getTargetPer = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_B (n_GetTargetPer));
			return cb_getTargetPer;
		}

		/// <summary>
		/// Returns TargetPer as a Java byte.
		/// </summary>
		static sbyte n_GetTargetPer (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TargetPer;
		}

		static Delegate cb_setTargetPer_B;
		static Delegate GetSetTargetPer_BHandler ()
		{
			if (cb_setTargetPer_B == null)
				cb_setTargetPer_B = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPB_V (n_SetTargetPer_B));
			return cb_setTargetPer_B;
		}

		/// <summary>
		/// Assigns the incoming Java byte.
		/// </summary>
		static void n_SetTargetPer_B (IntPtr jnienv, IntPtr native__this, sbyte p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.TargetPer = p0;
		}

		/// <summary>
		/// Signed byte like MaxTargetPer. The wrapper does not check that this value stays at or
		/// below MaxTargetPer; each is set independently.
		/// </summary>
		public virtual unsafe sbyte TargetPer {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getTargetPer' and count(parameter)=0]"
			[Register ("getTargetPer", "()B", "GetGetTargetPerHandler")]
			get {
				const string __id = "getTargetPer.()B";
				try {
					// Primitive result with nothing to release.
					return _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setTargetPer' and count(parameter)=1 and parameter[1][@type='byte']]"
			[Register ("setTargetPer", "(B)V", "GetSetTargetPer_BHandler")]
			set {
				const string __id = "setTargetPer.(B)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The byte goes by value into the slot.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for getTerRisk callbacks.
		/// </summary>
		static Delegate cb_getTerRisk;
		static Delegate GetGetTerRiskHandler ()
		{
			if (cb_getTerRisk == null)
				cb_getTerRisk = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetTerRisk));
			return cb_getTerRisk;
		}

		/// <summary>
		/// Getter callback for TerRisk overrides.
		/// </summary>
		static IntPtr n_GetTerRisk (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.TerRisk);
		}

		static Delegate cb_setTerRisk_Ljava_lang_String_;
		static Delegate GetSetTerRisk_Ljava_lang_String_Handler ()
		{
			if (cb_setTerRisk_Ljava_lang_String_ == null)
				cb_setTerRisk_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetTerRisk_Ljava_lang_String_));
			return cb_setTerRisk_Ljava_lang_String_;
		}

		/// <summary>
		/// Setter callback for TerRisk overrides.
		/// </summary>
		static void n_SetTerRisk_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.TerRisk = p0;
		}

		/// <summary>
		/// String property; the managed side keeps no copy.
		/// </summary>
		public virtual unsafe string TerRisk {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getTerRisk' and count(parameter)=0]"
			[Register ("getTerRisk", "()Ljava/lang/String;", "GetGetTerRiskHandler")]
			get {
				const string __id = "getTerRisk.()Ljava/lang/String;";
				try {
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Copies and frees the result reference.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setTerRisk' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setTerRisk", "(Ljava/lang/String;)V", "GetSetTerRisk_Ljava_lang_String_Handler")]
			set {
				const string __id = "setTerRisk.(Ljava/lang/String;)V";
				// Argument reference released after the call.
				IntPtr native_p0 = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Delegate cache for getTermCapCVMReq callbacks.
		/// </summary>
		static Delegate cb_getTermCapCVMReq;
		static Delegate GetGetTermCapCVMReqHandler ()
		{
			if (cb_getTermCapCVMReq == null)
				cb_getTermCapCVMReq = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetTermCapCVMReq));
			return cb_getTermCapCVMReq;
		}

		/// <summary>
		/// Getter callback for TermCapCVMReq overrides.
		/// </summary>
		static IntPtr n_GetTermCapCVMReq (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.TermCapCVMReq);
		}

		static Delegate cb_setTermCapCVMReq_Ljava_lang_String_;
		static Delegate GetSetTermCapCVMReq_Ljava_lang_String_Handler ()
		{
			if (cb_setTermCapCVMReq_Ljava_lang_String_ == null)
				cb_setTermCapCVMReq_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetTermCapCVMReq_Ljava_lang_String_));
			return cb_setTermCapCVMReq_Ljava_lang_String_;
		}

		/// <summary>
		/// Setter callback for TermCapCVMReq overrides.
		/// </summary>
		static void n_SetTermCapCVMReq_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.TermCapCVMReq = p0;
		}

		/// <summary>
		/// Paired in name with TermCapNoCVMReq below, but each is stored separately and neither
		/// affects the other here.
		/// </summary>
		public virtual unsafe string TermCapCVMReq {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getTermCapCVMReq' and count(parameter)=0]"
			[Register ("getTermCapCVMReq", "()Ljava/lang/String;", "GetGetTermCapCVMReqHandler")]
			get {
				const string __id = "getTermCapCVMReq.()Ljava/lang/String;";
				try {
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The returned reference is deleted after the copy.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setTermCapCVMReq' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setTermCapCVMReq", "(Ljava/lang/String;)V", "GetSetTermCapCVMReq_Ljava_lang_String_Handler")]
			set {
				const string __id = "setTermCapCVMReq.(Ljava/lang/String;)V";
				// Created before the try so the finally always has it.
				IntPtr native_p0 = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Delegate cache for getTermCapNoCVMReq callbacks.
		/// </summary>
		static Delegate cb_getTermCapNoCVMReq;
		static Delegate GetGetTermCapNoCVMReqHandler ()
		{
			if (cb_getTermCapNoCVMReq == null)
				cb_getTermCapNoCVMReq = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetTermCapNoCVMReq));
			return cb_getTermCapNoCVMReq;
		}

		/// <summary>
		/// Getter callback for TermCapNoCVMReq overrides.
		/// </summary>
		static IntPtr n_GetTermCapNoCVMReq (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.TermCapNoCVMReq);
		}

		static Delegate cb_setTermCapNoCVMReq_Ljava_lang_String_;
		static Delegate GetSetTermCapNoCVMReq_Ljava_lang_String_Handler ()
		{
			if (cb_setTermCapNoCVMReq_Ljava_lang_String_ == null)
				cb_setTermCapNoCVMReq_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetTermCapNoCVMReq_Ljava_lang_String_));
			return cb_setTermCapNoCVMReq_Ljava_lang_String_;
		}

		/// <summary>
		/// Setter callback for TermCapNoCVMReq overrides.
		/// </summary>
		static void n_SetTermCapNoCVMReq_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.TermCapNoCVMReq = p0;
		}

		/// <summary>
		/// String property handled like TermCapCVMReq.
		/// </summary>
		public virtual unsafe string TermCapNoCVMReq {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getTermCapNoCVMReq' and count(parameter)=0]"
			[Register ("getTermCapNoCVMReq", "()Ljava/lang/String;", "GetGetTermCapNoCVMReqHandler")]
			get {
				const string __id = "getTermCapNoCVMReq.()Ljava/lang/String;";
				try {
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Copies the result and releases its reference.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setTermCapNoCVMReq' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setTermCapNoCVMReq", "(Ljava/lang/String;)V", "GetSetTermCapNoCVMReq_Ljava_lang_String_Handler")]
			set {
				const string __id = "setTermCapNoCVMReq.(Ljava/lang/String;)V";
				// Argument reference deleted in the finally.
				IntPtr native_p0 = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Delegate cache for getTermId callbacks.
		/// </summary>
		static Delegate cb_getTermId;
		static Delegate GetGetTermIdHandler ()
		{
			if (cb_getTermId == null)
				cb_getTermId = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetTermId));
			return cb_getTermId;
		}

		/// <summary>
		/// Getter callback for TermId overrides.
		/// </summary>
		static IntPtr n_GetTermId (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.TermId);
		}

		static Delegate cb_setTermId_Ljava_lang_String_;
		static Delegate GetSetTermId_Ljava_lang_String_Handler ()
		{
			if (cb_setTermId_Ljava_lang_String_ == null)
				cb_setTermId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetTermId_Ljava_lang_String_));
			return cb_setTermId_Ljava_lang_String_;
		}

		/// <summary>
		/// Setter callback for TermId overrides.
		/// </summary>
		static void n_SetTermId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.TermId = p0;
		}

		/// <summary>
		/// String property read and written through the Java object on every access.
		/// </summary>
		public virtual unsafe string TermId {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getTermId' and count(parameter)=0]"
			[Register ("getTermId", "()Ljava/lang/String;", "GetGetTermIdHandler")]
			get {
				const string __id = "getTermId.()Ljava/lang/String;";
				try {
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Frees the returned reference after copying.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setTermId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setTermId", "(Ljava/lang/String;)V", "GetSetTermId_Ljava_lang_String_Handler")]
			set {
				const string __id = "setTermId.(Ljava/lang/String;)V";
				// Argument reference, released after the Java call.
				IntPtr native_p0 = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Delegate cache for getThreshold. The _I marshal type returns a Java int.
		/// </summary>
		static Delegate cb_getThreshold;
		static Delegate GetGetThresholdHandler ()
		{
			if (cb_getThreshold == null)
				cb_getThreshold = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetThreshold));
			return cb_getThreshold;
		}

		/// <summary>
		/// Returns the int unchanged; no reference is involved.
		/// </summary>
		static int n_GetThreshold (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Threshold;
		}

		static Delegate cb_setThreshold_I;
		static Delegate GetSetThreshold_IHandler ()
		{
			if (cb_setThreshold_I == null)
				cb_setThreshold_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_SetThreshold_I));
			return cb_setThreshold_I;
		}

		/// <summary>
		/// Assigns the int argument directly.
		/// </summary>
		static void n_SetThreshold_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Threshold = p0;
		}

		/// <summary>
		/// 32-bit int like FloorLimit. Both are independent properties; the wrapper does not
		/// compare them.
		/// </summary>
		public virtual unsafe int Threshold {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getThreshold' and count(parameter)=0]"
			[Register ("getThreshold", "()I", "GetGetThresholdHandler")]
			get {
				const string __id = "getThreshold.()I";
				try {
					// Int32 variant of the virtual call with a direct return.
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setThreshold' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setThreshold", "(I)V", "GetSetThreshold_IHandler")]
			set {
				const string __id = "setThreshold.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The int goes by value into the single slot.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for getTransCurrCode callbacks.
		/// </summary>
		static Delegate cb_getTransCurrCode;
		static Delegate GetGetTransCurrCodeHandler ()
		{
			if (cb_getTransCurrCode == null)
				cb_getTransCurrCode = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetTransCurrCode));
			return cb_getTransCurrCode;
		}

		/// <summary>
		/// Getter callback for TransCurrCode overrides.
		/// </summary>
		static IntPtr n_GetTransCurrCode (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.TransCurrCode);
		}

		static Delegate cb_setTransCurrCode_Ljava_lang_String_;
		static Delegate GetSetTransCurrCode_Ljava_lang_String_Handler ()
		{
			if (cb_setTransCurrCode_Ljava_lang_String_ == null)
				cb_setTransCurrCode_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetTransCurrCode_Ljava_lang_String_));
			return cb_setTransCurrCode_Ljava_lang_String_;
		}

		/// <summary>
		/// Setter callback for TransCurrCode overrides.
		/// </summary>
		static void n_SetTransCurrCode_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.TransCurrCode = p0;
		}

		/// <summary>
		/// Carried as a string, while the companion TransCurrExp is a byte; no consistency between
		/// the two is checked here.
		/// </summary>
		public virtual unsafe string TransCurrCode {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getTransCurrCode' and count(parameter)=0]"
			[Register ("getTransCurrCode", "()Ljava/lang/String;", "GetGetTransCurrCodeHandler")]
			get {
				const string __id = "getTransCurrCode.()Ljava/lang/String;";
				try {
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The result reference is consumed by GetString.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setTransCurrCode' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setTransCurrCode", "(Ljava/lang/String;)V", "GetSetTransCurrCode_Ljava_lang_String_Handler")]
			set {
				const string __id = "setTransCurrCode.(Ljava/lang/String;)V";
				// Argument reference deleted in the finally.
				IntPtr native_p0 = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Delegate cache for getTransCurrExp callbacks.
		/// </summary>
		static Delegate cb_getTransCurrExp;
		static Delegate GetGetTransCurrExpHandler ()
		{
			if (cb_getTransCurrExp == null)
				cb_getTransCurrExp = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_B (n_GetTransCurrExp));
			return cb_getTransCurrExp;
		}

		/// <summary>
		/// Returns the exponent as a signed Java byte.
		/// </summary>
		static sbyte n_GetTransCurrExp (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TransCurrExp;
		}

		static Delegate cb_setTransCurrExp_B;
		static Delegate GetSetTransCurrExp_BHandler ()
		{
			if (cb_setTransCurrExp_B == null)
				cb_setTransCurrExp_B = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPB_V (n_SetTransCurrExp_B));
			return cb_setTransCurrExp_B;
		}

		/// <summary>
		/// Assigns the incoming byte through the property.
		/// </summary>
		static void n_SetTransCurrExp_B (IntPtr jnienv, IntPtr native__this, sbyte p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.TransCurrExp = p0;
		}

		/// <summary>
		/// Byte range -128 to 127; values pass through without conversion.
		/// </summary>
		public virtual unsafe sbyte TransCurrExp {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getTransCurrExp' and count(parameter)=0]"
			[Register ("getTransCurrExp", "()B", "GetGetTransCurrExpHandler")]
			get {
				const string __id = "getTransCurrExp.()B";
				try {
					// Direct primitive return.
					return _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setTransCurrExp' and count(parameter)=1 and parameter[1][@type='byte']]"
			[Register ("setTransCurrExp", "(B)V", "GetSetTransCurrExp_BHandler")]
			set {
				const string __id = "setTransCurrExp.(B)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The byte is passed by value.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for getTransRefCode callbacks.
		/// </summary>
		static Delegate cb_getTransRefCode;
		static Delegate GetGetTransRefCodeHandler ()
		{
			if (cb_getTransRefCode == null)
				cb_getTransRefCode = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetTransRefCode));
			return cb_getTransRefCode;
		}

		/// <summary>
		/// Getter callback for TransRefCode overrides.
		/// </summary>
		static IntPtr n_GetTransRefCode (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.TransRefCode);
		}

		static Delegate cb_setTransRefCode_Ljava_lang_String_;
		static Delegate GetSetTransRefCode_Ljava_lang_String_Handler ()
		{
			if (cb_setTransRefCode_Ljava_lang_String_ == null)
				cb_setTransRefCode_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetTransRefCode_Ljava_lang_String_));
			return cb_setTransRefCode_Ljava_lang_String_;
		}

		/// <summary>
		/// Setter callback for TransRefCode overrides.
		/// </summary>
		static void n_SetTransRefCode_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.TransRefCode = p0;
		}

		/// <summary>
		/// String property with the same shape as TransCurrCode, paired with the byte TransRefExp.
		/// </summary>
		public virtual unsafe string TransRefCode {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getTransRefCode' and count(parameter)=0]"
			[Register ("getTransRefCode", "()Ljava/lang/String;", "GetGetTransRefCodeHandler")]
			get {
				const string __id = "getTransRefCode.()Ljava/lang/String;";
				try {
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Copies the result and releases the reference.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setTransRefCode' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setTransRefCode", "(Ljava/lang/String;)V", "GetSetTransRefCode_Ljava_lang_String_Handler")]
			set {
				const string __id = "setTransRefCode.(Ljava/lang/String;)V";
				// Argument reference released after the call.
				IntPtr native_p0 = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Delegate cache for getTransRefExp callbacks.
		/// </summary>
		static Delegate cb_getTransRefExp;
		static Delegate GetGetTransRefExpHandler ()
		{
			if (cb_getTransRefExp == null)
				cb_getTransRefExp = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_B (n_GetTransRefExp));
			return cb_getTransRefExp;
		}

		/// <summary>
		/// Returns TransRefExp as a Java byte.
		/// </summary>
		static sbyte n_GetTransRefExp (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TransRefExp;
		}

		static Delegate cb_setTransRefExp_B;
		static Delegate GetSetTransRefExp_BHandler ()
		{
			if (cb_setTransRefExp_B == null)
				cb_setTransRefExp_B = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPB_V (n_SetTransRefExp_B));
			return cb_setTransRefExp_B;
		}

		/// <summary>
		/// Assigns the incoming byte.
		/// </summary>
		static void n_SetTransRefExp_B (IntPtr jnienv, IntPtr native__this, sbyte p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.TransRefExp = p0;
		}

		/// <summary>
		/// Signed byte, -128 to 127, set independently of TransRefCode.
		/// </summary>
		public virtual unsafe sbyte TransRefExp {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getTransRefExp' and count(parameter)=0]"
			[Register ("getTransRefExp", "()B", "GetGetTransRefExpHandler")]
			get {
				const string __id = "getTransRefExp.()B";
				try {
					// No reference handling for the primitive result.
					return _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setTransRefExp' and count(parameter)=1 and parameter[1][@type='byte']]"
			[Register ("setTransRefExp", "(B)V", "GetSetTransRefExp_BHandler")]
			set {
				const string __id = "setTransRefExp.(B)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// By-value slot for the byte.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for getUcPayPassTermType. It has no matching setter delegate, because the
		/// Java write goes through setPayPassTermType instead.
		/// </summary>
		static Delegate cb_getUcPayPassTermType;
		static Delegate GetGetUcPayPassTermTypeHandler ()
		{
			if (cb_getUcPayPassTermType == null)
				cb_getUcPayPassTermType = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_B (n_GetUcPayPassTermType));
			return cb_getUcPayPassTermType;
		}

		/// <summary>
		/// Returns the byte from the read-only property to Java.
		/// </summary>
		static sbyte n_GetUcPayPassTermType (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.UcPayPassTermType;
		}

		/// <summary>
		/// Only a getter is bound. Writes use SetPayPassTermType, a separate method with a
		/// different Java name, so the pair does not form a C# property.
		/// </summary>
		public virtual unsafe sbyte UcPayPassTermType {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getUcPayPassTermType' and count(parameter)=0]"
			[Register ("getUcPayPassTermType", "()B", "GetGetUcPayPassTermTypeHandler")]
			get {
				const string __id = "getUcPayPassTermType.()B";
				try {
					// Signed byte result, returned directly.
					return _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for getUdol callbacks.
		/// </summary>
		static Delegate cb_getUdol;
		static Delegate GetGetUdolHandler ()
		{
			if (cb_getUdol == null)
				cb_getUdol = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetUdol));
			return cb_getUdol;
		}

		/// <summary>
		/// Getter callback for Udol overrides.
		/// </summary>
		static IntPtr n_GetUdol (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Udol);
		}

		static Delegate cb_setUdol_Ljava_lang_String_;
		static Delegate GetSetUdol_Ljava_lang_String_Handler ()
		{
			if (cb_setUdol_Ljava_lang_String_ == null)
				cb_setUdol_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetUdol_Ljava_lang_String_));
			return cb_setUdol_Ljava_lang_String_;
		}

		/// <summary>
		/// Setter callback for Udol overrides.
		/// </summary>
		static void n_SetUdol_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Udol = p0;
		}

		/// <summary>
		/// String property; each access is a Java call on this object's handle.
		/// </summary>
		public virtual unsafe string Udol {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getUdol' and count(parameter)=0]"
			[Register ("getUdol", "()Ljava/lang/String;", "GetGetUdolHandler")]
			get {
				const string __id = "getUdol.()Ljava/lang/String;";
				try {
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Result reference consumed and deleted by GetString.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setUdol' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setUdol", "(Ljava/lang/String;)V", "GetSetUdol_Ljava_lang_String_Handler")]
			set {
				const string __id = "setUdol.(Ljava/lang/String;)V";
				// Argument reference deleted in the finally.
				IntPtr native_p0 = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Delegate cache for getVersion callbacks.
		/// </summary>
		static Delegate cb_getVersion;
		static Delegate GetGetVersionHandler ()
		{
			if (cb_getVersion == null)
				cb_getVersion = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetVersion));
			return cb_getVersion;
		}

		/// <summary>
		/// Getter callback for Version overrides.
		/// </summary>
		static IntPtr n_GetVersion (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Version);
		}

		static Delegate cb_setVersion_Ljava_lang_String_;
		static Delegate GetSetVersion_Ljava_lang_String_Handler ()
		{
			if (cb_setVersion_Ljava_lang_String_ == null)
				cb_setVersion_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetVersion_Ljava_lang_String_));
			return cb_setVersion_Ljava_lang_String_;
		}

		/// <summary>
		/// Setter callback for Version overrides.
		/// </summary>
		static void n_SetVersion_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Version = p0;
		}

		/// <summary>
		/// Reads and writes the Java object's version string; no managed copy is kept.
		/// </summary>
		public virtual unsafe string Version {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getVersion' and count(parameter)=0]"
			[Register ("getVersion", "()Ljava/lang/String;", "GetGetVersionHandler")]
			get {
				const string __id = "getVersion.()Ljava/lang/String;";
				try {
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Copies the string and frees the returned reference.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setVersion' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setVersion", "(Ljava/lang/String;)V", "GetSetVersion_Ljava_lang_String_Handler")]
			set {
				const string __id = "setVersion.(Ljava/lang/String;)V";
				// Created before the try so the finally can always release it.
				IntPtr native_p0 = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Delegate cache for getdDOL. This value is bound as a method pair (GetdDOL/SetdDOL)
		/// rather than a property.
		/// </summary>
		static Delegate cb_getdDOL;
		static Delegate GetGetdDOLHandler ()
		{
			if (cb_getdDOL == null)
				cb_getdDOL = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetdDOL));
			return cb_getdDOL;
		}

		/// <summary>
		/// Calls the virtual GetdDOL method, so a managed override supplies the string Java
		/// receives.
		/// </summary>
		static IntPtr n_GetdDOL (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.GetdDOL ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='getdDOL' and count(parameter)=0]"
		[Register ("getdDOL", "()Ljava/lang/String;", "GetGetdDOLHandler")]
		public virtual unsafe string GetdDOL ()
		{
			// Key "getdDOL.()Ljava/lang/String;" for the cached method ID.
			const string __id = "getdDOL.()Ljava/lang/String;";
			try {
				// Virtual dispatch for EmvApp, non-virtual for managed subclasses, as with the
				// property getters.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Copies the result and deletes its local reference.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for gettDOL, the companion of getdDOL.
		/// </summary>
		static Delegate cb_gettDOL;
		static Delegate GetGettDOLHandler ()
		{
			if (cb_gettDOL == null)
				cb_gettDOL = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GettDOL));
			return cb_gettDOL;
		}

		/// <summary>
		/// Getter callback that calls the virtual GettDOL method.
		/// </summary>
		static IntPtr n_GettDOL (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.GettDOL ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='gettDOL' and count(parameter)=0]"
		[Register ("gettDOL", "()Ljava/lang/String;", "GetGettDOLHandler")]
		public virtual unsafe string GettDOL ()
		{
			const string __id = "gettDOL.()Ljava/lang/String;";
			try {
				// Same invocation path as GetdDOL, with its own cached ID.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The returned reference passes to GetString and is freed there.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for setPayPassTermType, the write side of UcPayPassTermType.
		/// </summary>
		static Delegate cb_setPayPassTermType_B;
		static Delegate GetSetPayPassTermType_BHandler ()
		{
			if (cb_setPayPassTermType_B == null)
				cb_setPayPassTermType_B = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPB_V (n_SetPayPassTermType_B));
			return cb_setPayPassTermType_B;
		}

		/// <summary>
		/// Java calls setPayPassTermType here on a managed subclass; the byte goes to the virtual
		/// method.
		/// </summary>
		static void n_SetPayPassTermType_B (IntPtr jnienv, IntPtr native__this, sbyte p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetPayPassTermType (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setPayPassTermType' and count(parameter)=1 and parameter[1][@type='byte']]"
		[Register ("setPayPassTermType", "(B)V", "GetSetPayPassTermType_BHandler")]
		public virtual unsafe void SetPayPassTermType (sbyte p0)
		{
			// Signature "(B)V": one Java byte, no result.
			const string __id = "setPayPassTermType.(B)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The byte is stored by value, so the finally below has nothing to release.
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for setdDOL, the write side of GetdDOL.
		/// </summary>
		static Delegate cb_setdDOL_Ljava_lang_String_;
		static Delegate GetSetdDOL_Ljava_lang_String_Handler ()
		{
			if (cb_setdDOL_Ljava_lang_String_ == null)
				cb_setdDOL_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetdDOL_Ljava_lang_String_));
			return cb_setdDOL_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the borrowed Java string and passes it to the virtual SetdDOL.
		/// </summary>
		static void n_SetdDOL_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetdDOL (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='setdDOL' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setdDOL", "(Ljava/lang/String;)V", "GetSetdDOL_Ljava_lang_String_Handler")]
		public virtual unsafe void SetdDOL (string p0)
		{
			// Key "setdDOL.(Ljava/lang/String;)V" for the cached method ID.
			const string __id = "setdDOL.(Ljava/lang/String;)V";
			// The local reference for the argument is made before the try so the finally can
			// delete it on every path.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Released after the Java call returns or throws; the Java side keeps its own
				// reference to the stored value.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for settDOL, the write side of GettDOL.
		/// </summary>
		static Delegate cb_settDOL_Ljava_lang_String_;
		static Delegate GetSettDOL_Ljava_lang_String_Handler ()
		{
			if (cb_settDOL_Ljava_lang_String_ == null)
				cb_settDOL_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SettDOL_Ljava_lang_String_));
			return cb_settDOL_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the borrowed string argument and calls the virtual SettDOL.
		/// </summary>
		static void n_SettDOL_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<EmvApp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SettDOL (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvApp']/method[@name='settDOL' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("settDOL", "(Ljava/lang/String;)V", "GetSettDOL_Ljava_lang_String_Handler")]
		public virtual unsafe void SettDOL (string p0)
		{
			const string __id = "settDOL.(Ljava/lang/String;)V";
			// One local reference per call, deleted in the finally.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Frees the argument reference; the value stored by Java is unaffected.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}
	}
}
