/*
 * Wraps the Java class com/brivovo/AppContext so managed code can create it and call it through
 * JNI. One static member table, built from the JNI class name, serves every call. The constructor
 * creates the Java object from an Android Context and a SwipeHandler, the string and int
 * properties forward to the Java getter and setter pairs, and both CommitServer overloads forward
 * to commitServer. Nothing is cached on the managed side, so each read is a fresh JNI call and
 * each write reaches the Java object at once.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Com.Brivovo {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.brivovo']/class[@name='AppContext']"
	[global::Android.Runtime.Register ("com/brivovo/AppContext", DoNotGenerateAcw=true)]
	public sealed class AppContext : global::Java.Lang.Object {

		/// <summary>
		/// Shared lookup for the Java class and its method IDs. Each __id string below is resolved
		/// here, so the name and JNI signature inside it must match the Java method exactly, or the
		/// call fails when it is first made.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/brivovo/AppContext", typeof (AppContext));

		/// <summary>
		/// Raw handle of the Java class reference held by _members; callers only borrow it and must
		/// not delete it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The base Java.Lang.Object reads this so that instance calls go through this class's own
		/// member table.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the base class which Java class and which managed
		/// type this peer is bound to; both come from the same _members table.
		/// </summary>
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
		/// Wraps an existing Java object. The transfer argument says whether this peer takes over
		/// the given reference or only borrows it.
		/// </summary>
		internal AppContext (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.brivovo']/class[@name='AppContext']/constructor[@name='AppContext' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.brivovo.SwipeHandler']]"
		[Register (".ctor", "(Landroid/content/Context;Lcom/brivovo/SwipeHandler;)V", "")]
		public unsafe AppContext (global::Android.Content.Context p0, global::Com.Brivovo.SwipeHandler p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If the base constructor has already bound this instance to a Java object, making a
			// second one would leave the peer pointing at the wrong object, so the constructor
			// stops here.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null argument becomes a null JNI reference, so the Java constructor receives
				// null instead of the call failing on the managed side.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// Start returns a local reference to the new object, and SetHandle takes it over
				// with TransferLocalRef, so __r is not used after that. Finish then completes the
				// constructor call against the bound peer. Both calls must use the same signature
				// string.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Lcom/brivovo/SwipeHandler;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Lcom/brivovo/SwipeHandler;)V", this, __args);
			} finally {
				// Only raw handles were copied into __args, so the argument wrappers are kept
				// reachable until the JNI call has returned; a collected wrapper could release a
				// reference that is still in use.
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='AppContext']/method[@name='getHost' and count(parameter)=0]"
		public unsafe string Host {
			[Register ("getHost", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getHost.()Ljava/lang/String;";
				// The Java string comes back as a local reference. GetString converts it and,
				// because of TransferLocalRef, releases that reference, so __rm must not be
				// touched afterwards.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setHost", "(Ljava/lang/String;)V", "")]
			set {
				// NewString creates a local reference that this setter owns. The finally block
				// deletes it even if the Java setter throws, so repeated sets do not fill the JNI
				// local reference table.
				IntPtr native_value = JNIEnv.NewString (value);
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				const string __id = "setHost.(Ljava/lang/String;)V";
				try {
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='AppContext']/method[@name='getManufacturer' and count(parameter)=0]"
		public unsafe string Manufacturer {
			[Register ("getManufacturer", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getManufacturer.()Ljava/lang/String;";
				// This is the same round trip as Host: one JNI call per read, with the local
				// reference freed during conversion.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setManufacturer", "(Ljava/lang/String;)V", "")]
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				const string __id = "setManufacturer.(Ljava/lang/String;)V";
				try {
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='AppContext']/method[@name='getMobileId' and count(parameter)=0]"
		public unsafe string MobileId {
			[Register ("getMobileId", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getMobileId.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setMobileId", "(Ljava/lang/String;)V", "")]
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				const string __id = "setMobileId.(Ljava/lang/String;)V";
				try {
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='AppContext']/method[@name='getModel' and count(parameter)=0]"
		public unsafe string Model {
			[Register ("getModel", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getModel.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setModel", "(Ljava/lang/String;)V", "")]
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				const string __id = "setModel.(Ljava/lang/String;)V";
				try {
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='AppContext']/method[@name='getPort' and count(parameter)=0]"
		public unsafe int Port {
			[Register ("getPort", "()I", "")]
			get {
				const string __id = "getPort.()I";
				// The Java int comes back directly with no reference involved, so there is nothing
				// to release.
				var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
				return __rm;
			}
			[Register ("setPort", "(I)V", "")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A primitive argument needs no local reference, so unlike the string setters
				// nothing has to be cleaned up.
				__args [0] = new JniArgumentValue (value);
				const string __id = "setPort.(I)V";
				try {
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='AppContext']/method[@name='getReleaseVersion' and count(parameter)=0]"
		public unsafe string ReleaseVersion {
			[Register ("getReleaseVersion", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getReleaseVersion.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setReleaseVersion", "(Ljava/lang/String;)V", "")]
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				const string __id = "setReleaseVersion.(Ljava/lang/String;)V";
				try {
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='AppContext']/method[@name='getStatus' and count(parameter)=0]"
		public unsafe string Status {
			[Register ("getStatus", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getStatus.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// Status has no setter, so managed code can only read it from the Java object.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='AppContext']/method[@name='commitServer' and count(parameter)=0]"
		[Register ("commitServer", "()V", "")]
		public unsafe void CommitServer ()
		{
			const string __id = "commitServer.()V";
			try {
				// The no-argument overload maps to Java commitServer() with the signature ()V.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo']/class[@name='AppContext']/method[@name='commitServer' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("commitServer", "(I)V", "")]
		public unsafe void CommitServer (int p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The int is passed unchanged as a JNI jint, so any value from int.MinValue to
			// int.MaxValue reaches the commitServer(int) overload.
			__args [0] = new JniArgumentValue (p0);
			const string __id = "commitServer.(I)V";
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
			}
		}
	}
}
