/*
 * Wraps a Java EMV SDK object as a .NET peer, so managed code can read and write its string value
 * Pan and its signed byte PanSeq. Property getters and setters call the Java getters and setters
 * through JNI, looking methods up by name and signature in the shared static _members table. The
 * static n_ callbacks work in the other direction, letting Java code reach managed overrides of
 * those properties. Each Get...Handler method builds its callback delegate once and caches it in a
 * static field. Constructors create the Java object, bind its handle to this peer, and then finish
 * construction.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

#pragma warning disable 1591

namespace Com.Lorvatec.Sdk.Emv
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvBlacklist']"
	[global::Android.Runtime.Register ("com/lorvatec/sdk/emv/EmvBlacklist", DoNotGenerateAcw=true)]
	public class EmvBlacklist : global::Java.Lang.Object {
		/// <summary>
		/// Returns the JNI handle of the Java class, taken from the same _members table that every
		/// member below uses.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Pairs the Java class name with this managed type; all instance calls and constructors
		/// resolve their JNI methods through this one static table.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/lorvatec/sdk/emv/EmvBlacklist", typeof (global::Com.Lorvatec.Sdk.Emv.EmvBlacklist));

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
		/// Used by the runtime to wrap a Java object that already exists; transfer decides whether
		/// this wrapper takes over and later releases the given reference.
		/// </summary>
		protected EmvBlacklist (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Each field holds one delegate that is built lazily by its matching handler, so later
		/// registrations reuse the same instance.
		/// </summary>
		static Delegate cb_getPan;
		static Delegate cb_setPan_Ljava_lang_String_;
		static Delegate cb_getPanSeq;
		static Delegate cb_setPanSeq_B;
		#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute of the Pan getter, so the runtime can ask it for the
		/// delegate that Java calls when a managed subclass overrides Pan.
		/// </summary>
		static Delegate GetGetPanHandler ()
		{
			if (cb_getPan == null)
				cb_getPan = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetPan);
			return cb_getPan;
		}

		/// <summary>
		/// Finds the managed peer for native__this without taking ownership of the reference, then
		/// reads Pan virtually so that an override runs, and returns a new Java string handle.
		/// </summary>
		static IntPtr n_GetPan (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvBlacklist __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvBlacklist> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Pan);
		}

		static Delegate GetSetPan_Ljava_lang_String_Handler ()
		{
			if (cb_setPan_Ljava_lang_String_ == null)
				cb_setPan_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetPan_Ljava_lang_String_);
			return cb_setPan_Ljava_lang_String_;
		}

		static void n_SetPan_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvBlacklist __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvBlacklist> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer is used because the caller owns the argument reference, so converting
			// it must not free it.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Pan = p0;
		}
		#pragma warning restore 0169

		#pragma warning disable 0169
		static Delegate GetGetPanSeqHandler ()
		{
			if (cb_getPanSeq == null)
				cb_getPanSeq = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_B) n_GetPanSeq);
			return cb_getPanSeq;
		}

		/// <summary>
		/// Uses sbyte because a Java byte is signed (-128..127); for example, a Java byte with bits
		/// 0x80 arrives here as -128.
		/// </summary>
		static sbyte n_GetPanSeq (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvBlacklist __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvBlacklist> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.PanSeq;
		}

		static Delegate GetSetPanSeq_BHandler ()
		{
			if (cb_setPanSeq_B == null)
				cb_setPanSeq_B = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPB_V) n_SetPanSeq_B);
			return cb_setPanSeq_B;
		}

		static void n_SetPanSeq_B (IntPtr jnienv, IntPtr native__this, sbyte p0)
		{
			global::Com.Lorvatec.Sdk.Emv.EmvBlacklist __this = global::Java.Lang.Object.GetObject<global::Com.Lorvatec.Sdk.Emv.EmvBlacklist> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.PanSeq = p0;
		}
		#pragma warning restore 0169

		public virtual unsafe string Pan {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvBlacklist']/method[@name='getPan' and count(parameter)=0]"
			[Register ("getPan", "()Ljava/lang/String;", "GetGetPanHandler")]
			get {
				const string __id = "getPan.()Ljava/lang/String;";
				// The call is virtual, so a Java subclass's getPan is used; TransferLocalRef lets
				// GetString release the returned local reference after copying the text.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvBlacklist']/method[@name='setPan' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setPan", "(Ljava/lang/String;)V", "GetSetPan_Ljava_lang_String_Handler")]
			set {
				const string __id = "setPan.(Ljava/lang/String;)V";
				// The local reference is made before the call and deleted in finally, so it is
				// released even if the Java setter throws.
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

		public virtual unsafe sbyte PanSeq {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvBlacklist']/method[@name='getPanSeq' and count(parameter)=0]"
			[Register ("getPanSeq", "()B", "GetGetPanSeqHandler")]
			get {
				const string __id = "getPanSeq.()B";
				var __rm = _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
				return __rm;
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvBlacklist']/method[@name='setPanSeq' and count(parameter)=1 and parameter[1][@type='byte']]"
			[Register ("setPanSeq", "(B)V", "GetSetPanSeq_BHandler")]
			set {
				const string __id = "setPanSeq.(B)V";
				// The single argument lives on the stack only for the duration of this call, so
				// there is nothing to free afterwards.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvBlacklist']/constructor[@name='EmvBlacklist' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe EmvBlacklist () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means the Java side has already created and bound this peer, so a
			// second Java object must not be made.
			if (Handle != IntPtr.Zero)
				return;

			// The handle is bound between the start and finish steps, so that when the Java
			// constructor runs for a managed subclass, calls back into overridden members find
			// this peer.
			var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvBlacklist']/constructor[@name='EmvBlacklist' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte']]"
		[Register (".ctor", "(Ljava/lang/String;B)V", "")]
		public unsafe EmvBlacklist (string p0, sbyte p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// The string reference must stay alive through both creation steps, because both of
			// them read __args; it is deleted only in finally.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				// p1 is passed as the raw Java byte that matches the B in the constructor
				// signature.
				__args [1] = new JniArgumentValue (p1);
				var __o = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;B)V", GetType (), __args);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;B)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

	}
}
