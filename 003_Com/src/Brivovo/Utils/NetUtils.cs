/*
 * Exposes the static methods of a Java utility class to C#, marshaling each call across JNI. Every
 * wrapper turns its managed arguments into JNI values and packs them, in Java parameter order,
 * into a stack-allocated argument array. It then invokes the static method chosen by its
 * name-plus-signature key through the shared _members table. Returned Java strings, maps and
 * booleans are converted back to managed values. Every local reference a wrapper creates is
 * deleted in a finally block. The two scheme constants and the peer members below let the runtime
 * bind a C# object to a Java instance.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Brivovo.Utils
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.brivovo.utils']/class[@name='NetUtils']"
	[global::Android.Runtime.Register ("com/brivovo/utils/NetUtils", DoNotGenerateAcw=true)]
	public sealed partial class NetUtils : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.brivovo.utils']/class[@name='NetUtils']/field[@name='SCHEME_HTTP']"
		[Register ("SCHEME_HTTP")]
		public const string SchemeHttp = (string) "http";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.brivovo.utils']/class[@name='NetUtils']/field[@name='SCHEME_HTTPS']"
		[Register ("SCHEME_HTTPS")]
		public const string SchemeHttps = (string) "https";

		/// <summary>
		/// Raw JNI handle of the Java peer class, read from _members; new hides the inherited
		/// member of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Hidden from the debugger and IntelliSense. It hands the base class the same _members
		/// table that the static calls use, so instance and static lookups resolve against one Java
		/// class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType both come from _members, so the base class sees this
		/// binding's Java class and its managed type as one consistent pair.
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
		/// Used by the runtime to wrap a Java reference that already exists; transfer tells whether
		/// this wrapper takes over the reference or leaves it with the caller.
		/// </summary>
		internal NetUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.brivovo.utils']/class[@name='NetUtils']/constructor[@name='NetUtils' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe NetUtils () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java instance is already bound to this wrapper, and
			// creating a second one would leave it orphaned, so construction stops here.
			if (Handle != IntPtr.Zero)
				return;

				// These three steps must run in this order. StartCreateInstance obtains the Java
				// object for the ()V constructor, SetHandle binds it to this wrapper and takes
				// over the local reference, and FinishCreateInstance completes construction on the
				// now-bound object.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.utils']/class[@name='NetUtils']/method[@name='getMap' and count(parameter)=5 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.util.Map<java.lang.String, java.lang.String>']]"
		[Register ("getMap", "(Ljava/lang/String;Ljava/lang/String;ILjava/lang/String;Ljava/util/Map;)Ljava/util/Map;", "")]
		public static unsafe global::System.Collections.Generic.IDictionary<string, string> GetMap (string p0, string p1, int p2, string p3, global::System.Collections.Generic.IDictionary<string, string> p4)
		{
			// The three strings and the map become JNI local references before the try, so the
			// finally block can always release them. The int p2 needs no conversion and is passed
			// by value.
			IntPtr __p0 = JNIEnv.NewString (p0);
			IntPtr __p1 = JNIEnv.NewString (p1);
			IntPtr __p3 = JNIEnv.NewString (p3);
			// Converts the C# dictionary into a Java map reference, because the Java method
			// expects a java.util.Map and not a managed object.
			IntPtr __p4 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p4);
			try {
				// Five slots, one per Java parameter, allocated on the stack. JNI arguments are
				// positional, so slot order must match the signature: String, String, int, String,
				// Map.
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (__p0);
				__args [1] = new JniArgumentValue (__p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (__p3);
				__args [4] = new JniArgumentValue (__p4);
				// The key joins the Java method name to its JNI signature, which selects this
				// exact static method. The trailing Ljava/util/Map; means a Java map is returned.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getMap.(Ljava/lang/String;Ljava/lang/String;ILjava/lang/String;Ljava/util/Map;)Ljava/util/Map;", __args);
				// TransferLocalRef gives the returned local reference to the new JavaDictionary
				// wrapper, so the finally block does not delete it.
				return global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (__p0);
				JNIEnv.DeleteLocalRef (__p1);
				JNIEnv.DeleteLocalRef (__p3);
				JNIEnv.DeleteLocalRef (__p4);
				// Keeps p4 reachable until Java has returned, so a Java-backed dictionary passed
				// in cannot be finalized and lose its handle in the middle of the call.
				GC.KeepAlive (p4);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.utils']/class[@name='NetUtils']/method[@name='getString' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int'] and parameter[4][@type='java.lang.String']]"
		[Register ("getString", "(Ljava/lang/String;Ljava/lang/String;ILjava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string GetString (string p0, string p1, int p2, string p3)
		{
			// Same shape as GetMap without a fifth argument: three string references plus the int,
			// in four slots.
			IntPtr __p0 = JNIEnv.NewString (p0);
			IntPtr __p1 = JNIEnv.NewString (p1);
			IntPtr __p3 = JNIEnv.NewString (p3);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (__p0);
				__args [1] = new JniArgumentValue (__p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (__p3);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getString.(Ljava/lang/String;Ljava/lang/String;ILjava/lang/String;)Ljava/lang/String;", __args);
				// Converts the returned Java String into a C# string and releases its local
				// reference under TransferLocalRef.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (__p0);
				JNIEnv.DeleteLocalRef (__p1);
				JNIEnv.DeleteLocalRef (__p3);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.utils']/class[@name='NetUtils']/method[@name='getString' and count(parameter)=5 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.util.List<org.apache.http.NameValuePair>']]"
		[Register ("getString", "(Ljava/lang/String;Ljava/lang/String;ILjava/lang/String;Ljava/util/List;)Ljava/lang/String;", "")]
		public static unsafe string GetString (string p0, string p1, int p2, string p3, global::System.Collections.Generic.IList<global::Org.Apache.Http.INameValuePair> p4)
		{
			IntPtr __p0 = JNIEnv.NewString (p0);
			IntPtr __p1 = JNIEnv.NewString (p1);
			IntPtr __p3 = JNIEnv.NewString (p3);
			// Converts the list of name-value pairs into a java.util.List reference, matching the
			// List<NameValuePair> parameter of the Java method.
			IntPtr __p4 = global::Android.Runtime.JavaList<global::Org.Apache.Http.INameValuePair>.ToLocalJniHandle (p4);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (__p0);
				__args [1] = new JniArgumentValue (__p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (__p3);
				__args [4] = new JniArgumentValue (__p4);
				// The Ljava/util/List; entry in the key routes this call to the list overload of
				// getString instead of the map overload below. All three overloads share the name
				// and differ only in this fifth-parameter type.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getString.(Ljava/lang/String;Ljava/lang/String;ILjava/lang/String;Ljava/util/List;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (__p0);
				JNIEnv.DeleteLocalRef (__p1);
				JNIEnv.DeleteLocalRef (__p3);
				JNIEnv.DeleteLocalRef (__p4);
				GC.KeepAlive (p4);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.utils']/class[@name='NetUtils']/method[@name='getString' and count(parameter)=5 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.util.Map<java.lang.String, java.lang.String>']]"
		[Register ("getString", "(Ljava/lang/String;Ljava/lang/String;ILjava/lang/String;Ljava/util/Map;)Ljava/lang/String;", "")]
		public static unsafe string GetString (string p0, string p1, int p2, string p3, global::System.Collections.Generic.IDictionary<string, string> p4)
		{
			IntPtr __p0 = JNIEnv.NewString (p0);
			IntPtr __p1 = JNIEnv.NewString (p1);
			IntPtr __p3 = JNIEnv.NewString (p3);
			// Same map conversion as GetMap; only the Java return type differs, String instead of
			// Map.
			IntPtr __p4 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p4);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (__p0);
				__args [1] = new JniArgumentValue (__p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (__p3);
				__args [4] = new JniArgumentValue (__p4);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getString.(Ljava/lang/String;Ljava/lang/String;ILjava/lang/String;Ljava/util/Map;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (__p0);
				JNIEnv.DeleteLocalRef (__p1);
				JNIEnv.DeleteLocalRef (__p3);
				JNIEnv.DeleteLocalRef (__p4);
				GC.KeepAlive (p4);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.utils']/class[@name='NetUtils']/method[@name='isNetworkAvailable' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("isNetworkAvailable", "(Landroid/content/Context;)Z", "")]
		public static unsafe bool IsNetworkAvailable (global::Android.Content.Context p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null Context is sent as IntPtr.Zero, which Java receives as null. Otherwise
				// the wrapper's existing handle is passed without creating a new reference, so
				// there is nothing to delete afterward.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Z in the signature marks a Java boolean return, which is read straight into a C#
				// bool with no reference to convert.
				return _members.StaticMethods.InvokeBooleanMethod ("isNetworkAvailable.(Landroid/content/Context;)Z", __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.utils']/class[@name='NetUtils']/method[@name='postFile' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.io.File']]"
		[Register ("postFile", "(Ljava/lang/String;Ljava/io/File;)Z", "")]
		public static unsafe bool PostFile (string p0, global::Java.IO.File p1)
		{
			// Only the string needs a new local reference; the File is passed through its existing
			// handle, with null becoming IntPtr.Zero.
			IntPtr __p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (__p0);
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				return _members.StaticMethods.InvokeBooleanMethod ("postFile.(Ljava/lang/String;Ljava/io/File;)Z", __args);
			} finally {
				JNIEnv.DeleteLocalRef (__p0);
				// Only the File's raw handle crossed into Java, so its wrapper must stay alive
				// until the call returns.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// The shared JNI member table for the Java class named here, created once during type
		/// initialization. Every static call, the constructor and the overrides above resolve
		/// through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/brivovo/utils/NetUtils", typeof (NetUtils));
	}
}
