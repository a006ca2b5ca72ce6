/*
 * Routes Java callbacks of the swipe listener interface to managed EventHandler delegates.
 * Constructing it creates a Java object under the mono/com/brivovo/SwipeListenerImplementor name.
 * Each of the seven interface methods wraps its SwipeEvent in a matching EventArgs object and
 * raises the corresponding handler field, passing the stored sender. The handler fields are
 * public, so callers can add or remove delegates, and __IsEmpty reports when none remain.
 */
using System;
using Android.Runtime;

namespace Com.Brivovo {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.brivovo']/interface[@name='SwipeListener']"
	[global::Android.Runtime.RegisterAttribute ("mono/com/brivovo/SwipeListenerImplementor")]
	internal sealed class ISwipeListenerImplementor : global::Java.Lang.Object, global::Com.Brivovo.ISwipeListener {
		/// <summary>
		/// Passed as the sender argument of every handler call, so subscribers see this object
		/// rather than the implementor.
		/// </summary>
		object sender;

		public ISwipeListenerImplementor (object sender) : base
			(global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/brivovo/SwipeListenerImplementor", "()V"),
			 global::Android.Runtime.JniHandleOwnership.TransferLocalRef)
		{
			// Completes the two-step Java construction with the no-argument signature. It must
			// come after the base constructor, which has already taken ownership of the local
			// reference from the start call.
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		internal static bool __IsEmpty (global::Com.Brivovo.ISwipeListenerImplementor value)
		{
			// True only when all seven handler fields are null, that is, when no managed
			// subscriber is left for any callback.
			return value.OnConnectedHandler == null && value.OnDisconnectedHandler == null && value.OnICDetectedHandler == null && value.OnParseDataHandler == null && value.OnReadDataHandler == null && value.OnStartedHandler == null && value.OnStoppedHandler == null;
		}
		public global::System.EventHandler<global::Com.Brivovo.ConnectedEventArgs> OnConnectedHandler;
		public void OnConnected (global::Com.Brivovo.SwipeEvent p0)
		{
			// The delegate is copied to a local before the null test, so a handler removed between
			// the test and the call cannot cause a null dereference. With no handler the callback
			// is dropped. The other six methods follow the same pattern.
			global::System.EventHandler<global::Com.Brivovo.ConnectedEventArgs> handler = this.OnConnectedHandler;
			if (handler != null)
				handler (this.sender, new global::Com.Brivovo.ConnectedEventArgs (p0));
		}

		public global::System.EventHandler<global::Com.Brivovo.DisconnectedEventArgs> OnDisconnectedHandler;
		public void OnDisconnected (global::Com.Brivovo.SwipeEvent p0)
		{
			global::System.EventHandler<global::Com.Brivovo.DisconnectedEventArgs> handler = this.OnDisconnectedHandler;
			if (handler != null)
				handler (this.sender, new global::Com.Brivovo.DisconnectedEventArgs (p0));
		}

		public global::System.EventHandler<global::Com.Brivovo.ICDetectedEventArgs> OnICDetectedHandler;
		public void OnICDetected (global::Com.Brivovo.SwipeEvent p0)
		{
			global::System.EventHandler<global::Com.Brivovo.ICDetectedEventArgs> handler = this.OnICDetectedHandler;
			if (handler != null)
				handler (this.sender, new global::Com.Brivovo.ICDetectedEventArgs (p0));
		}

		public global::System.EventHandler<global::Com.Brivovo.ParseDataEventArgs> OnParseDataHandler;
		public void OnParseData (global::Com.Brivovo.SwipeEvent p0)
		{
			global::System.EventHandler<global::Com.Brivovo.ParseDataEventArgs> handler = this.OnParseDataHandler;
			if (handler != null)
				handler (this.sender, new global::Com.Brivovo.ParseDataEventArgs (p0));
		}

		public global::System.EventHandler<global::Com.Brivovo.ReadDataEventArgs> OnReadDataHandler;
		public void OnReadData (global::Com.Brivovo.SwipeEvent p0)
		{
			global::System.EventHandler<global::Com.Brivovo.ReadDataEventArgs> handler = this.OnReadDataHandler;
			if (handler != null)
				handler (this.sender, new global::Com.Brivovo.ReadDataEventArgs (p0));
		}

		public global::System.EventHandler<global::Com.Brivovo.StartedEventArgs> OnStartedHandler;
		public void OnStarted (global::Com.Brivovo.SwipeEvent p0)
		{
			global::System.EventHandler<global::Com.Brivovo.StartedEventArgs> handler = this.OnStartedHandler;
			if (handler != null)
				handler (this.sender, new global::Com.Brivovo.StartedEventArgs (p0));
		}

		public global::System.EventHandler<global::Com.Brivovo.StoppedEventArgs> OnStoppedHandler;
		public void OnStopped (global::Com.Brivovo.SwipeEvent p0)
		{
			global::System.EventHandler<global::Com.Brivovo.StoppedEventArgs> handler = this.OnStoppedHandler;
			if (handler != null)
				handler (this.sender, new global::Com.Brivovo.StoppedEventArgs (p0));
		}

	}
}
