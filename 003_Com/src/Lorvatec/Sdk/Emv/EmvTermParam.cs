/*
 * Exposes the static fields of the Java class com/lorvatec/sdk/emv/EmvTermParam to C# through JNI,
 * so managed code can read and write the settings that Java code in the same process sees. Every
 * field is static on the Java side, so the properties are static too: no instance is needed, and a
 * value set here is what every later Java reader and managed read gets. All access goes through
 * the single _members cache, which finds each field by its name plus its JNI type signature.
 * String fields cross as java.lang.String references, and byte fields cross as sbyte.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Lorvatec.Sdk.Emv
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvTermParam']"
	[global::Android.Runtime.Register ("com/lorvatec/sdk/emv/EmvTermParam", DoNotGenerateAcw=true)]
	public class EmvTermParam : global::Java.Lang.Object {
		/// <summary>
		/// Holds the JNI class reference and caches field and method IDs on first use, keyed by the
		/// strings passed to it. A key that does not exactly match the Java field's name and type
		/// makes that lookup fail at run time, not at build time.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/lorvatec/sdk/emv/EmvTermParam", typeof (EmvTermParam));

		internal static IntPtr class_ref {
			get {
				// Raw handle of the Java class, for other bindings in this assembly that make JNI
				// calls against it. The reference belongs to the _members cache, so callers must
				// not delete it.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Hands the shared cache to the Java.Lang.Object base so calls the base makes on this
			// instance resolve against this Java class.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// ThresholdClass and ThresholdType report the Java class and managed type this binding
			// stands for. This lets the base tell a managed subclass apart from this binding
			// itself.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists. The transfer argument says whether the wrapper
		/// takes over javaReference and releases it, or only copies it.
		/// </summary>
		protected EmvTermParam (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvTermParam']/constructor[@name='EmvTermParam' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe EmvTermParam () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Base construction may already have attached a Java object, for example when Java
			// created the instance and the runtime built its managed peer. Returning here keeps a
			// second Java object from being made.
			if (Handle != IntPtr.Zero)
				return;

			// Passing GetType() rather than this class lets a managed subclass get its own Java
			// type. The "()V" signature selects the no-argument Java constructor.
			JniObjectReference created = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// The handle must be set before FinishCreateInstance, because that call runs the
			// constructor on this instance. TransferLocalRef makes the wrapper keep its own
			// reference and release the local one.
			SetHandle (created.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvTermParam']/field[@name='acquirerID']"
		[Register ("acquirerID")]
		public static string AcquirerID {
			get {
				// The field read yields a local reference; because of TransferLocalRef, GetString
				// turns it into a managed string and then releases it. A Java null comes back as
				// null. Each read is a fresh JNI call, so a value changed by Java code shows up at
				// once.
				return JNIEnv.GetString (_members.StaticFields.GetObjectValue ("acquirerID.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// NewString creates a local java.lang.String. Storing it in the static field gives
				// the JVM its own reference, so the local one can be dropped afterwards. Passing
				// null stores Java null.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue ("acquirerID.Ljava/lang/String;", new Java.Interop.JniObjectReference (native_value));
				} finally {
					// Deleting in finally frees the local reference even when SetValue throws.
					// Without it, each set would leave a local reference alive until the current
					// JNI frame ends.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvTermParam']/field[@name='addTermCapa']"
		[Register ("addTermCapa")]
		public static string AddTermCapa {
			get {
				// Same read path as AcquirerID. The "Ljava/lang/String;" suffix is the JNI
				// descriptor and must match the Java field's declared type, or the lookup fails.
				return JNIEnv.GetString (_members.StaticFields.GetObjectValue ("addTermCapa.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue ("addTermCapa.Ljava/lang/String;", new Java.Interop.JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvTermParam']/field[@name='emvParamFilePath']"
		[Register ("emvParamFilePath")]
		public static string EmvParamFilePath {
			get {
				return JNIEnv.GetString (_members.StaticFields.GetObjectValue ("emvParamFilePath.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue ("emvParamFilePath.Ljava/lang/String;", new Java.Interop.JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvTermParam']/field[@name='emvTest']"
		[Register ("emvTest")]
		public static sbyte EmvTest {
			get {
				// "B" is the JNI descriptor for Java byte, which is signed, so values range from
				// -128 to 127. A Java value with bit pattern 0xFF reads here as -1.
				return _members.StaticFields.GetSByteValue ("emvTest.B");
			}
			set {
				// To store a value above 127, cast it. For example, unchecked((sbyte)200) gives
				// -56, which has the bit pattern 0xC8 that the Java side sees.
				_members.StaticFields.SetValue ("emvTest.B", value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvTermParam']/field[@name='hostType']"
		[Register ("hostType")]
		public static sbyte HostType {
			get {
				// Each call reads the Java static field directly and nothing is cached on the
				// managed side. This getter and its setter therefore agree with any Java code that
				// touches the same field.
				return _members.StaticFields.GetSByteValue ("hostType.B");
			}
			set {
				_members.StaticFields.SetValue ("hostType.B", value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvTermParam']/field[@name='ifd']"
		[Register ("ifd")]
		public static string Ifd {
			get {
				// The property name follows the Java field name as it stands. The lookup key must
				// keep the exact case "ifd".
				return JNIEnv.GetString (_members.StaticFields.GetObjectValue ("ifd.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue ("ifd.Ljava/lang/String;", new Java.Interop.JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvTermParam']/field[@name='merchantCode']"
		[Register ("merchantCode")]
		public static string MerchantCode {
			get {
				return JNIEnv.GetString (_members.StaticFields.GetObjectValue ("merchantCode.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue ("merchantCode.Ljava/lang/String;", new Java.Interop.JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvTermParam']/field[@name='merchantID']"
		[Register ("merchantID")]
		public static string MerchantID {
			get {
				return JNIEnv.GetString (_members.StaticFields.GetObjectValue ("merchantID.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue ("merchantID.Ljava/lang/String;", new Java.Interop.JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvTermParam']/field[@name='merchantNameLocation']"
		[Register ("merchantNameLocation")]
		public static string MerchantNameLocation {
			get {
				return JNIEnv.GetString (_members.StaticFields.GetObjectValue ("merchantNameLocation.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue ("merchantNameLocation.Ljava/lang/String;", new Java.Interop.JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvTermParam']/field[@name='printfDebugInfo']"
		[Register ("printfDebugInfo")]
		public static sbyte PrintfDebugInfo {
			get {
				return _members.StaticFields.GetSByteValue ("printfDebugInfo.B");
			}
			set {
				_members.StaticFields.SetValue ("printfDebugInfo.B", value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvTermParam']/field[@name='rfCVMLmtFlg']"
		[Register ("rfCVMLmtFlg")]
		public static sbyte RfCVMLmtFlg {
			get {
				// This and the other rf byte fields are separate Java statics. Setting one leaves
				// the rest unchanged, so each must be written on its own.
				return _members.StaticFields.GetSByteValue ("rfCVMLmtFlg.B");
			}
			set {
				_members.StaticFields.SetValue ("rfCVMLmtFlg.B", value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvTermParam']/field[@name='rfFLmtFlg']"
		[Register ("rfFLmtFlg")]
		public static sbyte RfFLmtFlg {
			get {
				return _members.StaticFields.GetSByteValue ("rfFLmtFlg.B");
			}
			set {
				_members.StaticFields.SetValue ("rfFLmtFlg.B", value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvTermParam']/field[@name='rfStatusCheckFlg']"
		[Register ("rfStatusCheckFlg")]
		public static sbyte RfStatusCheckFlg {
			get {
				return _members.StaticFields.GetSByteValue ("rfStatusCheckFlg.B");
			}
			set {
				_members.StaticFields.SetValue ("rfStatusCheckFlg.B", value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvTermParam']/field[@name='rfTxnLmtFlg']"
		[Register ("rfTxnLmtFlg")]
		public static sbyte RfTxnLmtFlg {
			get {
				return _members.StaticFields.GetSByteValue ("rfTxnLmtFlg.B");
			}
			set {
				_members.StaticFields.SetValue ("rfTxnLmtFlg.B", value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvTermParam']/field[@name='rfZeroAmtNoAllowed']"
		[Register ("rfZeroAmtNoAllowed")]
		public static sbyte RfZeroAmtNoAllowed {
			get {
				// The byte is passed to Java exactly as given. This binding checks neither range
				// nor meaning, so any sbyte value is accepted.
				return _members.StaticFields.GetSByteValue ("rfZeroAmtNoAllowed.B");
			}
			set {
				_members.StaticFields.SetValue ("rfZeroAmtNoAllowed.B", value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvTermParam']/field[@name='termCapa']"
		[Register ("termCapa")]
		public static string TermCapa {
			get {
				// Returns null rather than an empty string when the Java field holds null. Callers
				// that concatenate or parse the value need to handle both.
				return JNIEnv.GetString (_members.StaticFields.GetObjectValue ("termCapa.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue ("termCapa.Ljava/lang/String;", new Java.Interop.JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvTermParam']/field[@name='termFLmtFlg']"
		[Register ("termFLmtFlg")]
		public static sbyte TermFLmtFlg {
			get {
				return _members.StaticFields.GetSByteValue ("termFLmtFlg.B");
			}
			set {
				_members.StaticFields.SetValue ("termFLmtFlg.B", value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvTermParam']/field[@name='termID']"
		[Register ("termID")]
		public static string TermID {
			get {
				// The setter uses the same create, store, delete-in-finally sequence as the other
				// string properties. Moving the delete before SetValue would store a reference
				// that is no longer valid.
				return JNIEnv.GetString (_members.StaticFields.GetObjectValue ("termID.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue ("termID.Ljava/lang/String;", new Java.Interop.JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvTermParam']/field[@name='terminalCountry']"
		[Register ("terminalCountry")]
		public static string TerminalCountry {
			get {
				return JNIEnv.GetString (_members.StaticFields.GetObjectValue ("terminalCountry.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue ("terminalCountry.Ljava/lang/String;", new Java.Interop.JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvTermParam']/field[@name='termSMSupportIndicator']"
		[Register ("termSMSupportIndicator")]
		public static sbyte TermSMSupportIndicator {
			get {
				// Changing this field affects every reader in the process at once, including Java
				// code already holding the class, because no per-instance copy exists.
				return _members.StaticFields.GetSByteValue ("termSMSupportIndicator.B");
			}
			set {
				_members.StaticFields.SetValue ("termSMSupportIndicator.B", value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvTermParam']/field[@name='termType']"
		[Register ("termType")]
		public static sbyte TermType {
			get {
				return _members.StaticFields.GetSByteValue ("termType.B");
			}
			set {
				_members.StaticFields.SetValue ("termType.B", value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvTermParam']/field[@name='tranCurrCode']"
		[Register ("tranCurrCode")]
		public static string TranCurrCode {
			get {
				// Reads and writes the whole string in one JNI call. Nothing here checks its
				// length or format before it reaches Java.
				return JNIEnv.GetString (_members.StaticFields.GetObjectValue ("tranCurrCode.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue ("tranCurrCode.Ljava/lang/String;", new Java.Interop.JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvTermParam']/field[@name='tranCurrExp']"
		[Register ("tranCurrExp")]
		public static sbyte TranCurrExp {
			get {
				// A plain static byte read with no conversion other than the signed Java byte
				// becoming sbyte.
				return _members.StaticFields.GetSByteValue ("tranCurrExp.B");
			}
			set {
				_members.StaticFields.SetValue ("tranCurrExp.B", value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvTermParam']/field[@name='tranRefCurr']"
		[Register ("tranRefCurr")]
		public static string TranRefCurr {
			get {
				// Same string path as TranCurrCode. The two are distinct Java fields, so setting
				// one does not change the other.
				return JNIEnv.GetString (_members.StaticFields.GetObjectValue ("tranRefCurr.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue ("tranRefCurr.Ljava/lang/String;", new Java.Interop.JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvTermParam']/field[@name='tranRefCurrExp']"
		[Register ("tranRefCurrExp")]
		public static sbyte TranRefCurrExp {
			get {
				// Read and written independently of TranRefCurr. Nothing here keeps the pair
				// consistent.
				return _members.StaticFields.GetSByteValue ("tranRefCurrExp.B");
			}
			set {
				_members.StaticFields.SetValue ("tranRefCurrExp.B", value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvTermParam']/field[@name='useCallBackApdu']"
		[Register ("useCallBackApdu")]
		public static sbyte UseCallBackApdu {
			get {
				// Both accessors depend on the exact key "useCallBackApdu.B". If the Java field's
				// type stopped being byte, both would fail at run time.
				return _members.StaticFields.GetSByteValue ("useCallBackApdu.B");
			}
			set {
				_members.StaticFields.SetValue ("useCallBackApdu.B", value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvTermParam']/field[@name='useFangba']"
		[Register ("useFangba")]
		public static sbyte UseFangba {
			get {
				// The string key must keep the Java field name exactly. Renaming the key breaks
				// the lookup, while renaming only the C# property does not.
				return _members.StaticFields.GetSByteValue ("useFangba.B");
			}
			set {
				_members.StaticFields.SetValue ("useFangba.B", value);
			}
		}
	}
}
