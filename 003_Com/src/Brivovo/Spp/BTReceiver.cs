/*
 * Wraps a Java BTReceiver object built from an Android Context. Each property and method forwards
 * to the matching Java method through the shared member table, using nonvirtual JNI calls against
 * the BTReceiver class itself. Arguments cross as JNI values: object arguments go over by their
 * Java handles, and booleans and other primitives are passed directly.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Brivovo.Spp {
	/// <summary>
	/// Java com.brivovo.spp.BTReceiver: Bluetooth discovery of readers, reported to SppListeners
	/// (onStartedDiscovery, onFindReader, onFinishedDiscovery).
	/// </summary>
	[global::Android.Runtime.Register ("com/brivovo/spp/BTReceiver", DoNotGenerateAcw=true)]
	public class BTReceiver : global::Java.Lang.Object {

		/// <summary>
		/// One table serves all instances; it caches the Java class and the method IDs looked up by
		/// the name.signature strings below.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/brivovo/spp/BTReceiver", typeof (BTReceiver));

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
		/// Used by the runtime to wrap a Java BTReceiver that already exists; transfer says whether
		/// the wrapper takes over the reference.
		/// </summary>
		protected BTReceiver (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe BTReceiver (global::Android.Content.Context p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context reaches Java as a null reference rather than failing here.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
				// KeepAlive stops p0 from being collected, and its Java reference from being
				// freed, while Java may still be using the raw handle taken from it.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Whether pairing with a found reader asks for a PIN.
		/// </summary>
		public unsafe bool NeedsPin {
			[Register ("isNeedsPin", "()Z", "")]
			get { return _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("isNeedsPin.()Z", this, null); }
			[Register ("setNeedsPin", "(Z)V", "")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setNeedsPin.(Z)V", this, __args);
			}
		}

		[Register ("addSppListener", "(Lcom/brivovo/spp/SppListener;)V", "")]
		public unsafe void AddSppListener (global::Com.Brivovo.Spp.ISppListener p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The listener is cast to Java.Lang.Object to get its handle, so an ISppListener
				// implementation that does not derive from it makes the cast throw.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("addSppListener.(Lcom/brivovo/spp/SppListener;)V", this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Registers for the Bluetooth discovery broadcasts.
		/// </summary>
		[Register ("registerReceiver", "()V", "")]
		public unsafe void RegisterReceiver ()
		{
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("registerReceiver.()V", this, null);
		}

		/// <summary>
		/// Starts discovery.
		/// </summary>
		[Register ("start", "()V", "")]
		public unsafe void Start ()
		{
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("start.()V", this, null);
		}

		/// <summary>
		/// Stops discovery.
		/// </summary>
		[Register ("stop", "()V", "")]
		public unsafe void Stop ()
		{
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("stop.()V", this, null);
		}
	}
}
