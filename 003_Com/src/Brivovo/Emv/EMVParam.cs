/*
 * Managed wrappers over Java EMV kernel classes. Every property and method forwards through a
 * static JniPeerMembers to a Java field or method named by its JNI signature, so no value is held
 * on the .NET side. EMVParam gathers terminal and merchant fields and, through AddApp, AddCapk and
 * AddRecov, EMVApp, EMVCapk and EMVRevoc objects whose fields are filled in the same way. Each
 * public constructor creates a fresh Java object, and the protected one wraps a Java reference
 * that already exists. EMVConstants only reads a static Java int.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Brivovo.Emv {
	/// <summary>
	/// Parameters for the EMV kernel of a reader (EMVHandler.KernelInit): terminal and merchant
	/// data as Java fields, plus the applications, keys and revoked certificates added to it.
	/// </summary>
	[global::Android.Runtime.Register ("com/brivovo/emv/EMVParam", DoNotGenerateAcw=true)]
	public class EMVParam : global::Java.Lang.Object {

		/// <summary>
		/// Created once per class. Field and method lookups through it are keyed by strings of the
		/// form name.signature, so slot.I is a Java int field named slot.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/brivovo/emv/EMVParam", typeof (EMVParam));

		/// <summary>
		/// The new modifier hides the base class's class_ref so JNI code can reach this Java class;
		/// it reads the same handle as ThresholdClass.
		/// </summary>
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
		/// Used by the runtime when an existing Java EMVParam reaches managed code; transfer
		/// decides whether this wrapper owns the reference.
		/// </summary>
		protected EMVParam (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe EMVParam () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call passes IntPtr.Zero, so Handle is normally zero here. It is already set
			// when the runtime builds this object for a Java-created peer, and returning then
			// keeps a second Java object from being made.
			if (Handle != IntPtr.Zero)
				return;

			// Passing GetType() lets a managed subclass have its own Java type constructed instead
			// of plain EMVParam.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// Hands the local reference from construction to this wrapper, which keeps its own
			// reference and frees the local one.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Comes after SetHandle because it acts through this object's handle.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Writes a Java String field; the local reference made for the value is freed at once.
		/// </summary>
		void SetStringField (string id, string value)
		{
			// A new Java string copied from value, held by a local reference until the finally
			// below frees it.
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				// The Java field keeps its own reference to the string, so the local reference can
				// go once the write is done.
				_members.InstanceFields.SetValue (id, this, new JniObjectReference (native_value));
			} finally {
				// JNI local references are limited per frame, so each write frees its own rather
				// than letting them pile up across many setters.
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		[Register ("slot")]
		public int Slot {
			// A Java int is 32-bit signed like a C# int, so the value passes unchanged both ways.
			get { return _members.InstanceFields.GetInt32Value ("slot.I", this); }
			set { _members.InstanceFields.SetValue ("slot.I", this, value); }
		}

		[Register ("readOnly")]
		public bool ReadOnly {
			// Z is the JNI code for a Java boolean field.
			get { return _members.InstanceFields.GetBooleanValue ("readOnly.Z", this); }
			set { _members.InstanceFields.SetValue ("readOnly.Z", this, value); }
		}

		[Register ("merchName")]
		public string MerchName {
			// The field read gives a local reference that GetString copies into a .NET string and
			// then frees; a null Java field comes back as null.
			get { return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("merchName.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			// Each write creates a new Java string; the .NET string itself is never shared with
			// Java.
			set { SetStringField ("merchName.Ljava/lang/String;", value); }
		}

		[Register ("merchCateCode")]
		public string MerchCateCode {
			get { return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("merchCateCode.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set { SetStringField ("merchCateCode.Ljava/lang/String;", value); }
		}

		[Register ("merchId")]
		public string MerchId {
			get { return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("merchId.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set { SetStringField ("merchId.Ljava/lang/String;", value); }
		}

		[Register ("termId")]
		public string TermId {
			get { return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("termId.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set { SetStringField ("termId.Ljava/lang/String;", value); }
		}

		[Register ("terminalType")]
		public sbyte TerminalType {
			// B is Java's signed byte, so values above 127 are written as negatives: 0x80 is -128
			// and 0xFF is -1. The same holds for every sbyte property in these classes.
			get { return _members.InstanceFields.GetSByteValue ("terminalType.B", this); }
			set { _members.InstanceFields.SetValue ("terminalType.B", this, value); }
		}

		[Register ("capability")]
		public string Capability {
			get { return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("capability.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set { SetStringField ("capability.Ljava/lang/String;", value); }
		}

		[Register ("exCapability")]
		public string ExCapability {
			get { return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("exCapability.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set { SetStringField ("exCapability.Ljava/lang/String;", value); }
		}

		[Register ("transCurrExp")]
		public sbyte TransCurrExp {
			get { return _members.InstanceFields.GetSByteValue ("transCurrExp.B", this); }
			set { _members.InstanceFields.SetValue ("transCurrExp.B", this, value); }
		}

		[Register ("countryCode")]
		public string CountryCode {
			get { return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("countryCode.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set { SetStringField ("countryCode.Ljava/lang/String;", value); }
		}

		[Register ("transCurrCode")]
		public string TransCurrCode {
			get { return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("transCurrCode.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set { SetStringField ("transCurrCode.Ljava/lang/String;", value); }
		}

		[Register ("transType")]
		public sbyte TransType {
			get { return _members.InstanceFields.GetSByteValue ("transType.B", this); }
			set { _members.InstanceFields.SetValue ("transType.B", this, value); }
		}

		[Register ("transDate")]
		public string TransDate {
			get { return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("transDate.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set { SetStringField ("transDate.Ljava/lang/String;", value); }
		}

		[Register ("transTime")]
		public string TransTime {
			get { return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("transTime.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set { SetStringField ("transTime.Ljava/lang/String;", value); }
		}

		[Register ("termIFDSn")]
		public string TermIFDSn {
			get { return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("termIFDSn.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set { SetStringField ("termIFDSn.Ljava/lang/String;", value); }
		}

		/// <summary>
		/// The Java int caps the amount at 2,147,483,647; no unit or scaling is applied on this
		/// side.
		/// </summary>
		[Register ("authAmnt")]
		public int AuthAmnt {
			get { return _members.InstanceFields.GetInt32Value ("authAmnt.I", this); }
			set { _members.InstanceFields.SetValue ("authAmnt.I", this, value); }
		}

		[Register ("otherAmnt")]
		public int OtherAmnt {
			get { return _members.InstanceFields.GetInt32Value ("otherAmnt.I", this); }
			set { _members.InstanceFields.SetValue ("otherAmnt.I", this, value); }
		}

		[Register ("addApp", "(Lcom/brivovo/emv/EMVApp;)V", "")]
		public unsafe void AddApp (global::Com.Brivovo.Emv.EMVApp p0)
		{
			// The try/finally runs GC.KeepAlive even when the Java call throws.
			try {
				// The single argument slot lives on the stack and goes when the method returns, so
				// no heap array is made per call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null argument reaches Java as a null reference; otherwise the wrapper's handle
				// is passed.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("addApp.(Lcom/brivovo/emv/EMVApp;)V", this, __args);
			} finally {
				// Keeps p0's wrapper alive until Java has returned, so its handle is not released
				// during the call.
				GC.KeepAlive (p0);
			}
		}

		[Register ("addCapk", "(Lcom/brivovo/emv/EMVCapk;)V", "")]
		public unsafe void AddCapk (global::Com.Brivovo.Emv.EMVCapk p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Same pattern as AddApp; the key is added to this EMVParam's Java object, and
				// nothing is kept on the .NET side.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("addCapk.(Lcom/brivovo/emv/EMVCapk;)V", this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		[Register ("addRecov", "(Lcom/brivovo/emv/EMVRevoc;)V", "")]
		public unsafe void AddRecov (global::Com.Brivovo.Emv.EMVRevoc p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Same pattern again, taking an EMVRevoc under the Java method name addRecov.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("addRecov.(Lcom/brivovo/emv/EMVRevoc;)V", this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}
	}

	/// <summary>
	/// An application (AID) the kernel may select, with its risk parameters, as Java fields.
	/// </summary>
	[global::Android.Runtime.Register ("com/brivovo/emv/EMVApp", DoNotGenerateAcw=true)]
	public class EMVApp : global::Java.Lang.Object {

		/// <summary>
		/// Separate from EMVParam's, since JNI field and method lookups belong to one Java class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/brivovo/emv/EMVApp", typeof (EMVApp));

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

		protected EMVApp (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe EMVApp () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// As in EMVParam, a handle already set by the runtime means the Java object exists and
			// must not be created again.
			if (Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Writes a Java String field; the local reference made for the value is freed at once.
		/// </summary>
		void SetStringField (string id, string value)
		{
			// Identical to EMVParam's helper; each class has its own copy because it uses its own
			// _members.
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				_members.InstanceFields.SetValue (id, this, new JniObjectReference (native_value));
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		[Register ("appName")]
		public string AppName {
			get { return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("appName.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set { SetStringField ("appName.Ljava/lang/String;", value); }
		}

		[Register ("AID")]
		public string AID {
			// The identifier is passed to Java as text exactly as given; this setter checks
			// neither length nor hex format.
			get { return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("AID.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set { SetStringField ("AID.Ljava/lang/String;", value); }
		}

		[Register ("selFlag")]
		public sbyte SelFlag {
			get { return _members.InstanceFields.GetSByteValue ("selFlag.B", this); }
			set { _members.InstanceFields.SetValue ("selFlag.B", this, value); }
		}

		[Register ("priority")]
		public sbyte Priority {
			get { return _members.InstanceFields.GetSByteValue ("priority.B", this); }
			set { _members.InstanceFields.SetValue ("priority.B", this, value); }
		}

		[Register ("targetPer")]
		public sbyte TargetPer {
			get { return _members.InstanceFields.GetSByteValue ("targetPer.B", this); }
			set { _members.InstanceFields.SetValue ("targetPer.B", this, value); }
		}

		[Register ("maxTargetPer")]
		public sbyte MaxTargetPer {
			get { return _members.InstanceFields.GetSByteValue ("maxTargetPer.B", this); }
			set { _members.InstanceFields.SetValue ("maxTargetPer.B", this, value); }
		}

		[Register ("floorLimitCheck")]
		public sbyte FloorLimitCheck {
			get { return _members.InstanceFields.GetSByteValue ("floorLimitCheck.B", this); }
			set { _members.InstanceFields.SetValue ("floorLimitCheck.B", this, value); }
		}

		/// <summary>
		/// A 32-bit Java int, so the limit ranges up to 2,147,483,647 with no scaling here.
		/// </summary>
		[Register ("floorLimit")]
		public int FloorLimit {
			get { return _members.InstanceFields.GetInt32Value ("floorLimit.I", this); }
			set { _members.InstanceFields.SetValue ("floorLimit.I", this, value); }
		}

		[Register ("threshold")]
		public int Threshold {
			get { return _members.InstanceFields.GetInt32Value ("threshold.I", this); }
			set { _members.InstanceFields.SetValue ("threshold.I", this, value); }
		}

		[Register ("TACDenial")]
		public string TACDenial {
			// Like the other action codes and data object lists here, this is plain text to Java
			// with no format check in this setter.
			get { return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("TACDenial.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set { SetStringField ("TACDenial.Ljava/lang/String;", value); }
		}

		[Register ("TACOnline")]
		public string TACOnline {
			get { return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("TACOnline.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set { SetStringField ("TACOnline.Ljava/lang/String;", value); }
		}

		[Register ("TACDefault")]
		public string TACDefault {
			get { return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("TACDefault.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set { SetStringField ("TACDefault.Ljava/lang/String;", value); }
		}

		[Register ("acquierId")]
		public string AcquierId {
			get { return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("acquierId.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set { SetStringField ("acquierId.Ljava/lang/String;", value); }
		}

		[Register ("DDOL")]
		public string DDOL {
			get { return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("DDOL.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set { SetStringField ("DDOL.Ljava/lang/String;", value); }
		}

		[Register ("TDOL")]
		public string TDOL {
			get { return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("TDOL.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set { SetStringField ("TDOL.Ljava/lang/String;", value); }
		}

		[Register ("version")]
		public string Version {
			get { return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("version.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set { SetStringField ("version.Ljava/lang/String;", value); }
		}
	}

	/// <summary>
	/// A certification authority public key the kernel checks card data with, as Java fields.
	/// </summary>
	[global::Android.Runtime.Register ("com/brivovo/emv/EMVCapk", DoNotGenerateAcw=true)]
	public class EMVCapk : global::Java.Lang.Object {

		/// <summary>
		/// Lookups for EMVCapk fields go through this object and none of the others in this file.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/brivovo/emv/EMVCapk", typeof (EMVCapk));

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

		protected EMVCapk (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe EMVCapk () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same early return as the other constructors, for a wrapper the runtime has already
			// bound to a Java object.
			if (Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Writes a Java String field; the local reference made for the value is freed at once.
		/// </summary>
		void SetStringField (string id, string value)
		{
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				_members.InstanceFields.SetValue (id, this, new JniObjectReference (native_value));
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		[Register ("RID")]
		public string RID {
			get { return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("RID.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set { SetStringField ("RID.Ljava/lang/String;", value); }
		}

		[Register ("keyID")]
		public sbyte KeyID {
			// A key index above 127 is written as a negative sbyte, so index 0x92 is -110.
			get { return _members.InstanceFields.GetSByteValue ("keyID.B", this); }
			set { _members.InstanceFields.SetValue ("keyID.B", this, value); }
		}

		[Register ("modul")]
		public string Modul {
			// The modulus travels as one Java string, so its length is bounded only by the text
			// given.
			get { return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("modul.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set { SetStringField ("modul.Ljava/lang/String;", value); }
		}

		[Register ("exponent")]
		public string Exponent {
			get { return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("exponent.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set { SetStringField ("exponent.Ljava/lang/String;", value); }
		}

		[Register ("expDate")]
		public string ExpDate {
			get { return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("expDate.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set { SetStringField ("expDate.Ljava/lang/String;", value); }
		}

		[Register ("checkSum")]
		public string CheckSum {
			get { return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("checkSum.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set { SetStringField ("checkSum.Ljava/lang/String;", value); }
		}
	}

	/// <summary>
	/// A revoked issuer certificate (RID, key index, serial number), as Java fields.
	/// </summary>
	[global::Android.Runtime.Register ("com/brivovo/emv/EMVRevoc", DoNotGenerateAcw=true)]
	public class EMVRevoc : global::Java.Lang.Object {

		/// <summary>
		/// Lookups for EMVRevoc fields go through this object.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/brivovo/emv/EMVRevoc", typeof (EMVRevoc));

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

		protected EMVRevoc (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe EMVRevoc () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Writes a Java String field; the local reference made for the value is freed at once.
		/// </summary>
		void SetStringField (string id, string value)
		{
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				_members.InstanceFields.SetValue (id, this, new JniObjectReference (native_value));
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		[Register ("UCRID")]
		public string UCRID {
			get { return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("UCRID.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set { SetStringField ("UCRID.Ljava/lang/String;", value); }
		}

		[Register ("UCIndex")]
		public sbyte UCIndex {
			// A signed Java byte, as with EMVCapk.KeyID.
			get { return _members.InstanceFields.GetSByteValue ("UCIndex.B", this); }
			set { _members.InstanceFields.SetValue ("UCIndex.B", this, value); }
		}

		[Register ("UCCertSn")]
		public string UCCertSn {
			get { return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("UCCertSn.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set { SetStringField ("UCCertSn.Ljava/lang/String;", value); }
		}
	}

	/// <summary>
	/// Constants of the EMV kernel; their values live on the Java side.
	/// </summary>
	[global::Android.Runtime.Register ("com/brivovo/emv/EMVConstants", DoNotGenerateAcw=true)]
	public abstract class EMVConstants : global::Java.Lang.Object {

		/// <summary>
		/// Only static fields are read through this, so no instance of the abstract class is ever
		/// needed.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/brivovo/emv/EMVConstants", typeof (EMVConstants));

		/// <summary>
		/// Application selection flag: the card's AID may extend the terminal's (partial match).
		/// </summary>
		[Register ("PART_MATCH")]
		public static int PartMatch {
			// Read from the Java static field on every get, with nothing cached here.
			get { return _members.StaticFields.GetInt32Value ("PART_MATCH.I"); }
		}

		/// <summary>
		/// Being abstract, the class has no public constructor; only the runtime wraps an existing
		/// Java reference through this one.
		/// </summary>
		protected EMVConstants (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
