/*
 * Binds static Java conversion methods that each take one byte array or string and return a string
 * or byte array. Each wrapper converts its argument into a JNI local reference, invokes the method
 * by name and signature through _members, converts the result back, and deletes the reference in
 * finally. ConvertBytesToHex differs from the rest: after the call it copies the Java array back
 * into the managed array. As a result, the caller's bytes match whatever the Java side left in
 * them.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Brivovo.Utils
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.brivovo.utils']/class[@name='StringUtils']"
	[global::Android.Runtime.Register ("com/brivovo/utils/StringUtils", DoNotGenerateAcw=true)]
	public sealed partial class StringUtils : global::Java.Lang.Object {

		/// <summary>
		/// JNI handle of the bound Java class, supplied by _members.
		/// </summary>
		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Exposes _members to the base class; the same table serves the constructor and every
		/// static call.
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
		/// Wraps a Java reference that already exists; transfer decides who owns it.
		/// </summary>
		internal StringUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.brivovo.utils']/class[@name='StringUtils']/constructor[@name='StringUtils' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe StringUtils () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skip creation when a Java object is already attached, to avoid making a second one.
			if (Handle != IntPtr.Zero)
				return;

				// StartCreateInstance, SetHandle and FinishCreateInstance must run in this order,
				// binding the new Java object before its ()V constructor completes.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.utils']/class[@name='StringUtils']/method[@name='convertBytesToHex' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("convertBytesToHex", "([B)Ljava/lang/String;", "")]
		public static unsafe string ConvertBytesToHex (byte[] p0)
		{
			// NewArray copies p0 into a new Java byte[], the type that the ([B) signature expects.
			IntPtr __p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (__p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("convertBytesToHex.([B)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Copy-back and delete run only for a non-null array. CopyArray writes the Java
				// array's contents into p0, so an 8-byte input holds whatever 8 bytes the Java
				// array contains after the call.
				if (p0 != null) {
					JNIEnv.CopyArray (__p0, p0);
					JNIEnv.DeleteLocalRef (__p0);
				}
				// Keeps the managed array reachable until the copy-back has finished.
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.utils']/class[@name='StringUtils']/method[@name='convertHexToBinary' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("convertHexToBinary", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string ConvertHexToBinary (string p0)
		{
			// The remaining methods share one shape: one string in as a local reference, one
			// static call, one result out, and the reference deleted in finally even if the call
			// throws.
			IntPtr __p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (__p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("convertHexToBinary.(Ljava/lang/String;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (__p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.utils']/class[@name='StringUtils']/method[@name='convertHexToBytes' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("convertHexToBytes", "(Ljava/lang/String;)[B", "")]
		public static unsafe byte[] ConvertHexToBytes (string p0)
		{
			IntPtr __p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (__p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("convertHexToBytes.(Ljava/lang/String;)[B", __args);
				// GetArray with typeof(byte) turns the returned Java byte[] into a managed array
				// and releases the Java reference under TransferLocalRef. The cast is needed
				// because GetArray returns a general Array.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				JNIEnv.DeleteLocalRef (__p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.utils']/class[@name='StringUtils']/method[@name='convertStringToHex' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("convertStringToHex", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string ConvertStringToHex (string p0)
		{
			IntPtr __p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (__p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("convertStringToHex.(Ljava/lang/String;)Ljava/lang/String;", __args);
				// The Java String result is converted and its local reference released in a single
				// step.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (__p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.utils']/class[@name='StringUtils']/method[@name='covertHexToASCII' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("covertHexToASCII", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string CovertHexToASCII (string p0)
		{
			IntPtr __p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (__p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("covertHexToASCII.(Ljava/lang/String;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (__p0);
			}
		}

		/// <summary>
		/// Member table keyed by the Java class name; every JNI lookup in this type goes through
		/// it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/brivovo/utils/StringUtils", typeof (StringUtils));
	}
}
