/*
 * Exposes the Java EmvData class to managed code as constant byte and int values, plus a
 * parameterless constructor that creates the Java object. The constants are C# const values
 * compiled into each caller. Reading them never touches JNI, and if the Java values change,
 * callers must be rebuilt to see them. Several constants share a value, such as 0 or -128, so the
 * value alone does not tell which constant produced it. Only construction goes through the static
 * _members table.
 */
using Android.Runtime;
using Com.Lorvatec.Sdk.Emv;
using Java.Interop;
using Java.Lang;
using System;

namespace Com.Lorvatec.Sdk.Emv {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvData']"
	[global::Android.Runtime.Register ("com/lorvatec/sdk/emv/EmvData", DoNotGenerateAcw=true)]
	public class EmvData : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvData']/field[@name='APPROVE_M']"
		[Register ("APPROVE_M")]
		public const sbyte ApproveM = (sbyte)64;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvData']/field[@name='BUF_LEN']"
		[Register ("BUF_LEN")]
		public const int BufLen = (int)300;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvData']/field[@name='DECLINE_M']"
		[Register ("DECLINE_M")]
		public const sbyte DeclineM = (sbyte)0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvData']/field[@name='KERNAL_CONFIG_EMV']"
		[Register ("KERNAL_CONFIG_EMV")]
		public const sbyte KernalConfigEmv = (sbyte)1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvData']/field[@name='KERNAL_CONFIG_PAYPASS']"
		[Register ("KERNAL_CONFIG_PAYPASS")]
		public const sbyte KernalConfigPaypass = (sbyte)6;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvData']/field[@name='KERNAL_CONFIG_PAYWARE']"
		[Register ("KERNAL_CONFIG_PAYWARE")]
		public const sbyte KernalConfigPayware = (sbyte)5;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvData']/field[@name='KERNAL_CONFIG_PBOC']"
		[Register ("KERNAL_CONFIG_PBOC")]
		public const sbyte KernalConfigPboc = (sbyte)2;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvData']/field[@name='KERNAL_CONFIG_QPBOC']"
		[Register ("KERNAL_CONFIG_QPBOC")]
		public const sbyte KernalConfigQpboc = (sbyte)3;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvData']/field[@name='KERNAL_CONFIG_QUICS']"
		[Register ("KERNAL_CONFIG_QUICS")]
		public const sbyte KernalConfigQuics = (sbyte)4;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvData']/field[@name='KERNAL_CONFIG_UNIONPAY']"
		[Register ("KERNAL_CONFIG_UNIONPAY")]
		public const sbyte KernalConfigUnionpay = (sbyte)0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvData']/field[@name='KERNAL_CONTACTLESS_ENTRY_POINT']"
		[Register ("KERNAL_CONTACTLESS_ENTRY_POINT")]
		public const sbyte KernalContactlessEntryPoint = (sbyte)1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvData']/field[@name='KERNAL_EMV_PBOC']"
		[Register ("KERNAL_EMV_PBOC")]
		public const sbyte KernalEmvPboc = (sbyte)0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvData']/field[@name='OFFLINE_ENCIPHERED_PIN']"
		[Register ("OFFLINE_ENCIPHERED_PIN")]
		public const sbyte OfflineEncipheredPin = (sbyte)2;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvData']/field[@name='OFFLINE_PLAINTEXT_PIN']"
		[Register ("OFFLINE_PLAINTEXT_PIN")]
		public const sbyte OfflinePlaintextPin = (sbyte)1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvData']/field[@name='ONLINE_ENCIPHERED_PIN']"
		[Register ("ONLINE_ENCIPHERED_PIN")]
		public const sbyte OnlineEncipheredPin = (sbyte)0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvData']/field[@name='ONLINE_M']"
		[Register ("ONLINE_M")]
		public const sbyte OnlineM = (sbyte)-128;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvData']/field[@name='OPTION_CARDHOLDER_NOT_PERFORM']"
		[Register ("OPTION_CARDHOLDER_NOT_PERFORM")]
		public const sbyte OptionCardholderNotPerform = (sbyte)1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvData']/field[@name='OPTION_OFFLINE_DATA_AUTH_PREFORM']"
		[Register ("OPTION_OFFLINE_DATA_AUTH_PREFORM")]
		public const sbyte OptionOfflineDataAuthPreform = (sbyte)2;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvData']/field[@name='RD_CVM_NO']"
		[Register ("RD_CVM_NO")]
		public const sbyte RdCvmNo = (sbyte)0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvData']/field[@name='RD_CVM_ONLINE_PIN']"
		[Register ("RD_CVM_ONLINE_PIN")]
		public const sbyte RdCvmOnlinePin = (sbyte)-128;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvData']/field[@name='RD_CVM_SIG']"
		[Register ("RD_CVM_SIG")]
		public const sbyte RdCvmSig = (sbyte)64;

		/// <summary>
		/// Caches the Java class lookup and the constructor ID. EmvData declares no instance
		/// methods, so only the constructor and the base type use this table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/lorvatec/sdk/emv/EmvData", typeof (EmvData));

		/// <summary>
		/// Raw JNI handle of the Java class, reachable only from the same assembly.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Gives the base Java.Lang.Object this class's lookup table for its own JNI calls.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// ThresholdClass and ThresholdType set the dispatch boundary. Calls from a managed
			// subclass into inherited Java methods use this class's implementation non-virtually.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object without running a Java constructor. transfer decides who
		/// owns the passed reference.
		/// </summary>
		protected EmvData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.lorvatec.sdk.emv']/class[@name='EmvData']/constructor[@name='EmvData' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe EmvData () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// JNI signature of the Java no-argument constructor, also the key for its cached
			// method ID.
			const string __id = "()V";

			// When a Java object is already bound, for example during activation from Java, no
			// second instance is created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// Allocates the Java object for the actual runtime type, so a managed subclass
				// gets its own Java counterpart.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				// The wrapper takes over the returned local reference before the constructor runs.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor once the handle is bound, so callbacks into managed
				// code can find this wrapper.
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}
	}
}
