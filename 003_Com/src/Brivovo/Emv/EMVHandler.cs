using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Brivovo.Emv {
	/// <summary>
	/// Java com.brivovo.emv.EMVHandler: the EMV kernel side a reader handler (SppHandler,
	/// BleHandler) shares. Only the members the app calls are bound.
	/// </summary>
	[global::Android.Runtime.Register ("com/brivovo/emv/EMVHandler", DoNotGenerateAcw=true)]
	public abstract class EMVHandler : global::Java.Lang.Object {

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/brivovo/emv/EMVHandler", typeof (EMVHandler));

		internal static IntPtr class_ref {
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

		protected EMVHandler (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register ("addEMVListener", "(Lcom/brivovo/emv/EMVListener;)V", "")]
		public unsafe void AddEMVListener (global::Com.Brivovo.Emv.IEMVListener p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("addEMVListener.(Lcom/brivovo/emv/EMVListener;)V", this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Hands the kernel its parameters: merchant and terminal data, applications, keys and
		/// revoked certificates, all added to p0 beforehand.
		/// </summary>
		[Register ("kernelInit", "(Lcom/brivovo/emv/EMVParam;)V", "")]
		public unsafe void KernelInit (global::Com.Brivovo.Emv.EMVParam p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("kernelInit.(Lcom/brivovo/emv/EMVParam;)V", this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Powers the chip in the slot set by KernelInit and returns its answer to reset as
		/// spaced hex, or "ff 3f" when no card answers.
		/// </summary>
		[Register ("icReset", "()Ljava/lang/String;", "")]
		public unsafe string IcReset ()
		{
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("icReset.()Ljava/lang/String;", this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Runs the EMV steps on the powered card; the EMVListener is asked along the way.
		/// </summary>
		[Register ("process", "()V", "")]
		public unsafe void Process ()
		{
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("process.()V", this, null);
		}

		[Register ("icOff", "()V", "")]
		public unsafe void IcOff ()
		{
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("icOff.()V", this, null);
		}

		/// <summary>
		/// The value of an EMV tag the kernel read, as hex, or null when the card gave none.
		/// </summary>
		[Register ("getTLVData", "(I)Ljava/lang/String;", "")]
		public unsafe string GetTLVData (int p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("getTLVData.(I)Ljava/lang/String;", this, __args);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}
}
