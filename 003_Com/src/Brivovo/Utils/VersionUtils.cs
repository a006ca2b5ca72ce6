/*
 * Binds static Java methods that take an Android Context, sometimes followed by one or two
 * strings, and return nothing, an int or a string. Each wrapper passes the Context through its
 * existing handle, sending null as IntPtr.Zero. String arguments become local references that are
 * deleted in finally, and the Context wrapper is kept alive until the call returns. Overloads with
 * the same Java name are told apart only by the JNI signature in their lookup keys, so each key
 * must stay in step with its parameter list.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Brivovo.Utils
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.brivovo.utils']/class[@name='VersionUtils']"
	[global::Android.Runtime.Register ("com/brivovo/utils/VersionUtils", DoNotGenerateAcw=true)]
	public sealed partial class VersionUtils : global::Java.Lang.Object {

		/// <summary>
		/// JNI handle of the bound Java class, read from _members.
		/// </summary>
		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Gives the base class this type's member table so that its lookups target the same Java
		/// class.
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
		/// Wraps an existing Java reference; ownership follows the transfer argument.
		/// </summary>
		internal VersionUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.brivovo.utils']/class[@name='VersionUtils']/constructor[@name='VersionUtils' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe VersionUtils () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// An attached handle means a Java instance already exists for this wrapper, so no
			// second one is created.
			if (Handle != IntPtr.Zero)
				return;

				// The Java object must be bound through SetHandle between StartCreateInstance and
				// FinishCreateInstance; reordering would leave the constructor running on an
				// unbound wrapper.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.utils']/class[@name='VersionUtils']/method[@name='checkForUpdates' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[Register ("checkForUpdates", "(Landroid/content/Context;Ljava/lang/String;)V", "")]
		public static unsafe void CheckForUpdates (global::Android.Content.Context p0, string p1)
		{
			// Only the string needs a new local reference. The Context is borrowed by handle, so
			// it is kept alive rather than deleted.
			IntPtr __p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (__p1);
				// V in the signature marks a void Java method, so InvokeVoidMethod is used and
				// nothing is converted back.
				_members.StaticMethods.InvokeVoidMethod ("checkForUpdates.(Landroid/content/Context;Ljava/lang/String;)V", __args);
			} finally {
				JNIEnv.DeleteLocalRef (__p1);
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.utils']/class[@name='VersionUtils']/method[@name='checkForUpdates' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[Register ("checkForUpdates", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static unsafe void CheckForUpdates (global::Android.Content.Context p0, string p1, string p2)
		{
			IntPtr __p1 = JNIEnv.NewString (p1);
			// Both strings become local references, and the finally block releases them together.
			IntPtr __p2 = JNIEnv.NewString (p2);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (__p1);
				__args [2] = new JniArgumentValue (__p2);
				// The extra Ljava/lang/String; in this key separates the three-parameter
				// checkForUpdates from the two-parameter overload above.
				_members.StaticMethods.InvokeVoidMethod ("checkForUpdates.(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)V", __args);
			} finally {
				JNIEnv.DeleteLocalRef (__p1);
				JNIEnv.DeleteLocalRef (__p2);
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.utils']/class[@name='VersionUtils']/method[@name='getLocalVersionCode' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getLocalVersionCode", "(Landroid/content/Context;)I", "")]
		public static unsafe int GetLocalVersionCode (global::Android.Content.Context p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				return _members.StaticMethods.InvokeInt32Method ("getLocalVersionCode.(Landroid/content/Context;)I", __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.utils']/class[@name='VersionUtils']/method[@name='getLocalVersionCode' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[Register ("getLocalVersionCode", "(Landroid/content/Context;Ljava/lang/String;)I", "")]
		public static unsafe int GetLocalVersionCode (global::Android.Content.Context p0, string p1)
		{
			IntPtr __p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (__p1);
				// The two slots must keep the (Context, String) order of the signature, because
				// JNI arguments are positional.
				return _members.StaticMethods.InvokeInt32Method ("getLocalVersionCode.(Landroid/content/Context;Ljava/lang/String;)I", __args);
			} finally {
				JNIEnv.DeleteLocalRef (__p1);
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.utils']/class[@name='VersionUtils']/method[@name='getLocalVersionName' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getLocalVersionName", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetLocalVersionName (global::Android.Content.Context p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getLocalVersionName.(Landroid/content/Context;)Ljava/lang/String;", __args);
				// The returned Java string's local reference is consumed by the conversion under
				// TransferLocalRef.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.utils']/class[@name='VersionUtils']/method[@name='getLocalVersionName' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[Register ("getLocalVersionName", "(Landroid/content/Context;Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string GetLocalVersionName (global::Android.Content.Context p0, string p1)
		{
			IntPtr __p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (__p1);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getLocalVersionName.(Landroid/content/Context;Ljava/lang/String;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (__p1);
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.utils']/class[@name='VersionUtils']/method[@name='getRemoteVersionCode' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[Register ("getRemoteVersionCode", "(Landroid/content/Context;Ljava/lang/String;)I", "")]
		public static unsafe int GetRemoteVersionCode (global::Android.Content.Context p0, string p1)
		{
			IntPtr __p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (__p1);
				// Same (Context, String) to int shape as the two-argument GetLocalVersionCode, but
				// the key binds it to a different Java method.
				return _members.StaticMethods.InvokeInt32Method ("getRemoteVersionCode.(Landroid/content/Context;Ljava/lang/String;)I", __args);
			} finally {
				JNIEnv.DeleteLocalRef (__p1);
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.utils']/class[@name='VersionUtils']/method[@name='getRemoteVersionName' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[Register ("getRemoteVersionName", "(Landroid/content/Context;Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string GetRemoteVersionName (global::Android.Content.Context p0, string p1)
		{
			IntPtr __p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (__p1);
				// Same (Context, String) to string shape as GetLocalVersionName; only the method
				// name in the key differs.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getRemoteVersionName.(Landroid/content/Context;Ljava/lang/String;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (__p1);
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Member table tying the Java class name to this managed type; it is initialized once and
		/// used by every call above.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/brivovo/utils/VersionUtils", typeof (VersionUtils));
	}
}
