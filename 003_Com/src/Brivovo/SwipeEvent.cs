/*
 * Binds the Java class com/brivovo/SwipeEvent with no Java methods of its own bound, so instances
 * only come from Java, wrapped by the handle constructor.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Brivovo {
	/// <summary>
	/// The event a SwipeHandler hands its SwipeListener. No member of it is read here; the event
	/// args only carry it on.
	/// </summary>
	[global::Android.Runtime.Register ("com/brivovo/SwipeEvent", DoNotGenerateAcw=true)]
	public class SwipeEvent : global::Java.Lang.Object {

		/// <summary>
		/// Member table for com/brivovo/SwipeEvent, used here only for the class handle and the
		/// threshold values.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/brivovo/SwipeEvent", typeof (SwipeEvent));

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
		/// The only constructor, used by the runtime to wrap an event Java passes in; there is none
		/// for making a new Java event from C#.
		/// </summary>
		protected SwipeEvent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
