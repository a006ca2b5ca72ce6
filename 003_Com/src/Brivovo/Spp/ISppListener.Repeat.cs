namespace Com.Brivovo.Spp {
	/// <java-name>
	/// com/brivovo/spp/SppListener
	/// </java-name>
	[global::Android.Runtime.Register ("com/brivovo/spp/SppListener", "", "Com.Brivovo.Spp.ISppListenerInvoker")]
	public interface ISppListener : global::Android.Runtime.IJavaObject {

		/// <java-name>
		/// onCardDetected
		/// </java-name>
		[global::Android.Runtime.Register ("onCardDetected", "(Lcom/brivovo/enums/CardDetected;)V", "GetOnCardDetected_Lcom_brivovo_enums_CardDetected_Handler:Com.Brivovo.Spp.ISppListenerInvoker, MPR100BindingsLibrary")]
		void OnCardDetected (global::Com.Brivovo.Enums.CardDetected p0);

		/// <java-name>
		/// onConnected
		/// </java-name>
		[global::Android.Runtime.Register ("onConnected", "()V", "GetOnConnectedHandler:Com.Brivovo.Spp.ISppListenerInvoker, MPR100BindingsLibrary")]
		void OnConnected ();

		/// <java-name>
		/// onDisconnect
		/// </java-name>
		[global::Android.Runtime.Register ("onDisconnect", "()V", "GetOnDisconnectHandler:Com.Brivovo.Spp.ISppListenerInvoker, MPR100BindingsLibrary")]
		void OnDisconnect ();

		/// <java-name>
		/// onFindReader
		/// </java-name>
		[global::Android.Runtime.Register ("onFindReader", "(Landroid/bluetooth/BluetoothDevice;)Z", "GetOnFindReader_Landroid_bluetooth_BluetoothDevice_Handler:Com.Brivovo.Spp.ISppListenerInvoker, MPR100BindingsLibrary")]
		bool OnFindReader (global::Android.Bluetooth.BluetoothDevice p0);

		/// <java-name>
		/// onFinishedDiscovery
		/// </java-name>
		[global::Android.Runtime.Register ("onFinishedDiscovery", "()V", "GetOnFinishedDiscoveryHandler:Com.Brivovo.Spp.ISppListenerInvoker, MPR100BindingsLibrary")]
		void OnFinishedDiscovery ();

		/// <java-name>
		/// onParseData
		/// </java-name>
		[global::Android.Runtime.Register ("onParseData", "(Ljava/lang/String;)V", "GetOnParseData_Ljava_lang_String_Handler:Com.Brivovo.Spp.ISppListenerInvoker, MPR100BindingsLibrary")]
		void OnParseData (string p0);

		/// <java-name>
		/// onPinPad
		/// </java-name>
		[global::Android.Runtime.Register ("onPinPad", "(Lcom/brivovo/enums/PinPadEvent;)V", "GetOnPinPad_Lcom_brivovo_enums_PinPadEvent_Handler:Com.Brivovo.Spp.ISppListenerInvoker, MPR100BindingsLibrary")]
		void OnPinPad (global::Com.Brivovo.Enums.PinPadEvent p0);

		/// <java-name>
		/// onStartedDiscovery
		/// </java-name>
		[global::Android.Runtime.Register ("onStartedDiscovery", "()V", "GetOnStartedDiscoveryHandler:Com.Brivovo.Spp.ISppListenerInvoker, MPR100BindingsLibrary")]
		void OnStartedDiscovery ();
	}
}
