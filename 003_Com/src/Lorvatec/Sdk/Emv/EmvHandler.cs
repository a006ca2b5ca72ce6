/*
 * Binds the Java kernel com/lorvatec/sdk/emv/EmvHandler. An instance is obtained through the
 * static Instance property, which calls Java's getInstance and wraps the result, since the class
 * is sealed and its handle constructor internal. Every instance member calls its Java method
 * non-virtually through _members, passing object arguments as handles with null as Java null. The
 * two array-taking methods copy managed arrays into new Java arrays before the call and copy them
 * back in a finally block, so values Java writes into them reach the caller.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Lorvatec.Sdk.Emv {
	/// <summary>
	/// Java com.lorvatec.sdk.emv.EmvHandler: the contactless EMV kernel, one instance. It is
	/// loaded with applications and keys, then runs a transaction, exchanging APDUs with the card
	/// through the listener. Only the members the app calls are bound.
	/// </summary>
	[global::Android.Runtime.Register ("com/lorvatec/sdk/emv/EmvHandler", DoNotGenerateAcw=true)]
	public sealed class EmvHandler : global::Java.Lang.Object {

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/lorvatec/sdk/emv/EmvHandler", typeof (EmvHandler));

		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal: wrappers are made by the runtime, as inside Instance, not by callers.
		/// </summary>
		internal EmvHandler (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		public static unsafe EmvHandler Instance {
			[Register ("getInstance", "()Lcom/lorvatec/sdk/emv/EmvHandler;", "")]
			get {
				// Static call with no arguments; the result is a local reference to the Java
				// object.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getInstance.()Lcom/lorvatec/sdk/emv/EmvHandler;", null);
				// GetObject takes over the local reference and returns the managed wrapper for it,
				// which may be one already made for the same Java object.
				return global::Java.Lang.Object.GetObject<EmvHandler> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("delAllApp", "()V", "")]
		public unsafe void DelAllApp ()
		{
			// Takes no arguments, so the argument pointer is null; DelAllCapk works the same way.
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("delAllApp.()V", this, null);
		}

		[Register ("delAllCapk", "()V", "")]
		public unsafe void DelAllCapk ()
		{
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("delAllCapk.()V", this, null);
		}

		/// <summary>
		/// AddApp, AddCapk and KernelInit share one shape: the argument's handle is passed, null as
		/// Java null, and GC.KeepAlive holds the wrapper until Java returns.
		/// </summary>
		[Register ("addApp", "(Lcom/lorvatec/sdk/emv/EmvApp;)V", "")]
		public unsafe void AddApp (global::Com.Lorvatec.Sdk.Emv.EmvApp p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("addApp.(Lcom/lorvatec/sdk/emv/EmvApp;)V", this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		[Register ("addCapk", "(Lcom/lorvatec/sdk/emv/EmvCapk;)V", "")]
		public unsafe void AddCapk (global::Com.Lorvatec.Sdk.Emv.EmvCapk p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("addCapk.(Lcom/lorvatec/sdk/emv/EmvCapk;)V", this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		[Register ("kernelInit", "(Lcom/lorvatec/sdk/emv/EmvTermParam;)V", "")]
		public unsafe void KernelInit (global::Com.Lorvatec.Sdk.Emv.EmvTermParam p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("kernelInit.(Lcom/lorvatec/sdk/emv/EmvTermParam;)V", this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Runs a transaction with the card the listener exchanges APDUs with. 0 means done;
		/// negative values are the kernel's errors (-6: no application on the card matched). The
		/// three arrays are filled by Java and copied back.
		/// </summary>
		[Register ("emvTrans", "(Lcom/lorvatec/sdk/emv/EmvTransParam;Lcom/lorvatec/sdk/emv/OnEmvListener;[B[B[B)I", "")]
		public unsafe int EmvTrans (global::Com.Lorvatec.Sdk.Emv.EmvTransParam p0, global::Com.Lorvatec.Sdk.Emv.IOnEmvListener p1, byte[] p2, byte[] p3, byte[] p4)
		{
			// NewArray copies each managed array into a new Java byte array of the same length, so
			// Java can write into it but not resize it. The caller therefore fixes each buffer's
			// size: a 4-byte p2 becomes a 4-byte Java array, and only those 4 bytes come back.
			IntPtr native_p2 = JNIEnv.NewArray (p2);
			IntPtr native_p3 = JNIEnv.NewArray (p3);
			IntPtr native_p4 = JNIEnv.NewArray (p4);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (native_p2);
				__args [3] = new JniArgumentValue (native_p3);
				__args [4] = new JniArgumentValue (native_p4);
				// The kernel's status is returned as is, but the copy-back below still runs before
				// the caller receives it.
				return _members.InstanceMethods.InvokeNonvirtualInt32Method ("emvTrans.(Lcom/lorvatec/sdk/emv/EmvTransParam;Lcom/lorvatec/sdk/emv/OnEmvListener;[B[B[B)I", this, __args);
			} finally {
				// Runs even when the call throws, so each buffer is copied back and its local
				// reference freed in both cases; a null array is skipped, having nothing to copy
				// into.
				if (p2 != null) {
					JNIEnv.CopyArray (native_p2, p2);
					JNIEnv.DeleteLocalRef (native_p2);
				}
				if (p3 != null) {
					JNIEnv.CopyArray (native_p3, p3);
					JNIEnv.DeleteLocalRef (native_p3);
				}
				if (p4 != null) {
					JNIEnv.CopyArray (native_p4, p4);
					JNIEnv.DeleteLocalRef (native_p4);
				}
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Puts the track 2 data and the card number of the last transaction into the first
		/// element of each array.
		/// </summary>
		[Register ("getTrack2AndPAN", "([Ljava/lang/String;[Ljava/lang/String;)V", "")]
		public unsafe void GetTrack2AndPAN (string[] p0, string[] p1)
		{
			// The strings cross as new Java String arrays of the same length, so each array needs
			// at least one element for Java to fill its first slot. With new string[1], p0[0]
			// afterwards holds whatever Java stored there.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("getTrack2AndPAN.([Ljava/lang/String;[Ljava/lang/String;)V", this, __args);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}
		}
	}
}
