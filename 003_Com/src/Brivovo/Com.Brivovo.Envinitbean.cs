/*
 * Wraps the Java class com/brivovo/Envinitbean, which holds two short signals, three int values
 * and a boolean flag, each exposed as a virtual property over its Java getter and setter. The
 * class can be subclassed in managed code. Each Java accessor is registered with a connector
 * method that lazily builds and caches a delegate, and the matching static n_ callback turns the
 * Java this into its managed peer and calls the managed property. Reads and writes from managed
 * code go to Java. When a Java-side subclass calls an overridden accessor, the call comes back
 * through these callbacks into the managed override.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Com.Brivovo {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.brivovo']/class[@name='Envinitbean']"
	[global::Android.Runtime.Register ("com/brivovo/Envinitbean", DoNotGenerateAcw=true)]
	public class Envinitbean : global::Java.Lang.Object {

		/// <summary>
		/// Per-class member table. The virtual invocations in every property and the class handle
		/// below all go through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/brivovo/Envinitbean", typeof (Envinitbean));
		/// <summary>
		/// Handle of the cached Java class reference; _members owns it, so callers must not delete
		/// it.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Lets the base class find this type's member table instead of the one for
		/// Java.Lang.Object.
		/// </summary>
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
		/// Wraps an existing Java Envinitbean, including one the Java side created for a managed
		/// subclass. It is protected so that subclasses can forward to it.
		/// </summary>
		protected Envinitbean (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe Envinitbean () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If the base constructor already bound this peer to a Java object, the constructor
			// skips creation so that object is not replaced by a second one.
			if (Handle != IntPtr.Zero)
				return;

			// Passing GetType() rather than a fixed type lets a managed subclass get an instance
			// of its own Java counterpart class, so Java calls to overridden accessors reach the
			// subclass. For Envinitbean itself, the plain Java constructor runs.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Cache for the getter's callback delegate. It is built on the first request and reused
		/// for every later one.
		/// </summary>
		static Delegate cb_getDefaultCommandSignal;
#pragma warning disable 0169
		/// <summary>
		/// The connector named in the getter's Register attribute. The runtime calls it when it
		/// registers native methods for a Java subclass, and the wrapped delegate sends Java calls
		/// on to n_GetDefaultCommandSignal.
		/// </summary>
		static Delegate GetGetDefaultCommandSignalHandler ()
		{
			if (cb_getDefaultCommandSignal == null)
				cb_getDefaultCommandSignal = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, short>) n_GetDefaultCommandSignal);
			return cb_getDefaultCommandSignal;
		}

		static short n_GetDefaultCommandSignal (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the this reference belongs to the JNI call frame; the
			// managed peer only borrows it.
			global::Com.Brivovo.Envinitbean __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Envinitbean> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// This goes through the virtual property, so an override in a managed subclass
			// supplies the value returned to Java.
			return __this.DefaultCommandSignal;
		}
#pragma warning restore 0169

		static Delegate cb_setDefaultCommandSignal_S;
#pragma warning disable 0169
		static Delegate GetSetDefaultCommandSignal_SHandler ()
		{
			if (cb_setDefaultCommandSignal_S == null)
				cb_setDefaultCommandSignal_S = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, short>) n_SetDefaultCommandSignal_S);
			return cb_setDefaultCommandSignal_S;
		}

		static void n_SetDefaultCommandSignal_S (IntPtr jnienv, IntPtr native__this, short p0)
		{
			global::Com.Brivovo.Envinitbean __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Envinitbean> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// This writes through the virtual setter, so a managed override sees every value set
			// from the Java side.
			__this.DefaultCommandSignal = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='Envinitbean']/method[@name='getDefaultCommandSignal' and count(parameter)=0]"
		public virtual unsafe short DefaultCommandSignal {
			[Register ("getDefaultCommandSignal", "()S", "GetGetDefaultCommandSignalHandler")]
			get {
				const string __id = "getDefaultCommandSignal.()S";
				// For a plain Envinitbean this is an ordinary virtual Java call. When a managed
				// subclass calls base from an override, the invocation layer calls the Envinitbean
				// Java method non-virtually, which stops the call from looping back into the
				// override.
				var __rm = _members.InstanceMethods.InvokeVirtualInt16Method (__id, this, null);
				return __rm;
			}
			[Register ("setDefaultCommandSignal", "(S)V", "GetSetDefaultCommandSignal_SHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The short is passed as a JNI jshort. Any value from -32768 to 32767 is accepted
				// here without range checks.
				__args [0] = new JniArgumentValue (value);
				const string __id = "setDefaultCommandSignal.(S)V";
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		static Delegate cb_getOtherCommandSignal;
#pragma warning disable 0169
		/// <summary>
		/// Same lazy connector pattern as the default signal, with its own cache field so the two
		/// delegates never mix.
		/// </summary>
		static Delegate GetGetOtherCommandSignalHandler ()
		{
			if (cb_getOtherCommandSignal == null)
				cb_getOtherCommandSignal = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, short>) n_GetOtherCommandSignal);
			return cb_getOtherCommandSignal;
		}

		static short n_GetOtherCommandSignal (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.Envinitbean __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Envinitbean> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns whatever the managed property yields, including a value from an override.
			return __this.OtherCommandSignal;
		}
#pragma warning restore 0169

		static Delegate cb_setOtherCommandSignal_S;
#pragma warning disable 0169
		static Delegate GetSetOtherCommandSignal_SHandler ()
		{
			if (cb_setOtherCommandSignal_S == null)
				cb_setOtherCommandSignal_S = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, short>) n_SetOtherCommandSignal_S);
			return cb_setOtherCommandSignal_S;
		}

		static void n_SetOtherCommandSignal_S (IntPtr jnienv, IntPtr native__this, short p0)
		{
			global::Com.Brivovo.Envinitbean __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Envinitbean> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Hands the Java value to the virtual setter unchanged.
			__this.OtherCommandSignal = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='Envinitbean']/method[@name='getOtherCommandSignal' and count(parameter)=0]"
		public virtual unsafe short OtherCommandSignal {
			[Register ("getOtherCommandSignal", "()S", "GetGetOtherCommandSignalHandler")]
			get {
				const string __id = "getOtherCommandSignal.()S";
				var __rm = _members.InstanceMethods.InvokeVirtualInt16Method (__id, this, null);
				return __rm;
			}
			[Register ("setOtherCommandSignal", "(S)V", "GetSetOtherCommandSignal_SHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				const string __id = "setOtherCommandSignal.(S)V";
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		static Delegate cb_getPowerChannel;
#pragma warning disable 0169
		/// <summary>
		/// The connector name must match the third argument of the Register attribute on the
		/// PowerChannel getter, or the runtime cannot find the callback.
		/// </summary>
		static Delegate GetGetPowerChannelHandler ()
		{
			if (cb_getPowerChannel == null)
				cb_getPowerChannel = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetPowerChannel);
			return cb_getPowerChannel;
		}

		static int n_GetPowerChannel (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.Envinitbean __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Envinitbean> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The int value flows back to Java unchanged through the delegate.
			return __this.PowerChannel;
		}
#pragma warning restore 0169

		static Delegate cb_setPowerChannel_I;
#pragma warning disable 0169
		static Delegate GetSetPowerChannel_IHandler ()
		{
			if (cb_setPowerChannel_I == null)
				cb_setPowerChannel_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetPowerChannel_I);
			return cb_setPowerChannel_I;
		}

		static void n_SetPowerChannel_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Brivovo.Envinitbean __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Envinitbean> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java-side setPowerChannel lands here and goes on to the managed setter.
			__this.PowerChannel = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='Envinitbean']/method[@name='getPowerChannel' and count(parameter)=0]"
		public virtual unsafe int PowerChannel {
			[Register ("getPowerChannel", "()I", "GetGetPowerChannelHandler")]
			get {
				const string __id = "getPowerChannel.()I";
				// Same virtual versus non-virtual routing as DefaultCommandSignal, here for an int
				// result.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
			[Register ("setPowerChannel", "(I)V", "GetSetPowerChannel_IHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				const string __id = "setPowerChannel.(I)V";
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		static Delegate cb_getPowerFrequency;
#pragma warning disable 0169
		/// <summary>
		/// PowerFrequency follows the PowerChannel pattern with its own connector and cache fields.
		/// </summary>
		static Delegate GetGetPowerFrequencyHandler ()
		{
			if (cb_getPowerFrequency == null)
				cb_getPowerFrequency = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetPowerFrequency);
			return cb_getPowerFrequency;
		}

		static int n_GetPowerFrequency (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.Envinitbean __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Envinitbean> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.PowerFrequency;
		}
#pragma warning restore 0169

		static Delegate cb_setPowerFrequency_I;
#pragma warning disable 0169
		static Delegate GetSetPowerFrequency_IHandler ()
		{
			if (cb_setPowerFrequency_I == null)
				cb_setPowerFrequency_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetPowerFrequency_I);
			return cb_setPowerFrequency_I;
		}

		static void n_SetPowerFrequency_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Brivovo.Envinitbean __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Envinitbean> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Writes through the virtual setter so that a managed override observes values set
			// from Java.
			__this.PowerFrequency = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='Envinitbean']/method[@name='getPowerFrequency' and count(parameter)=0]"
		public virtual unsafe int PowerFrequency {
			[Register ("getPowerFrequency", "()I", "GetGetPowerFrequencyHandler")]
			get {
				const string __id = "getPowerFrequency.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
			[Register ("setPowerFrequency", "(I)V", "GetSetPowerFrequency_IHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				const string __id = "setPowerFrequency.(I)V";
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		static Delegate cb_isReadonly;
#pragma warning disable 0169
		/// <summary>
		/// The Java getter for this flag is named isReadonly, so its connector is
		/// GetIsReadonlyHandler. That name must match the one in the Register attribute on the
		/// Readonly getter.
		/// </summary>
		static Delegate GetIsReadonlyHandler ()
		{
			if (cb_isReadonly == null)
				cb_isReadonly = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsReadonly);
			return cb_isReadonly;
		}

		static bool n_IsReadonly (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.Envinitbean __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Envinitbean> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the managed property, so an override decides what Java sees.
			return __this.Readonly;
		}
#pragma warning restore 0169

		static Delegate cb_setReadonly_Z;
#pragma warning disable 0169
		static Delegate GetSetReadonly_ZHandler ()
		{
			if (cb_setReadonly_Z == null)
				cb_setReadonly_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetReadonly_Z);
			return cb_setReadonly_Z;
		}

		static void n_SetReadonly_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Brivovo.Envinitbean __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Envinitbean> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java setReadonly call lands here with the flag as a managed bool.
			__this.Readonly = p0;
		}
#pragma warning restore 0169

		static Delegate cb_getSampleRate;
#pragma warning disable 0169
		/// <summary>
		/// The SampleRate connectors come before the Readonly property, but they are tied to the
		/// SampleRate accessors only through the names in its Register attributes.
		/// </summary>
		static Delegate GetGetSampleRateHandler ()
		{
			if (cb_getSampleRate == null)
				cb_getSampleRate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSampleRate);
			return cb_getSampleRate;
		}

		static int n_GetSampleRate (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.Envinitbean __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Envinitbean> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SampleRate;
		}
#pragma warning restore 0169

		static Delegate cb_setSampleRate_I;
#pragma warning disable 0169
		static Delegate GetSetSampleRate_IHandler ()
		{
			if (cb_setSampleRate_I == null)
				cb_setSampleRate_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetSampleRate_I);
			return cb_setSampleRate_I;
		}

		static void n_SetSampleRate_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Brivovo.Envinitbean __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.Envinitbean> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Hands the rate to the virtual setter unchanged; no range is checked on this side.
			__this.SampleRate = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='Envinitbean']/method[@name='isReadonly' and count(parameter)=0]"
		public virtual unsafe bool Readonly {
			[Register ("isReadonly", "()Z", "GetIsReadonlyHandler")]
			get {
				const string __id = "isReadonly.()Z";
				// Reads the Java boolean through the same virtual routing as the other getters.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
			[Register ("setReadonly", "(Z)V", "GetSetReadonly_ZHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The bool is passed as a JNI jboolean.
				__args [0] = new JniArgumentValue (value);
				const string __id = "setReadonly.(Z)V";
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='Envinitbean']/method[@name='getSampleRate' and count(parameter)=0]"
		public virtual unsafe int SampleRate {
			[Register ("getSampleRate", "()I", "GetGetSampleRateHandler")]
			get {
				const string __id = "getSampleRate.()I";
				// Each read is a fresh JNI call; nothing is cached in managed code.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
			[Register ("setSampleRate", "(I)V", "GetSetSampleRate_IHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The full int range is passed to Java without any check on the managed side.
				__args [0] = new JniArgumentValue (value);
				const string __id = "setSampleRate.(I)V";
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

	}
}
