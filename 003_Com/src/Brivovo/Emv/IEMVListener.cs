namespace Com.Brivovo.Emv {
	/// <java-name>
	/// com/brivovo/emv/EMVListener
	/// </java-name>
	[global::Android.Runtime.Register ("com/brivovo/emv/EMVListener", "", "Com.Brivovo.Emv.IEMVListenerInvoker")]
	public interface IEMVListener : global::Android.Runtime.IJavaObject {

		/// <java-name>
		/// onConfirmData
		/// </java-name>
		[global::Android.Runtime.Register ("onConfirmData", "()V", "GetOnConfirmDataHandler:Com.Brivovo.Emv.IEMVListenerInvoker, MPR100BindingsLibrary")]
		void OnConfirmData ();

		/// <java-name>
		/// onReadData
		/// </java-name>
		[global::Android.Runtime.Register ("onReadData", "()Z", "GetOnReadDataHandler:Com.Brivovo.Emv.IEMVListenerInvoker, MPR100BindingsLibrary")]
		bool OnReadData ();

		/// <java-name>
		/// onReadPin
		/// </java-name>
		[global::Android.Runtime.Register ("onReadPin", "(II)Ljava/lang/String;", "GetOnReadPin_IIHandler:Com.Brivovo.Emv.IEMVListenerInvoker, MPR100BindingsLibrary")]
		string OnReadPin (int p0, int p1);

		/// <java-name>
		/// onReversalData
		/// </java-name>
		[global::Android.Runtime.Register ("onReversalData", "()V", "GetOnReversalDataHandler:Com.Brivovo.Emv.IEMVListenerInvoker, MPR100BindingsLibrary")]
		void OnReversalData ();

		/// <java-name>
		/// onSelectApp
		/// </java-name>
		[global::Android.Runtime.Register ("onSelectApp", "(Ljava/util/List;)I", "GetOnSelectApp_Ljava_util_List_Handler:Com.Brivovo.Emv.IEMVListenerInvoker, MPR100BindingsLibrary")]
		int OnSelectApp (global::System.Collections.Generic.IList<string> p0);

		/// <java-name>
		/// onSubmitData
		/// </java-name>
		[global::Android.Runtime.Register ("onSubmitData", "()Lcom/brivovo/emv/EMVResponse;", "GetOnSubmitDataHandler:Com.Brivovo.Emv.IEMVListenerInvoker, MPR100BindingsLibrary")]
		global::Com.Brivovo.Emv.EMVResponse OnSubmitData ();

	}
}
