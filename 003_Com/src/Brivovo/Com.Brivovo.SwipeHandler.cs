/*
 * Exposes a Java class from a bound Android library to C#: each property, method and constructor
 * passes through the shared static _members table to the Java member named by an id string of the
 * form "name.descriptor". Strings and peer objects are turned into JNI handles on the way in and
 * out, and local references are released afterwards. For each overridable Java member, a static
 * Get...Handler builds and caches a delegate to an n_ callback, so Java can call into a managed
 * subclass's override by looking up the managed peer from the raw handle. The seven listener
 * events share one weakly held ISwipeListenerImplementor: AddSwipeListener registers it on the
 * first subscription and RemoveSwipeListener drops it once it reports empty. Every instance call
 * goes through this object's Java handle, which the Context constructor creates or the protected
 * handle constructor adopts.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Brivovo {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']"
	[global::Android.Runtime.Register ("com/brivovo/SwipeHandler", DoNotGenerateAcw=true)]
	public class SwipeHandler : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/field[@name='MODE_IC_CARD']"
		[Register ("MODE_IC_CARD")]
		public const int ModeIcCard = (int) 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/field[@name='MODE_MAG_CARD']"
		[Register ("MODE_MAG_CARD")]
		public const int ModeMagCard = (int) 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/field[@name='STREAM_TYPE']"
		[Register ("STREAM_TYPE")]
		public const int StreamType = (int) 3;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/field[@name='isNewVersion']"
		[Register ("isNewVersion")]
		public bool IsNewVersion {
			// Reads the Java instance field directly through JNI, with no Java getter called. The
			// id joins the field name with its JNI type letter Z (boolean); if the Java field has
			// a different name or type, the lookup fails at run time.
			get {
				return _members.InstanceFields.GetBooleanValue ("isNewVersion.Z", this);
			}
			// Writes the Java field directly, so no Java setter runs. The NewVersion property
			// further down goes through the isNewVersion()/setNewVersion methods instead, and the
			// two paths are not interchangeable.
			set {
				_members.InstanceFields.SetValue ("isNewVersion.Z", this, value);
			}
		}

		/// <summary>
		/// Subscribing goes through EventHelper. If weak_implementor_AddSwipeListener holds no live
		/// implementor, one is built by __CreateISwipeListenerImplementor, stored weakly and passed
		/// to Java through AddSwipeListener. The handler is then appended to that implementor's
		/// OnConnectedHandler. All seven events share this one implementor, so Java sees one
		/// listener however many events are subscribed.
		/// </summary>
		public event EventHandler<ConnectedEventArgs> Connected {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Brivovo.ISwipeListener, global::Com.Brivovo.ISwipeListenerImplementor>(
						ref weak_implementor_AddSwipeListener,
						__CreateISwipeListenerImplementor,
						AddSwipeListener,
						__h => __h.OnConnectedHandler += value);
			}
			// Unsubscribing removes the handler from OnConnectedHandler. Once
			// ISwipeListenerImplementor.__IsEmpty reports the implementor empty, it is
			// unregistered through RemoveSwipeListener and the weak reference is cleared, so Java
			// stops calling it. Removing a handler that was never added leaves the delegate
			// unchanged.
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Brivovo.ISwipeListener, global::Com.Brivovo.ISwipeListenerImplementor> (
						ref weak_implementor_AddSwipeListener,
						global::Com.Brivovo.ISwipeListenerImplementor.__IsEmpty,
						v => RemoveSwipeListener (v),
						__h => __h.OnConnectedHandler -= value);
			}
		}

		/// <summary>
		/// Works the same way as Connected; only the delegate field on the shared implementor
		/// differs. Subscribing here after Connected reuses the implementor already registered with
		/// Java while it is still alive, instead of adding a second listener.
		/// </summary>
		public event EventHandler<DisconnectedEventArgs> Disconnected {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Brivovo.ISwipeListener, global::Com.Brivovo.ISwipeListenerImplementor>(
						ref weak_implementor_AddSwipeListener,
						__CreateISwipeListenerImplementor,
						AddSwipeListener,
						__h => __h.OnDisconnectedHandler += value);
			}
			// The implementor is unregistered from Java only after the last handler of any of the
			// seven events is gone, not when this event alone becomes empty.
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Brivovo.ISwipeListener, global::Com.Brivovo.ISwipeListenerImplementor> (
						ref weak_implementor_AddSwipeListener,
						global::Com.Brivovo.ISwipeListenerImplementor.__IsEmpty,
						v => RemoveSwipeListener (v),
						__h => __h.OnDisconnectedHandler -= value);
			}
		}

		/// <summary>
		/// Adds to OnICDetectedHandler on the shared implementor, creating and registering that
		/// implementor first if the weak reference is empty or dead.
		/// </summary>
		public event EventHandler<ICDetectedEventArgs> ICDetected {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Brivovo.ISwipeListener, global::Com.Brivovo.ISwipeListenerImplementor>(
						ref weak_implementor_AddSwipeListener,
						__CreateISwipeListenerImplementor,
						AddSwipeListener,
						__h => __h.OnICDetectedHandler += value);
			}
			// Removes from OnICDetectedHandler, then unregisters the shared implementor only if
			// __IsEmpty reports that nothing is left on it.
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Brivovo.ISwipeListener, global::Com.Brivovo.ISwipeListenerImplementor> (
						ref weak_implementor_AddSwipeListener,
						global::Com.Brivovo.ISwipeListenerImplementor.__IsEmpty,
						v => RemoveSwipeListener (v),
						__h => __h.OnICDetectedHandler -= value);
			}
		}

		/// <summary>
		/// Adds to OnParseDataHandler on the shared implementor. If several events are subscribed
		/// in a row, only the first one triggers an AddSwipeListener call.
		/// </summary>
		public event EventHandler<ParseDataEventArgs> ParseData {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Brivovo.ISwipeListener, global::Com.Brivovo.ISwipeListenerImplementor>(
						ref weak_implementor_AddSwipeListener,
						__CreateISwipeListenerImplementor,
						AddSwipeListener,
						__h => __h.OnParseDataHandler += value);
			}
			// Removes from OnParseDataHandler, and detaches the shared implementor from Java only
			// when it has become empty.
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Brivovo.ISwipeListener, global::Com.Brivovo.ISwipeListenerImplementor> (
						ref weak_implementor_AddSwipeListener,
						global::Com.Brivovo.ISwipeListenerImplementor.__IsEmpty,
						v => RemoveSwipeListener (v),
						__h => __h.OnParseDataHandler -= value);
			}
		}

		/// <summary>
		/// Adds to OnReadDataHandler on the shared implementor, the same single object the other
		/// six events write their handlers into.
		/// </summary>
		public event EventHandler<ReadDataEventArgs> ReadData {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Brivovo.ISwipeListener, global::Com.Brivovo.ISwipeListenerImplementor>(
						ref weak_implementor_AddSwipeListener,
						__CreateISwipeListenerImplementor,
						AddSwipeListener,
						__h => __h.OnReadDataHandler += value);
			}
			// Removes from OnReadDataHandler. A still-subscribed handler on any other event keeps
			// the implementor registered.
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Brivovo.ISwipeListener, global::Com.Brivovo.ISwipeListenerImplementor> (
						ref weak_implementor_AddSwipeListener,
						global::Com.Brivovo.ISwipeListenerImplementor.__IsEmpty,
						v => RemoveSwipeListener (v),
						__h => __h.OnReadDataHandler -= value);
			}
		}

		/// <summary>
		/// Adds to OnStartedHandler on the shared implementor, creating and registering it through
		/// AddSwipeListener only if no live one exists yet.
		/// </summary>
		public event EventHandler<StartedEventArgs> Started {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Brivovo.ISwipeListener, global::Com.Brivovo.ISwipeListenerImplementor>(
						ref weak_implementor_AddSwipeListener,
						__CreateISwipeListenerImplementor,
						AddSwipeListener,
						__h => __h.OnStartedHandler += value);
			}
			// Removes from OnStartedHandler and calls RemoveSwipeListener only when __IsEmpty is
			// true for the shared implementor.
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Brivovo.ISwipeListener, global::Com.Brivovo.ISwipeListenerImplementor> (
						ref weak_implementor_AddSwipeListener,
						global::Com.Brivovo.ISwipeListenerImplementor.__IsEmpty,
						v => RemoveSwipeListener (v),
						__h => __h.OnStartedHandler -= value);
			}
		}

		/// <summary>
		/// Adds to OnStoppedHandler on the shared implementor, which is held weakly so this object
		/// does not keep it alive alone.
		/// </summary>
		public event EventHandler<StoppedEventArgs> Stopped {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Brivovo.ISwipeListener, global::Com.Brivovo.ISwipeListenerImplementor>(
						ref weak_implementor_AddSwipeListener,
						__CreateISwipeListenerImplementor,
						AddSwipeListener,
						__h => __h.OnStoppedHandler += value);
			}
			// Removes from OnStoppedHandler. This is the last of the seven events that share the
			// one registered implementor.
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Brivovo.ISwipeListener, global::Com.Brivovo.ISwipeListenerImplementor> (
						ref weak_implementor_AddSwipeListener,
						global::Com.Brivovo.ISwipeListenerImplementor.__IsEmpty,
						v => RemoveSwipeListener (v),
						__h => __h.OnStoppedHandler -= value);
			}
		}
	
		/// <summary>
		/// Caches the JNI callback delegate for isCheckConnection. It stays null until
		/// GetIsCheckConnectionHandler first runs, and is then reused.
		/// </summary>
		static Delegate cb_isCheckConnection;
		#pragma warning disable 0169
		/// <summary>
		/// The getter's Register attribute names this method as its connector. The runtime asks it
		/// for the native callback when a managed subclass overrides CheckConnection. There is no
		/// lock, so two first calls at the same moment may each build a delegate; both wrap the
		/// same n_IsCheckConnection, and the last write is kept.
		/// </summary>
		static Delegate GetIsCheckConnectionHandler ()
		{
			if (cb_isCheckConnection == null)
				cb_isCheckConnection = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsCheckConnection);
			return cb_isCheckConnection;
		}

		/// <summary>
		/// Java reaches this when isCheckConnection dispatches to a managed override. native__this
		/// is resolved to its managed peer with DoNotTransfer because the Java caller still owns
		/// that local reference. The property read is virtual, so the subclass's override supplies
		/// the result.
		/// </summary>
		static bool n_IsCheckConnection (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.CheckConnection;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Caches the callback delegate for setCheckConnection, created lazily by the handler
		/// below.
		/// </summary>
		static Delegate cb_setCheckConnection_Z;
		#pragma warning disable 0169
		/// <summary>
		/// Connector named by the setter's Register attribute; it wraps n_SetCheckConnection_Z once
		/// and returns the cached delegate afterwards.
		/// </summary>
		static Delegate GetSetCheckConnection_ZHandler ()
		{
			if (cb_setCheckConnection_Z == null)
				cb_setCheckConnection_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetCheckConnection_Z);
			return cb_setCheckConnection_Z;
		}

		/// <summary>
		/// p0 arrives already as a C# bool because the delegate type Action&lt;IntPtr, IntPtr,
		/// bool&gt; matches the Java (Z)V signature. The assignment calls the override's setter.
		/// </summary>
		static void n_SetCheckConnection_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.CheckConnection = p0;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Both accessors are virtual so a subclass can override them. Each carries its own
		/// Register attribute because Java sees two separate methods, isCheckConnection()Z and
		/// setCheckConnection(Z)V.
		/// </summary>
		public virtual unsafe bool CheckConnection {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='isCheckConnection' and count(parameter)=0]"
			[Register ("isCheckConnection", "()Z", "GetIsCheckConnectionHandler")]
			get {
				// InvokeVirtualBooleanMethod finds the method by its id string. When this object's
				// runtime type is a managed subclass, the Java method is called non-virtually, so
				// an override that calls base reaches Java instead of looping back into itself.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isCheckConnection.()Z", this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='setCheckConnection' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setCheckConnection", "(Z)V", "GetSetCheckConnection_ZHandler")]
			set {
				// stackalloc puts the one-element argument block on the stack, so nothing needs
				// freeing. The block lives only for this call, which is as long as JNI reads it.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The JniArgumentValue overload is picked from the C# type, here jboolean. It must
				// agree with the Z in the descriptor, or Java would read the wrong kind of value.
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setCheckConnection.(Z)V", this, __args);
			}
		}

		/// <summary>
		/// Caches the callback delegate for isDebug; it is null until first requested.
		/// </summary>
		static Delegate cb_isDebug;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the Debug getter; it wraps n_IsDebug in a JNI-callable delegate on the
		/// first call and returns the cached one afterwards.
		/// </summary>
		static Delegate GetIsDebugHandler ()
		{
			if (cb_isDebug == null)
				cb_isDebug = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsDebug);
			return cb_isDebug;
		}

		/// <summary>
		/// Java enters here when isDebug is overridden in managed code; the peer is looked up
		/// without taking ownership of native__this, and the override's value is returned.
		/// </summary>
		static bool n_IsDebug (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Debug;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Caches the callback delegate for setDebug.
		/// </summary>
		static Delegate cb_setDebug_Z;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the Debug setter, built lazily like the others in this class.
		/// </summary>
		static Delegate GetSetDebug_ZHandler ()
		{
			if (cb_setDebug_Z == null)
				cb_setDebug_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetDebug_Z);
			return cb_setDebug_Z;
		}

		/// <summary>
		/// Passes the Java boolean on to the managed override of the Debug setter.
		/// </summary>
		static void n_SetDebug_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Debug = p0;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Reads and writes go to the Java isDebug()Z and setDebug(Z)V. A subclass that overrides
		/// either accessor is also reached when Java code calls them.
		/// </summary>
		public virtual unsafe bool Debug {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='isDebug' and count(parameter)=0]"
			[Register ("isDebug", "()Z", "GetIsDebugHandler")]
			get {
				// A managed subclass is served by a non-virtual call to the Java implementation;
				// an instance of exactly this type uses normal virtual dispatch.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isDebug.()Z", this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='setDebug' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setDebug", "(Z)V", "GetSetDebug_ZHandler")]
			set {
				// The single argument slot is sized to match the one parameter in (Z)V.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setDebug.(Z)V", this, __args);
			}
		}

		/// <summary>
		/// Caches the callback delegate for getDefaultCommandSignal.
		/// </summary>
		static Delegate cb_getDefaultCommandSignal;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the DefaultCommandSignal getter; the Func returns short to match the S in
		/// ()S.
		/// </summary>
		static Delegate GetGetDefaultCommandSignalHandler ()
		{
			if (cb_getDefaultCommandSignal == null)
				cb_getDefaultCommandSignal = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, short>) n_GetDefaultCommandSignal);
			return cb_getDefaultCommandSignal;
		}

		/// <summary>
		/// Returns the override's Int16 straight to Java as a jshort; no widening or narrowing
		/// takes place.
		/// </summary>
		static short n_GetDefaultCommandSignal (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DefaultCommandSignal;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Only a getter is bound, so C# code can read this value but not set it through this
		/// class. The Java short comes back as Int16.
		/// </summary>
		public virtual unsafe short DefaultCommandSignal {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='getDefaultCommandSignal' and count(parameter)=0]"
			[Register ("getDefaultCommandSignal", "()S", "GetGetDefaultCommandSignalHandler")]
			get {
				// InvokeVirtualInt16Method must match the ()S descriptor; reading a short through
				// an int call would look up a different signature and fail.
				return _members.InstanceMethods.InvokeVirtualInt16Method ("getDefaultCommandSignal.()S", this, null);
			}
		}

		/// <summary>
		/// Caches the callback delegate for isDownloadEnvironment.
		/// </summary>
		static Delegate cb_isDownloadEnvironment;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the DownloadEnvironment getter, creating the wrapped delegate once.
		/// </summary>
		static Delegate GetIsDownloadEnvironmentHandler ()
		{
			if (cb_isDownloadEnvironment == null)
				cb_isDownloadEnvironment = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsDownloadEnvironment);
			return cb_isDownloadEnvironment;
		}

		/// <summary>
		/// Bridges a Java call of isDownloadEnvironment to the managed override and returns its
		/// bool.
		/// </summary>
		static bool n_IsDownloadEnvironment (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DownloadEnvironment;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Caches the callback delegate for setDownloadEnvironment.
		/// </summary>
		static Delegate cb_setDownloadEnvironment_Z;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the DownloadEnvironment setter, built lazily on first request.
		/// </summary>
		static Delegate GetSetDownloadEnvironment_ZHandler ()
		{
			if (cb_setDownloadEnvironment_Z == null)
				cb_setDownloadEnvironment_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetDownloadEnvironment_Z);
			return cb_setDownloadEnvironment_Z;
		}

		/// <summary>
		/// Forwards the incoming Java boolean to the managed override of the setter.
		/// </summary>
		static void n_SetDownloadEnvironment_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DownloadEnvironment = p0;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Wraps the Java isDownloadEnvironment()Z and setDownloadEnvironment(Z)V pair; the
		/// property keeps no value of its own, so every read crosses into Java.
		/// </summary>
		public virtual unsafe bool DownloadEnvironment {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='isDownloadEnvironment' and count(parameter)=0]"
			[Register ("isDownloadEnvironment", "()Z", "GetIsDownloadEnvironmentHandler")]
			get {
				// Each read makes a fresh JNI call, so the result reflects whatever the Java
				// object currently holds, including changes made on the Java side.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isDownloadEnvironment.()Z", this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='setDownloadEnvironment' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setDownloadEnvironment", "(Z)V", "GetSetDownloadEnvironment_ZHandler")]
			set {
				// As in the other boolean setters, one stack slot carries the value to (Z)V.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setDownloadEnvironment.(Z)V", this, __args);
			}
		}

		/// <summary>
		/// Caches the callback delegate for getFilterSignal.
		/// </summary>
		static Delegate cb_getFilterSignal;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the FilterSignal getter; the Func's short return matches ()S.
		/// </summary>
		static Delegate GetGetFilterSignalHandler ()
		{
			if (cb_getFilterSignal == null)
				cb_getFilterSignal = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, short>) n_GetFilterSignal);
			return cb_getFilterSignal;
		}

		/// <summary>
		/// Hands the override's Int16 back to Java unchanged.
		/// </summary>
		static short n_GetFilterSignal (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.FilterSignal;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Read-only from C#: only getFilterSignal ()S is bound, returning a Java short as Int16.
		/// </summary>
		public virtual unsafe short FilterSignal {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='getFilterSignal' and count(parameter)=0]"
			[Register ("getFilterSignal", "()S", "GetGetFilterSignalHandler")]
			get {
				// Looked up by "getFilterSignal.()S"; the name and descriptor must both match the
				// Java method.
				return _members.InstanceMethods.InvokeVirtualInt16Method ("getFilterSignal.()S", this, null);
			}
		}

		/// <summary>
		/// Caches the callback delegate for isHighSpeed.
		/// </summary>
		static Delegate cb_isHighSpeed;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the HighSpeed getter, created on first use and then reused.
		/// </summary>
		static Delegate GetIsHighSpeedHandler ()
		{
			if (cb_isHighSpeed == null)
				cb_isHighSpeed = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsHighSpeed);
			return cb_isHighSpeed;
		}

		/// <summary>
		/// Looks up the managed peer and returns its HighSpeed value to the Java caller.
		/// </summary>
		static bool n_IsHighSpeed (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HighSpeed;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Caches the callback delegate for setHighSpeed.
		/// </summary>
		static Delegate cb_setHighSpeed_Z;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the HighSpeed setter.
		/// </summary>
		static Delegate GetSetHighSpeed_ZHandler ()
		{
			if (cb_setHighSpeed_Z == null)
				cb_setHighSpeed_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetHighSpeed_Z);
			return cb_setHighSpeed_Z;
		}

		/// <summary>
		/// Passes the Java argument to the managed override of the HighSpeed setter.
		/// </summary>
		static void n_SetHighSpeed_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.HighSpeed = p0;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Maps the Java isHighSpeed()Z / setHighSpeed(Z)V pair onto one C# property with no
		/// managed backing field.
		/// </summary>
		public virtual unsafe bool HighSpeed {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='isHighSpeed' and count(parameter)=0]"
			[Register ("isHighSpeed", "()Z", "GetIsHighSpeedHandler")]
			get {
				// Every read asks Java again; nothing is cached on the managed side.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isHighSpeed.()Z", this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='setHighSpeed' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setHighSpeed", "(Z)V", "GetSetHighSpeed_ZHandler")]
			set {
				// Argument block for setHighSpeed(Z)V, one jboolean long.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setHighSpeed.(Z)V", this, __args);
			}
		}

		/// <summary>
		/// Caches the callback delegate for isConnected.
		/// </summary>
		static Delegate cb_isConnected;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for IsConnected, the only accessor this property has.
		/// </summary>
		static Delegate GetIsConnectedHandler ()
		{
			if (cb_isConnected == null)
				cb_isConnected = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsConnected);
			return cb_isConnected;
		}

		/// <summary>
		/// Returns the managed override's connection flag to Java as a jboolean.
		/// </summary>
		static bool n_IsConnected (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsConnected;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Get-only: the Java class binds isConnected()Z but no setter, so the value can only
		/// change through calls made inside Java.
		/// </summary>
		public virtual unsafe bool IsConnected {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='isConnected' and count(parameter)=0]"
			[Register ("isConnected", "()Z", "GetIsConnectedHandler")]
			get {
				// Asks Java on each access; two reads in a row can differ if the Java object
				// changes its state in between.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isConnected.()Z", this, null);
			}
		}

		/// <summary>
		/// Caches the callback delegate for isPowerOn.
		/// </summary>
		static Delegate cb_isPowerOn;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the IsPowerOn getter.
		/// </summary>
		static Delegate GetIsPowerOnHandler ()
		{
			if (cb_isPowerOn == null)
				cb_isPowerOn = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsPowerOn);
			return cb_isPowerOn;
		}

		/// <summary>
		/// Passes the managed override's power flag back to a Java caller.
		/// </summary>
		static bool n_IsPowerOn (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsPowerOn;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Get-only wrapper for isPowerOn()Z. The PowerOn and PowerOff methods further down are the
		/// calls bound here that are meant to change this state.
		/// </summary>
		public virtual unsafe bool IsPowerOn {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='isPowerOn' and count(parameter)=0]"
			[Register ("isPowerOn", "()Z", "GetIsPowerOnHandler")]
			get {
				// Looked up by "isPowerOn.()Z" on each read.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isPowerOn.()Z", this, null);
			}
		}

		/// <summary>
		/// Caches the callback delegate for getMode.
		/// </summary>
		static Delegate cb_getMode;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the Mode getter; the Func returns int to match ()I.
		/// </summary>
		static Delegate GetGetModeHandler ()
		{
			if (cb_getMode == null)
				cb_getMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMode);
			return cb_getMode;
		}

		/// <summary>
		/// Returns the override's int to Java as a jint.
		/// </summary>
		static int n_GetMode (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Mode;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Caches the callback delegate for setMode.
		/// </summary>
		static Delegate cb_setMode_I;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the Mode setter, whose delegate takes an int for the (I)V signature.
		/// </summary>
		static Delegate GetSetMode_IHandler ()
		{
			if (cb_setMode_I == null)
				cb_setMode_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetMode_I);
			return cb_setMode_I;
		}

		/// <summary>
		/// Forwards the Java int argument to the managed override of the Mode setter.
		/// </summary>
		static void n_SetMode_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Mode = p0;
		}
		#pragma warning restore 0169

		public virtual unsafe int Mode {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='getMode' and count(parameter)=0]"
			[Register ("getMode", "()I", "GetGetModeHandler")]
			get {
				// Returns whatever int the Java object holds; there is no range check on the
				// managed side.
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getMode.()I", this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='setMode' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setMode", "(I)V", "GetSetMode_IHandler")]
			set {
				// Any int, including values outside ModeMagCard and ModeIcCard, is passed through
				// unchanged to setMode(I)V.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setMode.(I)V", this, __args);
			}
		}

		/// <summary>
		/// Caches the callback delegate for the isNewVersion method, as distinct from the
		/// isNewVersion field used by IsNewVersion.
		/// </summary>
		static Delegate cb_isNewVersion;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the NewVersion getter.
		/// </summary>
		static Delegate GetIsNewVersionHandler ()
		{
			if (cb_isNewVersion == null)
				cb_isNewVersion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsNewVersion);
			return cb_isNewVersion;
		}

		/// <summary>
		/// Returns the override's NewVersion value to Java.
		/// </summary>
		static bool n_IsNewVersion (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.NewVersion;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Caches the callback delegate for setNewVersion.
		/// </summary>
		static Delegate cb_setNewVersion_Z;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the NewVersion setter.
		/// </summary>
		static Delegate GetSetNewVersion_ZHandler ()
		{
			if (cb_setNewVersion_Z == null)
				cb_setNewVersion_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetNewVersion_Z);
			return cb_setNewVersion_Z;
		}

		/// <summary>
		/// Forwards the Java boolean to the managed override's NewVersion setter.
		/// </summary>
		static void n_SetNewVersion_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.NewVersion = p0;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Calls the Java isNewVersion()/setNewVersion methods, unlike IsNewVersion near the top,
		/// which reads and writes the Java field directly. The method path can be overridden in
		/// managed code; the field path cannot.
		/// </summary>
		public virtual unsafe bool NewVersion {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='isNewVersion' and count(parameter)=0]"
			[Register ("isNewVersion", "()Z", "GetIsNewVersionHandler")]
			get {
				// Reaches the Java method by the "isNewVersion.()Z" id; the same name is used for
				// the field above, but with the field type Z rather than a method descriptor.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isNewVersion.()Z", this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='setNewVersion' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setNewVersion", "(Z)V", "GetSetNewVersion_ZHandler")]
			set {
				// One stack slot carrying the boolean for setNewVersion(Z)V.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setNewVersion.(Z)V", this, __args);
			}
		}

		/// <summary>
		/// Caches the callback delegate for getOtherCommandSignal.
		/// </summary>
		static Delegate cb_getOtherCommandSignal;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the OtherCommandSignal getter.
		/// </summary>
		static Delegate GetGetOtherCommandSignalHandler ()
		{
			if (cb_getOtherCommandSignal == null)
				cb_getOtherCommandSignal = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, short>) n_GetOtherCommandSignal);
			return cb_getOtherCommandSignal;
		}

		/// <summary>
		/// Returns the override's short to Java.
		/// </summary>
		static short n_GetOtherCommandSignal (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.OtherCommandSignal;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Read-only from C#; it binds getOtherCommandSignal()S and returns a Java short as Int16,
		/// like DefaultCommandSignal.
		/// </summary>
		public virtual unsafe short OtherCommandSignal {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='getOtherCommandSignal' and count(parameter)=0]"
			[Register ("getOtherCommandSignal", "()S", "GetGetOtherCommandSignalHandler")]
			get {
				// The id must match the ()S descriptor exactly.
				return _members.InstanceMethods.InvokeVirtualInt16Method ("getOtherCommandSignal.()S", this, null);
			}
		}

		/// <summary>
		/// Caches the callback delegate for getPowerChannel.
		/// </summary>
		static Delegate cb_getPowerChannel;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the PowerChannel getter.
		/// </summary>
		static Delegate GetGetPowerChannelHandler ()
		{
			if (cb_getPowerChannel == null)
				cb_getPowerChannel = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetPowerChannel);
			return cb_getPowerChannel;
		}

		/// <summary>
		/// Returns the override's int to Java as a jint.
		/// </summary>
		static int n_GetPowerChannel (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.PowerChannel;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Read-only int from getPowerChannel()I; no setter is bound.
		/// </summary>
		public virtual unsafe int PowerChannel {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='getPowerChannel' and count(parameter)=0]"
			[Register ("getPowerChannel", "()I", "GetGetPowerChannelHandler")]
			get {
				// Fetched from Java on each access.
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getPowerChannel.()I", this, null);
			}
		}

		/// <summary>
		/// Caches the callback delegate for getPowerFrequency.
		/// </summary>
		static Delegate cb_getPowerFrequency;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the PowerFrequency getter.
		/// </summary>
		static Delegate GetGetPowerFrequencyHandler ()
		{
			if (cb_getPowerFrequency == null)
				cb_getPowerFrequency = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetPowerFrequency);
			return cb_getPowerFrequency;
		}

		/// <summary>
		/// Returns the override's int to the Java caller.
		/// </summary>
		static int n_GetPowerFrequency (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.PowerFrequency;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Read-only int from getPowerFrequency()I.
		/// </summary>
		public virtual unsafe int PowerFrequency {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='getPowerFrequency' and count(parameter)=0]"
			[Register ("getPowerFrequency", "()I", "GetGetPowerFrequencyHandler")]
			get {
				// Each read is a fresh JNI call.
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getPowerFrequency.()I", this, null);
			}
		}

		/// <summary>
		/// Caches the callback delegate for isReadable.
		/// </summary>
		static Delegate cb_isReadable;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the Readable getter.
		/// </summary>
		static Delegate GetIsReadableHandler ()
		{
			if (cb_isReadable == null)
				cb_isReadable = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsReadable);
			return cb_isReadable;
		}

		/// <summary>
		/// Returns the managed override's Readable flag to Java.
		/// </summary>
		static bool n_IsReadable (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Readable;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Caches the callback delegate for setReadable.
		/// </summary>
		static Delegate cb_setReadable_Z;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the Readable setter.
		/// </summary>
		static Delegate GetSetReadable_ZHandler ()
		{
			if (cb_setReadable_Z == null)
				cb_setReadable_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetReadable_Z);
			return cb_setReadable_Z;
		}

		/// <summary>
		/// Forwards the Java boolean to the managed Readable setter.
		/// </summary>
		static void n_SetReadable_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Readable = p0;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Wraps isReadable()Z and setReadable(Z)V.
		/// </summary>
		public virtual unsafe bool Readable {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='isReadable' and count(parameter)=0]"
			[Register ("isReadable", "()Z", "GetIsReadableHandler")]
			get {
				// Looked up by "isReadable.()Z".
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isReadable.()Z", this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='setReadable' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setReadable", "(Z)V", "GetSetReadable_ZHandler")]
			set {
				// One jboolean argument for setReadable(Z)V.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setReadable.(Z)V", this, __args);
			}
		}

		/// <summary>
		/// Caches the callback delegate for getReaderVersion; its Func returns IntPtr because a
		/// Java String travels as an object handle.
		/// </summary>
		static Delegate cb_getReaderVersion;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the ReaderVersion getter.
		/// </summary>
		static Delegate GetGetReaderVersionHandler ()
		{
			if (cb_getReaderVersion == null)
				cb_getReaderVersion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetReaderVersion);
			return cb_getReaderVersion;
		}

		/// <summary>
		/// Turns the override's string into a Java String. NewString makes a new local reference
		/// that is returned to Java, and a null result becomes IntPtr.Zero, which Java sees as
		/// null.
		/// </summary>
		static IntPtr n_GetReaderVersion (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ReaderVersion);
		}
		#pragma warning restore 0169

		/// <summary>
		/// Caches the callback delegate for setReaderVersion.
		/// </summary>
		static Delegate cb_setReaderVersion_Ljava_lang_String_;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the ReaderVersion setter; the incoming String arrives as a raw IntPtr.
		/// </summary>
		static Delegate GetSetReaderVersion_Ljava_lang_String_Handler ()
		{
			if (cb_setReaderVersion_Ljava_lang_String_ == null)
				cb_setReaderVersion_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetReaderVersion_Ljava_lang_String_);
			return cb_setReaderVersion_Ljava_lang_String_;
		}

		/// <summary>
		/// Receives a Java String handle that still belongs to the Java caller.
		/// </summary>
		static void n_SetReaderVersion_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer copies the Java text into a managed string without deleting the
			// caller's reference; a zero handle gives null.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ReaderVersion = p0;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Wraps getReaderVersion and setReaderVersion; every read and write copies the text across
		/// the JNI boundary.
		/// </summary>
		public virtual unsafe string ReaderVersion {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='getReaderVersion' and count(parameter)=0]"
			[Register ("getReaderVersion", "()Ljava/lang/String;", "GetGetReaderVersionHandler")]
			get {
				// TransferLocalRef makes GetString delete the returned local reference after
				// copying, so repeated reads do not pile up in the JNI local reference table. A
				// Java null comes back as null.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getReaderVersion.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='setReaderVersion' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setReaderVersion", "(Ljava/lang/String;)V", "GetSetReaderVersion_Ljava_lang_String_Handler")]
			set {
				// A null value gives IntPtr.Zero, which is passed to Java as null.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setReaderVersion.(Ljava/lang/String;)V", this, __args);
				} finally {
					// Deleting in finally frees the local reference even if the Java call throws,
					// so a long sequence of writes cannot fill the local reference table.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Caches the callback delegate for isReadonly.
		/// </summary>
		static Delegate cb_isReadonly;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the Readonly getter.
		/// </summary>
		static Delegate GetIsReadonlyHandler ()
		{
			if (cb_isReadonly == null)
				cb_isReadonly = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsReadonly);
			return cb_isReadonly;
		}

		/// <summary>
		/// Returns the managed override's Readonly flag to Java.
		/// </summary>
		static bool n_IsReadonly (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Readonly;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Caches the callback delegate for setReadonly.
		/// </summary>
		static Delegate cb_setReadonly_Z;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the Readonly setter.
		/// </summary>
		static Delegate GetSetReadonly_ZHandler ()
		{
			if (cb_setReadonly_Z == null)
				cb_setReadonly_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetReadonly_Z);
			return cb_setReadonly_Z;
		}

		/// <summary>
		/// Forwards the Java argument to the managed Readonly setter.
		/// </summary>
		static void n_SetReadonly_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Readonly = p0;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Despite its name, this property is read-write: it binds both isReadonly()Z and
		/// setReadonly(Z)V.
		/// </summary>
		public virtual unsafe bool Readonly {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='isReadonly' and count(parameter)=0]"
			[Register ("isReadonly", "()Z", "GetIsReadonlyHandler")]
			get {
				// Looked up by "isReadonly.()Z".
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isReadonly.()Z", this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='setReadonly' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setReadonly", "(Z)V", "GetSetReadonly_ZHandler")]
			set {
				// One jboolean for setReadonly(Z)V.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setReadonly.(Z)V", this, __args);
			}
		}

		/// <summary>
		/// Caches the callback delegate for getRetryCount.
		/// </summary>
		static Delegate cb_getRetryCount;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the RetryCount getter.
		/// </summary>
		static Delegate GetGetRetryCountHandler ()
		{
			if (cb_getRetryCount == null)
				cb_getRetryCount = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetRetryCount);
			return cb_getRetryCount;
		}

		/// <summary>
		/// Returns the override's int to Java.
		/// </summary>
		static int n_GetRetryCount (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RetryCount;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Caches the callback delegate for setRetryCount.
		/// </summary>
		static Delegate cb_setRetryCount_I;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the RetryCount setter.
		/// </summary>
		static Delegate GetSetRetryCount_IHandler ()
		{
			if (cb_setRetryCount_I == null)
				cb_setRetryCount_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetRetryCount_I);
			return cb_setRetryCount_I;
		}

		/// <summary>
		/// Forwards the Java int to the managed RetryCount setter.
		/// </summary>
		static void n_SetRetryCount_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RetryCount = p0;
		}
		#pragma warning restore 0169

		public virtual unsafe int RetryCount {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='getRetryCount' and count(parameter)=0]"
			[Register ("getRetryCount", "()I", "GetGetRetryCountHandler")]
			get {
				// Fetched from Java on each read.
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getRetryCount.()I", this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='setRetryCount' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setRetryCount", "(I)V", "GetSetRetryCount_IHandler")]
			set {
				// The int passes unchanged into setRetryCount(I)V.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setRetryCount.(I)V", this, __args);
			}
		}

		/// <summary>
		/// Caches the callback delegate for getSampleRate.
		/// </summary>
		static Delegate cb_getSampleRate;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the SampleRate getter.
		/// </summary>
		static Delegate GetGetSampleRateHandler ()
		{
			if (cb_getSampleRate == null)
				cb_getSampleRate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSampleRate);
			return cb_getSampleRate;
		}

		/// <summary>
		/// Returns the override's int to Java.
		/// </summary>
		static int n_GetSampleRate (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SampleRate;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Read-only int from getSampleRate()I; no setter is bound.
		/// </summary>
		public virtual unsafe int SampleRate {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='getSampleRate' and count(parameter)=0]"
			[Register ("getSampleRate", "()I", "GetGetSampleRateHandler")]
			get {
				// Looked up by "getSampleRate.()I".
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getSampleRate.()I", this, null);
			}
		}

		/// <summary>
		/// Caches the callback delegate for getTimeout.
		/// </summary>
		static Delegate cb_getTimeout;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the Timeout getter.
		/// </summary>
		static Delegate GetGetTimeoutHandler ()
		{
			if (cb_getTimeout == null)
				cb_getTimeout = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetTimeout);
			return cb_getTimeout;
		}

		/// <summary>
		/// Returns the override's Timeout to Java.
		/// </summary>
		static int n_GetTimeout (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Timeout;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Caches the callback delegate for setTimeout.
		/// </summary>
		static Delegate cb_setTimeout_I;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the Timeout setter.
		/// </summary>
		static Delegate GetSetTimeout_IHandler ()
		{
			if (cb_setTimeout_I == null)
				cb_setTimeout_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTimeout_I);
			return cb_setTimeout_I;
		}

		/// <summary>
		/// Forwards the Java int to the managed Timeout setter.
		/// </summary>
		static void n_SetTimeout_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Timeout = p0;
		}
		#pragma warning restore 0169

		public virtual unsafe int Timeout {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='getTimeout' and count(parameter)=0]"
			[Register ("getTimeout", "()I", "GetGetTimeoutHandler")]
			get {
				// Fetched from Java on each access.
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getTimeout.()I", this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='setTimeout' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setTimeout", "(I)V", "GetSetTimeout_IHandler")]
			set {
				// Passes the int into setTimeout(I)V unchanged, including zero or negative values.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setTimeout.(I)V", this, __args);
			}
		}

		/// <summary>
		/// Caches the callback delegate for isUpload.
		/// </summary>
		static Delegate cb_isUpload;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the Upload getter.
		/// </summary>
		static Delegate GetIsUploadHandler ()
		{
			if (cb_isUpload == null)
				cb_isUpload = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsUpload);
			return cb_isUpload;
		}

		/// <summary>
		/// Returns the managed override's Upload flag to Java.
		/// </summary>
		static bool n_IsUpload (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Upload;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Caches the callback delegate for setUpload.
		/// </summary>
		static Delegate cb_setUpload_Z;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the Upload setter.
		/// </summary>
		static Delegate GetSetUpload_ZHandler ()
		{
			if (cb_setUpload_Z == null)
				cb_setUpload_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetUpload_Z);
			return cb_setUpload_Z;
		}

		/// <summary>
		/// Forwards the Java boolean to the managed Upload setter.
		/// </summary>
		static void n_SetUpload_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Upload = p0;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Wraps isUpload()Z and setUpload(Z)V; this is separate from UploadEnvironment below.
		/// </summary>
		public virtual unsafe bool Upload {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='isUpload' and count(parameter)=0]"
			[Register ("isUpload", "()Z", "GetIsUploadHandler")]
			get {
				// Looked up by "isUpload.()Z".
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isUpload.()Z", this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='setUpload' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setUpload", "(Z)V", "GetSetUpload_ZHandler")]
			set {
				// One jboolean for setUpload(Z)V.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setUpload.(Z)V", this, __args);
			}
		}

		/// <summary>
		/// Caches the callback delegate for isUploadEnvironment.
		/// </summary>
		static Delegate cb_isUploadEnvironment;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the UploadEnvironment getter.
		/// </summary>
		static Delegate GetIsUploadEnvironmentHandler ()
		{
			if (cb_isUploadEnvironment == null)
				cb_isUploadEnvironment = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsUploadEnvironment);
			return cb_isUploadEnvironment;
		}

		/// <summary>
		/// Returns the managed override's UploadEnvironment value to Java.
		/// </summary>
		static bool n_IsUploadEnvironment (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.UploadEnvironment;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Caches the callback delegate for setUploadEnvironment.
		/// </summary>
		static Delegate cb_setUploadEnvironment_Z;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the UploadEnvironment setter.
		/// </summary>
		static Delegate GetSetUploadEnvironment_ZHandler ()
		{
			if (cb_setUploadEnvironment_Z == null)
				cb_setUploadEnvironment_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetUploadEnvironment_Z);
			return cb_setUploadEnvironment_Z;
		}

		/// <summary>
		/// Forwards the Java boolean to the managed UploadEnvironment setter.
		/// </summary>
		static void n_SetUploadEnvironment_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.UploadEnvironment = p0;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Wraps isUploadEnvironment()Z and setUploadEnvironment(Z)V, mirroring
		/// DownloadEnvironment.
		/// </summary>
		public virtual unsafe bool UploadEnvironment {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='isUploadEnvironment' and count(parameter)=0]"
			[Register ("isUploadEnvironment", "()Z", "GetIsUploadEnvironmentHandler")]
			get {
				// Read from Java each time.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isUploadEnvironment.()Z", this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='setUploadEnvironment' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setUploadEnvironment", "(Z)V", "GetSetUploadEnvironment_ZHandler")]
			set {
				// One jboolean for setUploadEnvironment(Z)V.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setUploadEnvironment.(Z)V", this, __args);
			}
		}

		/// <summary>
		/// Caches the callback delegate for isWritable.
		/// </summary>
		static Delegate cb_isWritable;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the Writable getter.
		/// </summary>
		static Delegate GetIsWritableHandler ()
		{
			if (cb_isWritable == null)
				cb_isWritable = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsWritable);
			return cb_isWritable;
		}

		/// <summary>
		/// Returns the managed override's Writable flag to Java.
		/// </summary>
		static bool n_IsWritable (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Writable;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Caches the callback delegate for setWritable.
		/// </summary>
		static Delegate cb_setWritable_Z;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the Writable setter.
		/// </summary>
		static Delegate GetSetWritable_ZHandler ()
		{
			if (cb_setWritable_Z == null)
				cb_setWritable_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetWritable_Z);
			return cb_setWritable_Z;
		}

		/// <summary>
		/// Forwards the Java boolean to the managed Writable setter.
		/// </summary>
		static void n_SetWritable_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Writable = p0;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Wraps isWritable()Z and setWritable(Z)V; it is set independently of Readable and
		/// Readonly.
		/// </summary>
		public virtual unsafe bool Writable {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='isWritable' and count(parameter)=0]"
			[Register ("isWritable", "()Z", "GetIsWritableHandler")]
			get {
				// Looked up by "isWritable.()Z".
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isWritable.()Z", this, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='setWritable' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setWritable", "(Z)V", "GetSetWritable_ZHandler")]
			set {
				// One jboolean for setWritable(Z)V.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setWritable.(Z)V", this, __args);
			}
		}

		/// <summary>
		/// Caches the callback delegate for addSwipeListener.
		/// </summary>
		static Delegate cb_addSwipeListener_Lcom_brivovo_SwipeListener_;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for AddSwipeListener; the delegate receives the listener as a raw IntPtr.
		/// </summary>
		static Delegate GetAddSwipeListener_Lcom_brivovo_SwipeListener_Handler ()
		{
			if (cb_addSwipeListener_Lcom_brivovo_SwipeListener_ == null)
				cb_addSwipeListener_Lcom_brivovo_SwipeListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddSwipeListener_Lcom_brivovo_SwipeListener_);
			return cb_addSwipeListener_Lcom_brivovo_SwipeListener_;
		}

		/// <summary>
		/// Runs when Java calls addSwipeListener on an object whose managed class overrides
		/// AddSwipeListener.
		/// </summary>
		static void n_AddSwipeListener_Lcom_brivovo_SwipeListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the Java listener handle as an ISwipeListener without taking ownership. A zero
			// handle gives null, which is then passed on as is.
			global::Com.Brivovo.ISwipeListener p0 = global::Java.Lang.Object.GetObject<global::Com.Brivovo.ISwipeListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AddSwipeListener (p0);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='addSwipeListener' and count(parameter)=1 and parameter[1][@type='com.brivovo.SwipeListener']]"
		[Register ("addSwipeListener", "(Lcom/brivovo/SwipeListener;)V", "GetAddSwipeListener_Lcom_brivovo_SwipeListener_Handler")]
		public virtual unsafe void AddSwipeListener (global::Com.Brivovo.ISwipeListener p0)
		{
			// The id string combines the Java name and JNI descriptor. It must match
			// "(Lcom/brivovo/SwipeListener;)V" in the Register attribute, or the lookup fails at
			// run time.
			const string __id = "addSwipeListener.(Lcom/brivovo/SwipeListener;)V";
			// The try/finally exists only so that the KeepAlive below runs even if the Java call
			// throws.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// null becomes IntPtr.Zero, which is Java null. The cast means any ISwipeListener
				// passed here must derive from Java.Lang.Object; a plain managed implementation
				// throws InvalidCastException before any JNI call. The events above use
				// ISwipeListenerImplementor, which passes this cast.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps p0, and with it the Java handle it owns, from being collected while its
				// raw handle is inside the JNI call.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Caches the callback delegate for clearEnvironment.
		/// </summary>
		static Delegate cb_clearEnvironment;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for ClearEnvironment; its Action takes only the environment and instance
		/// handles.
		/// </summary>
		static Delegate GetClearEnvironmentHandler ()
		{
			if (cb_clearEnvironment == null)
				cb_clearEnvironment = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ClearEnvironment);
			return cb_clearEnvironment;
		}

		/// <summary>
		/// Routes a Java clearEnvironment call to the managed override.
		/// </summary>
		static void n_ClearEnvironment (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ClearEnvironment ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='clearEnvironment' and count(parameter)=0]"
		[Register ("clearEnvironment", "()V", "GetClearEnvironmentHandler")]
		public virtual unsafe void ClearEnvironment ()
		{
			// The id joins the Java name with the ()V descriptor; it must match the Register
			// attribute above.
			const string __id = "clearEnvironment.()V";
			// A null argument pointer is passed because the method takes no parameters.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Caches the callback delegate for detect.
		/// </summary>
		static Delegate cb_detect;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for Detect.
		/// </summary>
		static Delegate GetDetectHandler ()
		{
			if (cb_detect == null)
				cb_detect = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_Detect);
			return cb_detect;
		}

		/// <summary>
		/// Returns the managed override's Detect result to Java as a jboolean.
		/// </summary>
		static bool n_Detect (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Detect ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='detect' and count(parameter)=0]"
		[Register ("detect", "()Z", "GetDetectHandler")]
		public virtual unsafe bool Detect ()
		{
			// The ()Z id routes this to the Java detect method that returns a boolean.
			const string __id = "detect.()Z";
			// Returns the Java method's result directly; any exception thrown in Java surfaces
			// through the JNI call.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
		}

		/// <summary>
		/// Caches the callback delegate for getDataWithCipherCode, which takes and returns a Java
		/// String.
		/// </summary>
		static Delegate cb_getDataWithCipherCode_Ljava_lang_String_;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for GetDataWithCipherCode; its Func maps (env, this, String) to a String
		/// handle.
		/// </summary>
		static Delegate GetGetDataWithCipherCode_Ljava_lang_String_Handler ()
		{
			if (cb_getDataWithCipherCode_Ljava_lang_String_ == null)
				cb_getDataWithCipherCode_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetDataWithCipherCode_Ljava_lang_String_);
			return cb_getDataWithCipherCode_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the incoming Java String to managed text, calls the override, and returns its
		/// result as a new Java String. A null result becomes IntPtr.Zero.
		/// </summary>
		static IntPtr n_GetDataWithCipherCode_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.GetDataWithCipherCode (p0));
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='getDataWithCipherCode' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getDataWithCipherCode", "(Ljava/lang/String;)Ljava/lang/String;", "GetGetDataWithCipherCode_Ljava_lang_String_Handler")]
		public virtual unsafe string GetDataWithCipherCode (string p0)
		{
			// The descriptor holds both the String parameter and the String return type; if either
			// part differs from the Java method, the lookup fails.
			const string __id = "getDataWithCipherCode.(Ljava/lang/String;)Ljava/lang/String;";
			// Creates a local Java String for the argument; null becomes IntPtr.Zero.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// __rm is the returned object reference; its handle is a local reference that now
				// belongs to this method.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// TransferLocalRef deletes the returned reference after copying it to a managed
				// string; a null return gives null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the argument string's local reference whether the call succeeded or threw.
				// The returned reference was already released above.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Caches the callback delegate for getbeans.
		/// </summary>
		static Delegate cb_getbeans;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for Getbeans; its Func returns an object handle.
		/// </summary>
		static Delegate GetGetbeansHandler ()
		{
			if (cb_getbeans == null)
				cb_getbeans = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Getbeans);
			return cb_getbeans;
		}

		/// <summary>
		/// Gives Java a new local reference to the override's result; a null result becomes
		/// IntPtr.Zero.
		/// </summary>
		static IntPtr n_Getbeans (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Getbeans ());
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='getbeans' and count(parameter)=0]"
		[Register ("getbeans", "()Lcom/brivovo/Envinitbean;", "GetGetbeansHandler")]
		public virtual unsafe global::Com.Brivovo.Envinitbean Getbeans ()
		{
			// The return type in the descriptor names the Java class that Envinitbean is
			// registered for.
			const string __id = "getbeans.()Lcom/brivovo/Envinitbean;";
			// Receives a local reference to the returned Java object.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// GetObject takes over the local reference with TransferLocalRef and gives back the
			// managed wrapper, or null if Java returned null.
			return global::Java.Lang.Object.GetObject<global::Com.Brivovo.Envinitbean> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the callback delegate for onDestroy.
		/// </summary>
		static Delegate cb_onDestroy;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for OnDestroy.
		/// </summary>
		static Delegate GetOnDestroyHandler ()
		{
			if (cb_onDestroy == null)
				cb_onDestroy = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnDestroy);
			return cb_onDestroy;
		}

		/// <summary>
		/// Routes a Java onDestroy call to the managed override.
		/// </summary>
		static void n_OnDestroy (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnDestroy ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='onDestroy' and count(parameter)=0]"
		[Register ("onDestroy", "()V", "GetOnDestroyHandler")]
		public virtual unsafe void OnDestroy ()
		{
			// Calls the Java onDestroy()V. This wrapper only forwards the call; it releases no
			// managed state of its own, such as the listener implementor.
			const string __id = "onDestroy.()V";
			// No arguments, so the argument pointer is null.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Caches the callback delegate for onParseData.
		/// </summary>
		static Delegate cb_onParseData_Ljava_lang_String_;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for OnParseData; the String argument arrives as a raw handle.
		/// </summary>
		static Delegate GetOnParseData_Ljava_lang_String_Handler ()
		{
			if (cb_onParseData_Ljava_lang_String_ == null)
				cb_onParseData_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnParseData_Ljava_lang_String_);
			return cb_onParseData_Ljava_lang_String_;
		}

		/// <summary>
		/// Java reaches this when onParseData dispatches to a managed override of OnParseData.
		/// </summary>
		static void n_OnParseData_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java text without deleting the caller's reference; a zero handle gives
			// null.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnParseData (p0);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='onParseData' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("onParseData", "(Ljava/lang/String;)V", "GetOnParseData_Ljava_lang_String_Handler")]
		public virtual unsafe void OnParseData (string p0)
		{
			// onParseData takes a String and returns nothing, as (Ljava/lang/String;)V shows.
			const string __id = "onParseData.(Ljava/lang/String;)V";
			// A local Java String for p0; a null p0 gives Java null.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Releases the local string reference even if the Java call throws.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Caches the callback delegate for onReadData.
		/// </summary>
		static Delegate cb_onReadData_Ljava_lang_String_;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for OnReadData.
		/// </summary>
		static Delegate GetOnReadData_Ljava_lang_String_Handler ()
		{
			if (cb_onReadData_Ljava_lang_String_ == null)
				cb_onReadData_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnReadData_Ljava_lang_String_);
			return cb_onReadData_Ljava_lang_String_;
		}

		/// <summary>
		/// Java reaches this when onReadData dispatches to a managed override.
		/// </summary>
		static void n_OnReadData_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the incoming Java text; the caller keeps ownership of its reference.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnReadData (p0);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='onReadData' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("onReadData", "(Ljava/lang/String;)V", "GetOnReadData_Ljava_lang_String_Handler")]
		public virtual unsafe void OnReadData (string p0)
		{
			// Same String-in, void-out shape as onParseData, but with its own Java method name.
			const string __id = "onReadData.(Ljava/lang/String;)V";
			// Creates a local Java String for the argument; null becomes IntPtr.Zero.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Frees the argument's local reference on every exit path.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Caches the callback delegate for powerOff.
		/// </summary>
		static Delegate cb_powerOff;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for PowerOff.
		/// </summary>
		static Delegate GetPowerOffHandler ()
		{
			if (cb_powerOff == null)
				cb_powerOff = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_PowerOff);
			return cb_powerOff;
		}

		/// <summary>
		/// Routes a Java powerOff call to the managed override.
		/// </summary>
		static void n_PowerOff (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.PowerOff ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='powerOff' and count(parameter)=0]"
		[Register ("powerOff", "()V", "GetPowerOffHandler")]
		public virtual unsafe void PowerOff ()
		{
			// Calls the Java powerOff()V with no arguments.
			const string __id = "powerOff.()V";
			// The result of this call is not reported here; read IsPowerOn afterwards to see the
			// Java-side state.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Caches the callback delegate for the no-argument powerOn. Each of the three overloads
		/// has its own cache field because each has its own JNI signature.
		/// </summary>
		static Delegate cb_powerOn;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the parameterless PowerOn.
		/// </summary>
		static Delegate GetPowerOnHandler ()
		{
			if (cb_powerOn == null)
				cb_powerOn = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_PowerOn);
			return cb_powerOn;
		}

		/// <summary>
		/// Routes a Java powerOn() call to the managed override of the parameterless overload.
		/// </summary>
		static void n_PowerOn (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.PowerOn ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='powerOn' and count(parameter)=0]"
		[Register ("powerOn", "()V", "GetPowerOnHandler")]
		public virtual unsafe void PowerOn ()
		{
			// The ()V descriptor picks this overload out of the three Java powerOn methods.
			const string __id = "powerOn.()V";
			// No arguments are passed; compare PowerOnWithDefaultEnvironment and the overloads
			// that take parameters.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Caches the callback delegate for the seven-parameter powerOn, named after its descriptor
		/// letters IIZSSIS.
		/// </summary>
		static Delegate cb_powerOn_IIZSSIS;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the seven-parameter overload. The delegate's parameter types must follow
		/// int, int, bool, short, short, int, short in that order to match (IIZSSIS)V.
		/// </summary>
		static Delegate GetPowerOn_IIZSSISHandler ()
		{
			if (cb_powerOn_IIZSSIS == null)
				cb_powerOn_IIZSSIS = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, int, bool, short, short, int, short>) n_PowerOn_IIZSSIS);
			return cb_powerOn_IIZSSIS;
		}

		/// <summary>
		/// Passes all seven Java arguments, already converted, to the managed override in the same
		/// order.
		/// </summary>
		static void n_PowerOn_IIZSSIS (IntPtr jnienv, IntPtr native__this, int p0, int p1, bool p2, short p3, short p4, int p5, short p6)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.PowerOn (p0, p1, p2, p3, p4, p5, p6);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='powerOn' and count(parameter)=7 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='boolean'] and parameter[4][@type='short'] and parameter[5][@type='short'] and parameter[6][@type='int'] and parameter[7][@type='short']]"
		[Register ("powerOn", "(IIZSSIS)V", "GetPowerOn_IIZSSISHandler")]
		protected virtual unsafe void PowerOn (int p0, int p1, bool p2, short p3, short p4, int p5, short p6)
		{
			// Protected in C#, so only subclasses can call it directly; Java still reaches an
			// override through the callback above.
			const string __id = "powerOn.(IIZSSIS)V";
			// Seven stack slots, one for each parameter of (IIZSSIS)V.
			JniArgumentValue* __args = stackalloc JniArgumentValue [7];
			// Each JniArgumentValue overload is chosen by the C# type of its argument. Changing a
			// parameter from short to int, for example, would put a jint where Java expects a
			// jshort.
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			__args [2] = new JniArgumentValue (p2);
			// p3 and p4 go in as jshort slots, matching the S S in the descriptor.
			__args [3] = new JniArgumentValue (p3);
			__args [4] = new JniArgumentValue (p4);
			__args [5] = new JniArgumentValue (p5);
			__args [6] = new JniArgumentValue (p6);
			// The method is found by its full descriptor, so the argument order above must match
			// it exactly.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Caches the callback delegate for the five-parameter powerOn (IISSI).
		/// </summary>
		static Delegate cb_powerOn_IISSI;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for the five-parameter overload, typed int, int, short, short, int.
		/// </summary>
		static Delegate GetPowerOn_IISSIHandler ()
		{
			if (cb_powerOn_IISSI == null)
				cb_powerOn_IISSI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, int, short, short, int>) n_PowerOn_IISSI);
			return cb_powerOn_IISSI;
		}

		/// <summary>
		/// Passes the five Java arguments to the managed override in order.
		/// </summary>
		static void n_PowerOn_IISSI (IntPtr jnienv, IntPtr native__this, int p0, int p1, short p2, short p3, int p4)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.PowerOn (p0, p1, p2, p3, p4);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='powerOn' and count(parameter)=5 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='short'] and parameter[4][@type='short'] and parameter[5][@type='int']]"
		[Register ("powerOn", "(IISSI)V", "GetPowerOn_IISSIHandler")]
		public virtual unsafe void PowerOn (int p0, int p1, short p2, short p3, int p4)
		{
			// Public, unlike the seven-parameter overload; its descriptor has no boolean
			// parameter.
			const string __id = "powerOn.(IISSI)V";
			// Five stack slots, one for each parameter of (IISSI)V.
			JniArgumentValue* __args = stackalloc JniArgumentValue [5];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			// p2 and p3 are shorts, so they fill jshort slots as the S S in the descriptor
			// requires.
			__args [2] = new JniArgumentValue (p2);
			__args [3] = new JniArgumentValue (p3);
			__args [4] = new JniArgumentValue (p4);
			// Looked up by name and full descriptor among the powerOn overloads.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Caches the callback delegate for powerOnWithDefaultEnvironment.
		/// </summary>
		static Delegate cb_powerOnWithDefaultEnvironment;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for PowerOnWithDefaultEnvironment.
		/// </summary>
		static Delegate GetPowerOnWithDefaultEnvironmentHandler ()
		{
			if (cb_powerOnWithDefaultEnvironment == null)
				cb_powerOnWithDefaultEnvironment = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_PowerOnWithDefaultEnvironment);
			return cb_powerOnWithDefaultEnvironment;
		}

		/// <summary>
		/// Routes the Java call to the managed override.
		/// </summary>
		static void n_PowerOnWithDefaultEnvironment (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.PowerOnWithDefaultEnvironment ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='powerOnWithDefaultEnvironment' and count(parameter)=0]"
		[Register ("powerOnWithDefaultEnvironment", "()V", "GetPowerOnWithDefaultEnvironmentHandler")]
		public virtual unsafe void PowerOnWithDefaultEnvironment ()
		{
			// A separate Java method from every powerOn overload; it takes no parameters.
			const string __id = "powerOnWithDefaultEnvironment.()V";
			// No arguments are passed; any settings it uses come from the Java object itself.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Caches the callback delegate for quickTest.
		/// </summary>
		static Delegate cb_quickTest;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for QuickTest.
		/// </summary>
		static Delegate GetQuickTestHandler ()
		{
			if (cb_quickTest == null)
				cb_quickTest = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_QuickTest);
			return cb_quickTest;
		}

		/// <summary>
		/// Returns the managed override's QuickTest result to Java.
		/// </summary>
		static bool n_QuickTest (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.QuickTest ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='quickTest' and count(parameter)=0]"
		[Register ("quickTest", "()Z", "GetQuickTestHandler")]
		public virtual unsafe bool QuickTest ()
		{
			// Bound to quickTest()Z; it is separate from Test and TestDevice, which are bound
			// further down.
			const string __id = "quickTest.()Z";
			// Returns the Java boolean as is.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
		}

		/// <summary>
		/// Caches the callback delegate for registerReceiver.
		/// </summary>
		static Delegate cb_registerReceiver;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for RegisterReceiver.
		/// </summary>
		static Delegate GetRegisterReceiverHandler ()
		{
			if (cb_registerReceiver == null)
				cb_registerReceiver = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RegisterReceiver);
			return cb_registerReceiver;
		}

		/// <summary>
		/// Routes a Java registerReceiver call to the managed override.
		/// </summary>
		static void n_RegisterReceiver (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RegisterReceiver ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='registerReceiver' and count(parameter)=0]"
		[Register ("registerReceiver", "()V", "GetRegisterReceiverHandler")]
		public virtual unsafe void RegisterReceiver ()
		{
			// Calls the Java registerReceiver()V. It is paired with UnregisterReceiver below, but
			// neither wrapper tracks whether the other has been called.
			const string __id = "registerReceiver.()V";
			// No arguments are passed.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Caches the callback delegate for removeSwipeListener.
		/// </summary>
		static Delegate cb_removeSwipeListener_Lcom_brivovo_SwipeListener_;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for RemoveSwipeListener.
		/// </summary>
		static Delegate GetRemoveSwipeListener_Lcom_brivovo_SwipeListener_Handler ()
		{
			if (cb_removeSwipeListener_Lcom_brivovo_SwipeListener_ == null)
				cb_removeSwipeListener_Lcom_brivovo_SwipeListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveSwipeListener_Lcom_brivovo_SwipeListener_);
			return cb_removeSwipeListener_Lcom_brivovo_SwipeListener_;
		}

		/// <summary>
		/// Wraps the Java listener handle without taking ownership and passes it to the managed
		/// override.
		/// </summary>
		static void n_RemoveSwipeListener_Lcom_brivovo_SwipeListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Brivovo.ISwipeListener p0 = global::Java.Lang.Object.GetObject<global::Com.Brivovo.ISwipeListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RemoveSwipeListener (p0);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='removeSwipeListener' and count(parameter)=1 and parameter[1][@type='com.brivovo.SwipeListener']]"
		[Register ("removeSwipeListener", "(Lcom/brivovo/SwipeListener;)V", "GetRemoveSwipeListener_Lcom_brivovo_SwipeListener_Handler")]
		public virtual unsafe void RemoveSwipeListener (global::Com.Brivovo.ISwipeListener p0)
		{
			// The descriptor matches addSwipeListener's except for the name; the event remove
			// accessors call this method once the shared implementor is empty.
			const string __id = "removeSwipeListener.(Lcom/brivovo/SwipeListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// null becomes Java null. As with AddSwipeListener, the cast requires a
				// Java.Lang.Object-derived listener.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the listener and its handle alive until the JNI call has returned.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Caches the callback delegate for test.
		/// </summary>
		static Delegate cb_test;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for Test.
		/// </summary>
		static Delegate GetTestHandler ()
		{
			if (cb_test == null)
				cb_test = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_Test);
			return cb_test;
		}

		/// <summary>
		/// Returns the managed override's Test result to Java.
		/// </summary>
		static bool n_Test (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Test ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='test' and count(parameter)=0]"
		[Register ("test", "()Z", "GetTestHandler")]
		public virtual unsafe bool Test ()
		{
			// Bound to the Java test()Z method.
			const string __id = "test.()Z";
			// Returns the Java boolean directly.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
		}

		/// <summary>
		/// Caches the callback delegate for testDevice.
		/// </summary>
		static Delegate cb_testDevice;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for TestDevice.
		/// </summary>
		static Delegate GetTestDeviceHandler ()
		{
			if (cb_testDevice == null)
				cb_testDevice = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_TestDevice);
			return cb_testDevice;
		}

		/// <summary>
		/// Returns the managed override's TestDevice result to Java.
		/// </summary>
		static bool n_TestDevice (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TestDevice ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='testDevice' and count(parameter)=0]"
		[Register ("testDevice", "()Z", "GetTestDeviceHandler")]
		public virtual unsafe bool TestDevice ()
		{
			// Bound to testDevice()Z, a different Java method from test and quickTest.
			const string __id = "testDevice.()Z";
			// Returns the Java boolean as is.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
		}

		/// <summary>
		/// Caches the callback delegate for unregisterReceiver.
		/// </summary>
		static Delegate cb_unregisterReceiver;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for UnregisterReceiver.
		/// </summary>
		static Delegate GetUnregisterReceiverHandler ()
		{
			if (cb_unregisterReceiver == null)
				cb_unregisterReceiver = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_UnregisterReceiver);
			return cb_unregisterReceiver;
		}

		/// <summary>
		/// Routes a Java unregisterReceiver call to the managed override.
		/// </summary>
		static void n_UnregisterReceiver (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.UnregisterReceiver ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='unregisterReceiver' and count(parameter)=0]"
		[Register ("unregisterReceiver", "()V", "GetUnregisterReceiverHandler")]
		public virtual unsafe void UnregisterReceiver ()
		{
			// Calls the Java unregisterReceiver()V, the counterpart of RegisterReceiver.
			const string __id = "unregisterReceiver.()V";
			// No arguments are passed.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Caches the callback delegate for writeCipherCode.
		/// </summary>
		static Delegate cb_writeCipherCode_Ljava_lang_String_;
		#pragma warning disable 0169
		/// <summary>
		/// Connector for WriteCipherCode.
		/// </summary>
		static Delegate GetWriteCipherCode_Ljava_lang_String_Handler ()
		{
			if (cb_writeCipherCode_Ljava_lang_String_ == null)
				cb_writeCipherCode_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_WriteCipherCode_Ljava_lang_String_);
			return cb_writeCipherCode_Ljava_lang_String_;
		}

		/// <summary>
		/// Java enters here when writeCipherCode dispatches to a managed override.
		/// </summary>
		static void n_WriteCipherCode_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Brivovo.SwipeHandler __this = global::Java.Lang.Object.GetObject<global::Com.Brivovo.SwipeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java text for the override; the caller keeps its reference.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.WriteCipherCode (p0);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/method[@name='writeCipherCode' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("writeCipherCode", "(Ljava/lang/String;)V", "GetWriteCipherCode_Ljava_lang_String_Handler")]
		public virtual unsafe void WriteCipherCode (string p0)
		{
			// Takes a String and returns nothing. It is the write-side partner of
			// GetDataWithCipherCode in name only; no shared state is visible in this class.
			const string __id = "writeCipherCode.(Ljava/lang/String;)V";
			// Creates a local Java String; null gives Java null.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Releases the argument's local reference on both success and exception.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}
		
		/// <summary>
		/// Factory that EventHelper calls when no live implementor exists. Passing this links the
		/// new implementor to this handler instance.
		/// </summary>
		private ISwipeListenerImplementor __CreateISwipeListenerImplementor()
		{
			return new ISwipeListenerImplementor (this);
		}
		
		/// <summary>
		/// Holds the one implementor shared by all seven events. Because the reference is weak, it
		/// does not by itself keep the implementor alive; once it is collected or cleared, the next
		/// subscription makes and registers a new one.
		/// </summary>
		private System.WeakReference weak_implementor_AddSwipeListener;

		/// <summary>
		/// The jclass handle of the bound Java class, for code that needs the raw class reference.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				// Read through _members, so every instance shares the one class reference resolved
				// from the registered Java name.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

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
		/// One table per class, keyed by the JNI class name and this C# type. Its method and field
		/// ids are looked up by the "name.descriptor" strings used throughout this class.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/brivovo/SwipeHandler", typeof (SwipeHandler));

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists. transfer decides whether
		/// this wrapper takes over the given reference or leaves it with the caller.
		/// </summary>
		protected SwipeHandler (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.brivovo']/class[@name='SwipeHandler']/constructor[@name='SwipeHandler' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe SwipeHandler (global::Android.Content.Context p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already set when this managed object is being created for a Java object
			// that came into existence first; in that case no second Java instance may be made, so
			// the constructor returns.
			if (Handle != IntPtr.Zero)
				return;

			// The try/finally guarantees that the KeepAlive on the context runs even if creating
			// the Java object throws.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context is passed to Java as null; otherwise the Context's handle is used
				// as the constructor argument.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Passing GetType() matters for subclasses. For this exact type the Java object is
				// built directly; for a managed subclass, an instance of the subclass's own Java
				// class is allocated, so its overrides are reachable from Java.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", GetType (), __args);
				// TransferLocalRef makes this object take over the returned local reference and
				// keep a lasting reference to the Java object instead.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes construction by running the Java (Context) constructor on an instance
				// that was only allocated in the previous step; when the object was already fully
				// built there, nothing further is done.
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
				// Keeps the Context, and the handle it owns, alive until the Java constructor has
				// finished using it.
				GC.KeepAlive (p0);
			}
		}
	}
}
