/*
 * Declares the listener callbacks for discovery, reader found, connection, card, pin pad and
 * parsed-data notifications. It also provides a Java-backed implementor that turns each callback
 * into a .NET event handler call. The third string of each interface Register attribute names the
 * invoker's `Get...Handler` method, which Java uses to reach a managed implementation. The
 * implementor creates its own Java peer object in its constructor. Each callback then copies the
 * matching handler field and invokes it with the stored sender and an argument object from the
 * event args classes.
 */
using System;
using Android.Runtime;
using Java.Interop;

using Com.Brivovo.Enums;

namespace Com.Brivovo.Spp {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.brivovo.spp']/interface[@name='SppListener']"
	[global::Android.Runtime.Register ("com/brivovo/spp/SppListener", DoNotGenerateAcw=true)]
	public interface ISppListener : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.spp']/interface[@name='SppListener']/method[@name='onCardDetected' and count(parameter)=1 and parameter[1][@type='com.brivovo.enums.CardDetected']]"
		[global::Android.Runtime.Register ("onCardDetected", "(Lcom/brivovo/enums/CardDetected;)V", "GetOnCardDetected_Lcom_brivovo_enums_CardDetected_Handler:Com.Brivovo.Spp.ISppListenerInvoker, MPR100BindingsLibrary")]
		void OnCardDetected (CardDetected? p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.spp']/interface[@name='SppListener']/method[@name='onConnected' and count(parameter)=0]"
		[global::Android.Runtime.Register ("onConnected", "()V", "GetOnConnectedHandler:Com.Brivovo.Spp.ISppListenerInvoker, MPR100BindingsLibrary")]
		void OnConnected ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.spp']/interface[@name='SppListener']/method[@name='onDisconnect' and count(parameter)=0]"
		[global::Android.Runtime.Register ("onDisconnect", "()V", "GetOnDisconnectHandler:Com.Brivovo.Spp.ISppListenerInvoker, MPR100BindingsLibrary")]
		void OnDisconnect ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.spp']/interface[@name='SppListener']/method[@name='onFindReader' and count(parameter)=1 and parameter[1][@type='android.bluetooth.BluetoothDevice']]"
		[global::Android.Runtime.Register ("onFindReader", "(Landroid/bluetooth/BluetoothDevice;)Z", "GetOnFindReader_Landroid_bluetooth_BluetoothDevice_Handler:Com.Brivovo.Spp.ISppListenerInvoker, MPR100BindingsLibrary")]
		bool OnFindReader (global::Android.Bluetooth.BluetoothDevice? p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.spp']/interface[@name='SppListener']/method[@name='onFinishedDiscovery' and count(parameter)=0]"
		[global::Android.Runtime.Register ("onFinishedDiscovery", "()V", "GetOnFinishedDiscoveryHandler:Com.Brivovo.Spp.ISppListenerInvoker, MPR100BindingsLibrary")]
		void OnFinishedDiscovery ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.spp']/interface[@name='SppListener']/method[@name='onParseData' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("onParseData", "(Ljava/lang/String;)V", "GetOnParseData_Ljava_lang_String_Handler:Com.Brivovo.Spp.ISppListenerInvoker, MPR100BindingsLibrary")]
		void OnParseData (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.spp']/interface[@name='SppListener']/method[@name='onPinPad' and count(parameter)=1 and parameter[1][@type='com.brivovo.enums.PinPadEvent']]"
		[global::Android.Runtime.Register ("onPinPad", "(Lcom/brivovo/enums/PinPadEvent;)V", "GetOnPinPad_Lcom_brivovo_enums_PinPadEvent_Handler:Com.Brivovo.Spp.ISppListenerInvoker, MPR100BindingsLibrary")]
		void OnPinPad (PinPadEvent? p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.spp']/interface[@name='SppListener']/method[@name='onStartedDiscovery' and count(parameter)=0]"
		[global::Android.Runtime.Register ("onStartedDiscovery", "()V", "GetOnStartedDiscoveryHandler:Com.Brivovo.Spp.ISppListenerInvoker, MPR100BindingsLibrary")]
		void OnStartedDiscovery ();
	}

	/// <summary>
	/// Java class name for the peer object. Callbacks made on that Java object arrive in the
	/// methods of this class.
	/// </summary>
	[global::Android.Runtime.Register ("mono/com/brivovo/spp/SppListenerImplementor")]
	internal sealed class ISppListenerImplementor : global::Java.Lang.Object, ISppListener {

		/// <summary>
		/// Set once in the constructor and passed as the sender of every event raised here.
		/// </summary>
		object sender;

		/// <summary>
		/// StartCreateInstance makes the Java object, and the base constructor takes ownership of
		/// its local reference.
		/// </summary>
		public ISppListenerImplementor (object sender)
			: base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/brivovo/spp/SppListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			// The Java constructor is finished only after the handle is bound to this peer.
			// `sender` is set afterwards, so it is still null while the Java constructor runs.
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Android.Runtime.IJavaObject) this).Handle, "()V");
			this.sender = sender;
		}

#pragma warning disable 0169
		public System.EventHandler<CardDetectedEventArgs>? OnCardDetectedHandler;
		public void OnCardDetected (global::Com.Brivovo.Enums.CardDetected? p0)
		{
			// Copying the handler into a local first means an unsubscribe between the null check
			// and the call cannot turn the call into a null invocation.
			var __h = OnCardDetectedHandler;
			if (__h != null)
				__h (sender, new CardDetectedEventArgs (p0));
		}
#pragma warning restore 0169

#pragma warning disable 0169
		public System.EventHandler? OnConnectedHandler;
		public void OnConnected ()
		{
			var __h = OnConnectedHandler;
			// Argumentless callbacks raise a fresh, empty EventArgs each time.
			if (__h != null)
				__h (sender, new System.EventArgs ());
		}
#pragma warning restore 0169

#pragma warning disable 0169
		public System.EventHandler? OnDisconnectHandler;
		public void OnDisconnect ()
		{
			var __h = OnDisconnectHandler;
			if (__h != null)
				__h (sender, new System.EventArgs ());
		}
#pragma warning restore 0169

#pragma warning disable 0169
		public System.EventHandler<FindReaderEventArgs>? OnFindReaderHandler;
		public bool OnFindReader (global::Android.Bluetooth.BluetoothDevice? p0)
		{
			var __h = OnFindReaderHandler;
			// With no subscribers, Java is told false.
			if (__h == null)
				return false;

			// Handled starts true, and all subscribers share one args object, so the last write
			// wins. If one handler sets false and a later one sets true, true is returned to Java.
			var __e = new FindReaderEventArgs (handled: true, p0);
			__h (sender, __e);
			return __e.Handled;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		public System.EventHandler? OnFinishedDiscoveryHandler;
		public void OnFinishedDiscovery ()
		{
			var __h = OnFinishedDiscoveryHandler;
			if (__h != null)
				__h (sender, new System.EventArgs ());
		}
#pragma warning restore 0169

#pragma warning disable 0169
		public System.EventHandler<ParseDataEventArgs>? OnParseDataHandler;
		public void OnParseData (string p0)
		{
			var __h = OnParseDataHandler;
			// The string from Java is passed to subscribers unchanged, wrapped in
			// ParseDataEventArgs.
			if (__h != null)
				__h (sender, new ParseDataEventArgs (p0));
		}
#pragma warning restore 0169

#pragma warning disable 0169
		public System.EventHandler<PinPadEventArgs>? OnPinPadHandler;
		public void OnPinPad (global::Com.Brivovo.Enums.PinPadEvent? p0)
		{
			var __h = OnPinPadHandler;
			// The pin pad value is wrapped and raised, with the same local-copy guard as the other
			// events.
			if (__h != null)
				__h (sender, new PinPadEventArgs (p0));
		}
#pragma warning restore 0169

#pragma warning disable 0169
		public System.EventHandler? OnStartedDiscoveryHandler;
		public void OnStartedDiscovery ()
		{
			var __h = OnStartedDiscoveryHandler;
			if (__h != null)
				__h (sender, new System.EventArgs ());
		}
#pragma warning restore 0169

		internal static bool __IsEmpty (ISppListenerImplementor value)
		{
			// True only when all eight handler fields are null, meaning no event of this
			// implementor has a subscriber left.
			return value.OnCardDetectedHandler == null && value.OnConnectedHandler == null && value.OnDisconnectHandler == null && value.OnFindReaderHandler == null && value.OnFinishedDiscoveryHandler == null && value.OnParseDataHandler == null && value.OnPinPadHandler == null && value.OnStartedDiscoveryHandler == null;
		}
	}
}
