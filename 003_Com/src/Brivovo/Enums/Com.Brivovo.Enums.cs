/*
 * Exposes three Java enums, CardDetected, PinPadEvent and BleInitStatus, as sealed C# classes
 * whose constants are read from the Java static fields on each access. Each class keeps its own
 * static _members table, and every member of that class reaches Java through it. ValueOf and
 * Values forward to the standard Java enum methods of the same names and wrap what those methods
 * return. None of the classes has a public constructor, so each instance wraps a Java object
 * rather than creating one.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Brivovo.Enums
{
	/// <summary>
	/// Binds the Java enum com/brivovo/enums/CardDetected, which has four constants. The class is
	/// sealed, and DoNotGenerateAcw means no Java class is emitted for it.
	/// </summary>
	[Register("com/brivovo/enums/CardDetected", DoNotGenerateAcw = true)]
	public sealed class CardDetected : Java.Lang.Enum
	{
		/// <summary>
		/// Each get performs a JNI static field read and wraps the result, and TransferLocalRef
		/// releases the local reference. Keep the value in a local variable when you use it in a
		/// loop.
		/// </summary>
		[Register("INSERTED")]
		public static CardDetected Inserted
		{
			get { return Java.Lang.Object.GetObject<CardDetected>(_members.StaticFields.GetObjectValue("INSERTED.Lcom/brivovo/enums/CardDetected;").Handle, JniHandleOwnership.TransferLocalRef); }
		}

		[Register("MAGERR")]
		public static CardDetected Magerr
		{
			get { return Java.Lang.Object.GetObject<CardDetected>(_members.StaticFields.GetObjectValue("MAGERR.Lcom/brivovo/enums/CardDetected;").Handle, JniHandleOwnership.TransferLocalRef); }
		}

		[Register("REMOVED")]
		public static CardDetected Removed
		{
			get { return Java.Lang.Object.GetObject<CardDetected>(_members.StaticFields.GetObjectValue("REMOVED.Lcom/brivovo/enums/CardDetected;").Handle, JniHandleOwnership.TransferLocalRef); }
		}

		[Register("SWIPED")]
		public static CardDetected Swiped
		{
			get { return Java.Lang.Object.GetObject<CardDetected>(_members.StaticFields.GetObjectValue("SWIPED.Lcom/brivovo/enums/CardDetected;").Handle, JniHandleOwnership.TransferLocalRef); }
		}

		internal static IntPtr class_ref { get { return _members.JniPeerType.PeerReference.Handle; } }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers
		{
			get { return _members; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override Type ThresholdType
		{
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used only to wrap a Java reference that already exists; transfer says whether the
		/// wrapper takes ownership of it.
		/// </summary>
		internal CardDetected(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// The name must match the Java constant exactly. ValueOf("INSERTED") returns Inserted,
		/// while "Inserted" makes the Java method throw IllegalArgumentException, and null makes it
		/// throw NullPointerException.
		/// </summary>
		[Register("valueOf", "(Ljava/lang/String;)Lcom/brivovo/enums/CardDetected;", "")]
		public static unsafe CardDetected ValueOf(string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString(p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue[1];
				__args[0] = new JniArgumentValue(native_p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lcom/brivovo/enums/CardDetected;", __args);
				return Java.Lang.Object.GetObject<CardDetected>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			finally {
				// Runs even when Java throws, so the temporary Java string is always released.
				JNIEnv.DeleteLocalRef(native_p0);
			}
		}

		/// <summary>
		/// Each call builds a new array. Its order follows the Java declaration order, which need
		/// not match the order of the properties above.
		/// </summary>
		[Register("values", "()[Lcom/brivovo/enums/CardDetected;", "")]
		public static unsafe CardDetected[] Values()
		{
			return (CardDetected[]) JNIEnv.GetArray(_members.StaticMethods.InvokeObjectMethod("values.()[Lcom/brivovo/enums/CardDetected;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof(CardDetected));
		}

		/// <summary>
		/// Resolves the Java class by name; every static field and method lookup in CardDetected
		/// goes through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers("com/brivovo/enums/CardDetected", typeof(CardDetected));
	}

	/// <summary>
	/// Binds a Java enum with five constants and uses the same access pattern as CardDetected.
	/// </summary>
	[Register("com/brivovo/enums/PinPadEvent", DoNotGenerateAcw = true)]
	public sealed class PinPadEvent : Java.Lang.Enum
	{
		[Register("CANCEL")]
		public static PinPadEvent Cancel
		{
			get { return Java.Lang.Object.GetObject<PinPadEvent>(_members.StaticFields.GetObjectValue("CANCEL.Lcom/brivovo/enums/PinPadEvent;").Handle, JniHandleOwnership.TransferLocalRef); }
		}

		[Register("ENTER")]
		public static PinPadEvent Enter
		{
			get { return Java.Lang.Object.GetObject<PinPadEvent>(_members.StaticFields.GetObjectValue("ENTER.Lcom/brivovo/enums/PinPadEvent;").Handle, JniHandleOwnership.TransferLocalRef); }
		}

		[Register("EXIT")]
		public static PinPadEvent Exit
		{
			get { return Java.Lang.Object.GetObject<PinPadEvent>(_members.StaticFields.GetObjectValue("EXIT.Lcom/brivovo/enums/PinPadEvent;").Handle, JniHandleOwnership.TransferLocalRef); }
		}

		[Register("KEY")]
		public static PinPadEvent Key
		{
			get { return Java.Lang.Object.GetObject<PinPadEvent>(_members.StaticFields.GetObjectValue("KEY.Lcom/brivovo/enums/PinPadEvent;").Handle, JniHandleOwnership.TransferLocalRef); }
		}

		/// <summary>
		/// Read from the Java field MAX like the other constants. Values() returns it along with
		/// the rest, so code that loops over Values() must handle it as well.
		/// </summary>
		[Register("MAX")]
		public static PinPadEvent Max
		{
			get { return Java.Lang.Object.GetObject<PinPadEvent>(_members.StaticFields.GetObjectValue("MAX.Lcom/brivovo/enums/PinPadEvent;").Handle, JniHandleOwnership.TransferLocalRef); }
		}

		/// <summary>
		/// Returns the handle of the Java class; it neither creates nor wraps any PinPadEvent.
		/// </summary>
		internal static IntPtr class_ref { get { return _members.JniPeerType.PeerReference.Handle; } }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers
		{
			get { return _members; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override Type ThresholdType
		{
			get { return _members.ManagedPeerType; }
		}

		internal PinPadEvent(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Follows the same rules as CardDetected.ValueOf: it takes exact names such as "ENTER",
		/// and Java throws for an unknown name or for null.
		/// </summary>
		[Register("valueOf", "(Ljava/lang/String;)Lcom/brivovo/enums/PinPadEvent;", "")]
		public static unsafe PinPadEvent ValueOf(string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString(p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue[1];
				__args[0] = new JniArgumentValue(native_p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lcom/brivovo/enums/PinPadEvent;", __args);
				return Java.Lang.Object.GetObject<PinPadEvent>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			finally {
				JNIEnv.DeleteLocalRef(native_p0);
			}
		}

		[Register("values", "()[Lcom/brivovo/enums/PinPadEvent;", "")]
		public static unsafe PinPadEvent[] Values()
		{
			// Builds a new array on each call, and that array includes Max.
			return (PinPadEvent[]) JNIEnv.GetArray(_members.StaticMethods.InvokeObjectMethod("values.()[Lcom/brivovo/enums/PinPadEvent;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof(PinPadEvent));
		}

		static readonly JniPeerMembers _members = new XAPeerMembers("com/brivovo/enums/PinPadEvent", typeof(PinPadEvent));
	}

	/// <summary>
	/// Binds a Java enum with three constants and follows the same pattern as the other two
	/// classes.
	/// </summary>
	[Register("com/brivovo/enums/BleInitStatus", DoNotGenerateAcw = true)]
	public sealed class BleInitStatus : Java.Lang.Enum
	{
		[Register("INITFAIL")]
		public static BleInitStatus Initfail
		{
			get { return Java.Lang.Object.GetObject<BleInitStatus>(_members.StaticFields.GetObjectValue("INITFAIL.Lcom/brivovo/enums/BleInitStatus;").Handle, JniHandleOwnership.TransferLocalRef); }
		}

		[Register("SUCCESS")]
		public static BleInitStatus Success
		{
			get { return Java.Lang.Object.GetObject<BleInitStatus>(_members.StaticFields.GetObjectValue("SUCCESS.Lcom/brivovo/enums/BleInitStatus;").Handle, JniHandleOwnership.TransferLocalRef); }
		}

		[Register("UNSUPPORTED")]
		public static BleInitStatus Unsupported
		{
			get { return Java.Lang.Object.GetObject<BleInitStatus>(_members.StaticFields.GetObjectValue("UNSUPPORTED.Lcom/brivovo/enums/BleInitStatus;").Handle, JniHandleOwnership.TransferLocalRef); }
		}

		internal static IntPtr class_ref { get { return _members.JniPeerType.PeerReference.Handle; } }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers
		{
			get { return _members; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override Type ThresholdType
		{
			get { return _members.ManagedPeerType; }
		}

		internal BleInitStatus(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Names must use the Java spelling, for example "INITFAIL" for Initfail, not "InitFail".
		/// </summary>
		[Register("valueOf", "(Ljava/lang/String;)Lcom/brivovo/enums/BleInitStatus;", "")]
		public static unsafe BleInitStatus ValueOf(string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString(p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue[1];
				__args[0] = new JniArgumentValue(native_p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lcom/brivovo/enums/BleInitStatus;", __args);
				return Java.Lang.Object.GetObject<BleInitStatus>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			finally {
				// Releases the Java string whether valueOf returns or throws.
				JNIEnv.DeleteLocalRef(native_p0);
			}
		}

		[Register("values", "()[Lcom/brivovo/enums/BleInitStatus;", "")]
		public static unsafe BleInitStatus[] Values()
		{
			return (BleInitStatus[]) JNIEnv.GetArray(_members.StaticMethods.InvokeObjectMethod("values.()[Lcom/brivovo/enums/BleInitStatus;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof(BleInitStatus));
		}

		/// <summary>
		/// Each enum class has its own table, so the three classes share no state.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers("com/brivovo/enums/BleInitStatus", typeof(BleInitStatus));
	}
}
