/*
 * Declares a managed binding of a Java listener interface, with one delegate per callback that has
 * the same parameter and return types. Each Register attribute ties a method to its Java name and
 * JNI signature, and names the invoker handler getter that the Android runtime uses to route calls
 * between Java and .NET.
 */
namespace Com.Lorvatec.Sdk.Emv {

	public delegate int EmvOnCertVerifyHandler (int p0, string p1);
	
	public delegate int EmvOnConfirmCardNoHandler (string p0);
	
	public delegate byte[] EmvOnExchangeApduHandler (byte[] p0);
	
	/// <summary>
	/// Java byte is signed, so the single byte in the JNI signature (B) surfaces here as sbyte.
	/// </summary>
	public delegate int EmvOnInputPINHandler (sbyte p0);
	
	public delegate int EmvOnSelAppHandler (string[] p0);
	
	public delegate int EmvOnlineProcHandler ();
	/// <summary>
	/// The third argument names the invoker type used to wrap Java objects implementing this
	/// interface.
	/// </summary>
	[global::Android.Runtime.Register ("com/lorvatec/sdk/emv/OnEmvListener", "", "Com.Lorvatec.Sdk.Emv.IOnEmvListenerInvoker")]
	public interface IOnEmvListener : global::Android.Runtime.IJavaObject {
		[global::Android.Runtime.Register ("onCertVerify", "(ILjava/lang/String;)I", "GetOnCertVerify_ILjava_lang_String_Handler:Com.Lorvatec.Sdk.Emv.IOnEmvListenerInvoker, MPR100BindingsLibrary")]
		int OnCertVerify (int p0, string p1);

		[global::Android.Runtime.Register ("onConfirmCardNo", "(Ljava/lang/String;)I", "GetOnConfirmCardNo_Ljava_lang_String_Handler:Com.Lorvatec.Sdk.Emv.IOnEmvListenerInvoker, MPR100BindingsLibrary")]
		int OnConfirmCardNo (string p0);

		/// <summary>
		/// The JNI signature ([B)[B takes and returns a Java byte array, bound here as byte[].
		/// </summary>
		[global::Android.Runtime.Register ("onExchangeApdu", "([B)[B", "GetOnExchangeApdu_arrayBHandler:Com.Lorvatec.Sdk.Emv.IOnEmvListenerInvoker, MPR100BindingsLibrary")]
		byte[] OnExchangeApdu (byte[] p0);

		[global::Android.Runtime.Register ("onInputPIN", "(B)I", "GetOnInputPIN_BHandler:Com.Lorvatec.Sdk.Emv.IOnEmvListenerInvoker, MPR100BindingsLibrary")]
		int OnInputPIN (sbyte p0);

		[global::Android.Runtime.Register ("onSelApp", "([Ljava/lang/String;)I", "GetOnSelApp_arrayLjava_lang_String_Handler:Com.Lorvatec.Sdk.Emv.IOnEmvListenerInvoker, MPR100BindingsLibrary")]
		int OnSelApp (string[] p0);

		[global::Android.Runtime.Register ("onlineProc", "()I", "GetOnlineProcHandler:Com.Lorvatec.Sdk.Emv.IOnEmvListenerInvoker, MPR100BindingsLibrary")]
		int OnlineProc ();
	}
}
