/*
 * Managed wrapper for the Java class com.brivovo.MessageHandler, an android.os.Handler subclass
 * built around a TextView. The public constructors create the Java instance through the peer
 * members and bind its handle to this object. The internal constructor wraps a reference that
 * already exists. SendMessage converts the text to a Java string and invokes the Java sendMessage
 * method on the bound instance.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Interop;

namespace Com.Brivovo {
	[global::Android.Runtime.RegisterAttribute ("com/brivovo/MessageHandler", DoNotGenerateAcw=true)]
	public sealed class MessageHandler : global::Android.OS.Handler {

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/brivovo/MessageHandler", typeof (MessageHandler));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; the transfer flag decides whether this object takes
		/// over its ownership.
		/// </summary>
		internal MessageHandler (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.brivovo']/class[@name='MessageHandler']/constructor[@name='MessageHandler' and count(parameter)=1 and parameter[1][@type='android.widget.TextView']]"
		[Register (".ctor", "(Landroid/widget/TextView;)V", "")]
		public unsafe MessageHandler (global::Android.Widget.TextView p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means the Java side has already created and bound this object, so
			// no second Java instance is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/widget/TextView;)V", this.GetType (), __args);
				// The start call returns a local reference that SetHandle takes over, so the
				// wrapper owns it before the finish call runs the Java constructor.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/widget/TextView;)V", this, __args);
			} finally {
				// Keeps the TextView wrapper reachable until the JNI calls that use its handle
				// have returned, even if construction throws.
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.brivovo']/class[@name='MessageHandler']/constructor[@name='MessageHandler' and count(parameter)=2 and parameter[1][@type='android.widget.TextView'] and parameter[2][@type='int']]"
		[Register (".ctor", "(Landroid/widget/TextView;I)V", "")]
		public unsafe MessageHandler (global::Android.Widget.TextView p0, int p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/widget/TextView;I)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/widget/TextView;I)V", this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='MessageHandler']/method[@name='sendMessage' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("sendMessage", "(Ljava/lang/String;)V", "")]
		public unsafe void SendMessage (string p0)
		{
			// The Java string is a local reference owned here. The finally block deletes it
			// whether or not the invocation throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("sendMessage.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}
	}
}
