/*
 * Binds two static Java methods that take an int, one of them also a string, and return a Java
 * string converted to C#. Each call packs its arguments on the stack and invokes the method by
 * name and JNI signature through _members. The four constants are character sets of fixed sizes.
 * CharAll has 62 characters (10 digits, 26 lowercase and 26 uppercase letters), CharLetter has 52,
 * CharHex has 16 and CharNumber has 10.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Brivovo.Utils
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.brivovo.utils']/class[@name='RandomUtils']"
	[global::Android.Runtime.Register ("com/brivovo/utils/RandomUtils", DoNotGenerateAcw=true)]
	public sealed partial class RandomUtils : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.brivovo.utils']/class[@name='RandomUtils']/field[@name='CHAR_ALL']"
		[Register ("CHAR_ALL")]
		public const string CharAll = (string) "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.brivovo.utils']/class[@name='RandomUtils']/field[@name='CHAR_HEX']"
		[Register ("CHAR_HEX")]
		public const string CharHex = (string) "0123456789ABCDEF";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.brivovo.utils']/class[@name='RandomUtils']/field[@name='CHAR_LETTER']"
		[Register ("CHAR_LETTER")]
		public const string CharLetter = (string) "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.brivovo.utils']/class[@name='RandomUtils']/field[@name='CHAR_NUMBER']"
		[Register ("CHAR_NUMBER")]
		public const string CharNumber = (string) "0123456789";

		/// <summary>
		/// JNI class handle for this binding's Java class, taken from _members like every other
		/// lookup in this type.
		/// </summary>
		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Hands the base class this type's member table, so member resolution targets the Java
		/// class named in _members.
		/// </summary>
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
		/// Runtime entry point for wrapping an existing Java reference; no new Java object is
		/// created here.
		/// </summary>
		internal RandomUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.brivovo.utils']/class[@name='RandomUtils']/constructor[@name='RandomUtils' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe RandomUtils () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means a Java object exists for this wrapper, so
			// constructing another would orphan it.
			if (Handle != IntPtr.Zero)
				return;

				// Start, bind, then finish: the Java object must be attached through SetHandle
				// before FinishCreateInstance runs the ()V constructor on it.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.utils']/class[@name='RandomUtils']/method[@name='generateHexString' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("generateHexString", "(I)Ljava/lang/String;", "")]
		public static unsafe string GenerateHexString (int p0)
		{
			// Only an int crosses into Java, passed by value in a single slot. No local reference
			// is created, so this method needs no try/finally.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			var __rm = _members.StaticMethods.InvokeObjectMethod ("generateHexString.(I)Ljava/lang/String;", __args);
			// TransferLocalRef lets the conversion take ownership of the returned Java string
			// reference and release it.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.utils']/class[@name='RandomUtils']/method[@name='generateString' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String']]"
		[Register ("generateString", "(ILjava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string GenerateString (int p0, string p1)
		{
			// p1 is converted before the try, so the finally block always has a reference to
			// delete, even if the Java call throws.
			IntPtr __p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Slot order follows the (ILjava/lang/String;) signature: the int goes first, then
				// the string.
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (__p1);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("generateString.(ILjava/lang/String;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (__p1);
			}
		}

		/// <summary>
		/// Static member table that binds the Java class name to this managed type, used by all
		/// calls and overrides above.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/brivovo/utils/RandomUtils", typeof (RandomUtils));
	}
}
