/*
 * Bridges the OnEmvListener Java interface in two ways. IOnEmvListenerInvoker wraps a Java object
 * that implements the interface: its constructor checks the type and keeps the object's concrete
 * class as a global reference. Each of its methods looks up its JNI method ID against that class
 * on first use, caches it per instance and calls the Java method. Its static n_ callbacks go the
 * other way, resolving a Java reference to whatever managed IOnEmvListener it maps to and calling
 * that. IOnEmvListenerImplementor owns its own Java instance, and its six methods forward to
 * public delegate fields, returning 0 or null when a field is unset.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;
using Com.Lorvatec.Sdk.Emv;

namespace Com.Lorvatec.Sdk.Emv
{
    /// <summary>
    /// Wraps a Java object of any class that implements com/lorvatec/sdk/emv/OnEmvListener, so
    /// managed code can call it through IOnEmvListener.
    /// </summary>
    [Register("com/lorvatec/sdk/emv/OnEmvListener", DoNotGenerateAcw = true)]
    internal class IOnEmvListenerInvoker : Java.Lang.Object, IOnEmvListener, IJavaObject, IDisposable, IJavaPeerable
    {
        /// <summary>
        /// Native-entry delegates, each null until its handler getter first runs and then reused
        /// for every later request.
        /// </summary>
        private static System.Delegate cb_onCertVerify_ILjava_lang_String_;
        private static System.Delegate cb_onConfirmCardNo_Ljava_lang_String_;
        private static System.Delegate cb_onExchangeApdu_arrayB;
        private static System.Delegate cb_onInputPIN_B;
        private static System.Delegate cb_onSelApp_arrayLjava_lang_String_;
        private static System.Delegate cb_onlineProc;
        /// <summary>
        /// Class handle of the interface itself, used only by Validate; the per-instance class_ref
        /// holds the object's concrete class instead.
        /// </summary>
        private static nint java_class_ref => _members.JniPeerType.PeerReference.Handle;

        /// <summary>
        /// Validate runs before the base constructor, so a handle whose object does not implement
        /// the interface throws before any peer takes it over.
        /// </summary>
        public IOnEmvListenerInvoker(nint handle, JniHandleOwnership transfer) : base(Validate(handle), transfer)
        {
            // GetObjectClass returns a local reference to the concrete class. It is promoted to a
            // global reference so it stays valid beyond the current JNI frame, and the local one
            // is then released.
            nint objectClass = JNIEnv.GetObjectClass(base.Handle);
            this.class_ref = JNIEnv.NewGlobalRef(objectClass);
            JNIEnv.DeleteLocalRef(objectClass);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get
            {
                return IOnEmvListenerInvoker._members;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected override nint ThresholdClass
        {
            get
            {
                // This is the object's concrete class rather than the interface, the same class
                // that every method ID is looked up in.
                return this.class_ref;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get
            {
                return IOnEmvListenerInvoker._members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Returns the managed object mapped to the handle; transfer decides whether ownership of
        /// the handle passes to it.
        /// </summary>
        public static IOnEmvListener GetObject(nint handle, JniHandleOwnership transfer)
        {
            return Java.Lang.Object.GetObject<IOnEmvListener>(handle, transfer);
        }

        private static nint Validate(nint handle)
        {
            // IsInstanceOf also accepts subclasses and implementing classes; any other object
            // throws InvalidCastException naming its actual Java class.
            if (!JNIEnv.IsInstanceOf(handle, IOnEmvListenerInvoker.java_class_ref))
            {
                throw new InvalidCastException(string.Format("Unable to convert instance of type '{0}' to type '{1}'.", JNIEnv.GetClassNameFromInstance(handle), "com.lorvatec.sdk.emv.OnEmvListener"));
            }
            return handle;
        }

        protected override void Dispose(bool disposing)
        {
            // class_ref is deleted at most once: it is zeroed afterwards, so a repeated Dispose
            // sees IntPtr.Zero and skips the delete.
            if (this.class_ref != IntPtr.Zero)
            {
                JNIEnv.DeleteGlobalRef(this.class_ref);
            }
            this.class_ref = IntPtr.Zero;
            base.Dispose(disposing);
        }

        private static Delegate GetOnCertVerify_ILjava_lang_String_Handler()
        {
            if (cb_onCertVerify_ILjava_lang_String_ == null)
            {
                cb_onCertVerify_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPIL_I(n_OnCertVerify_ILjava_lang_String_));
            }
            return cb_onCertVerify_ILjava_lang_String_;
        }

        /// <summary>
        /// Resolves native__this to IOnEmvListener, not to the invoker type, so the call reaches
        /// whichever managed implementation is mapped to that Java object.
        /// </summary>
        private static int n_OnCertVerify_ILjava_lang_String_(nint jnienv, nint native__this, int p0, nint native_p1)
        {
            IOnEmvListener listener = Java.Lang.Object.GetObject<IOnEmvListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string value = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
            return listener.OnCertVerify(p0, value);
        }

        /// <summary>
        /// Method ID for onCertVerify; IntPtr.Zero means it has not been looked up yet. It is
        /// filled on the first call and reused afterwards.
        /// </summary>
        private nint id_onCertVerify_ILjava_lang_String_;

        public unsafe int OnCertVerify(int p0, string p1)
        {
            if (this.id_onCertVerify_ILjava_lang_String_ == IntPtr.Zero)
            {
                this.id_onCertVerify_ILjava_lang_String_ = JNIEnv.GetMethodID(this.class_ref, "onCertVerify", "(ILjava/lang/String;)I");
            }
            IntPtr intPtr = JNIEnv.NewString(p1);
            // Arguments go in signature order: the int, then the string reference.
            JValue* ptr = stackalloc JValue[2];
            *ptr = new JValue(p0);
           ptr[1] = new JValue(intPtr);
            // CallIntMethod makes a virtual JNI call on the wrapped Java object and returns its
            // int unchanged.
            int result = JNIEnv.CallIntMethod(this.Handle, this.id_onCertVerify_ILjava_lang_String_, ptr);
            JNIEnv.DeleteLocalRef(intPtr);
            return result;
        }

        private static Delegate GetOnConfirmCardNo_Ljava_lang_String_Handler()
        {
            if (cb_onConfirmCardNo_Ljava_lang_String_ == null)
            {
                cb_onConfirmCardNo_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_I(n_OnConfirmCardNo_Ljava_lang_String_));
            }
            return cb_onConfirmCardNo_Ljava_lang_String_;
        }

        private static int n_OnConfirmCardNo_Ljava_lang_String_(nint jnienv, nint native__this, nint native_p0)
        {
            IOnEmvListener listener = Java.Lang.Object.GetObject<IOnEmvListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string value = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            return listener.OnConfirmCardNo(value);
        }

        private nint id_onConfirmCardNo_Ljava_lang_String_;

        public unsafe int OnConfirmCardNo(string p0)
        {
            if (this.id_onConfirmCardNo_Ljava_lang_String_ == IntPtr.Zero)
            {
                this.id_onConfirmCardNo_Ljava_lang_String_ = JNIEnv.GetMethodID(this.class_ref, "onConfirmCardNo", "(Ljava/lang/String;)I");
            }
            IntPtr intPtr = JNIEnv.NewString(p0);
            JValue* ptr = stackalloc JValue[1];
            *ptr = new JValue(intPtr);
            int result = JNIEnv.CallIntMethod(this.Handle, this.id_onConfirmCardNo_Ljava_lang_String_, ptr);
            JNIEnv.DeleteLocalRef(intPtr);
            return result;
        }

        private static Delegate GetOnExchangeApdu_arrayBHandler()
        {
            if (cb_onExchangeApdu_arrayB == null)
            {
                cb_onExchangeApdu_arrayB = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_L(n_OnExchangeApdu_arrayB));
            }
            return cb_onExchangeApdu_arrayB;
        }

        /// <summary>
        /// Copies the Java bytes into a managed array, calls the implementation and converts its
        /// result to a new Java array. The managed copy is then written back, so edits the
        /// implementation made in place reach the Java caller.
        /// </summary>
        private static nint n_OnExchangeApdu_arrayB(nint jnienv, nint native__this, nint native_p0)
        {
            IOnEmvListener listener = Java.Lang.Object.GetObject<IOnEmvListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            byte[] value = (byte[])JNIEnv.GetArray(native_p0, JniHandleOwnership.DoNotTransfer, typeof(byte));
            nint result = JNIEnv.NewArray(listener.OnExchangeApdu(value));
            if (value != null)
            {
                JNIEnv.CopyArray(value, native_p0);
            }
            return result;
        }

        private nint id_onExchangeApdu_arrayB;

        public unsafe byte[] OnExchangeApdu(byte[] p0)
        {
            if (this.id_onExchangeApdu_arrayB == IntPtr.Zero)
            {
                this.id_onExchangeApdu_arrayB = JNIEnv.GetMethodID(this.class_ref, "onExchangeApdu", "([B)[B");
            }
            IntPtr intPtr = JNIEnv.NewArray(p0);
            JValue* ptr = stackalloc JValue[1];
            *ptr = new JValue(intPtr);
            // The returned local reference is transferred to GetArray, which gives back a managed
            // copy and takes over releasing that reference.
            byte[] array = (byte[])JNIEnv.GetArray(JNIEnv.CallObjectMethod(this.Handle, this.id_onExchangeApdu_arrayB, ptr), JniHandleOwnership.TransferLocalRef, typeof(byte));
            // With a non-null p0 the Java array is copied back into p0, so changes the Java method
            // made to its argument show in the caller's array. The reference is then released.
            if (p0 != null)
            {
               JNIEnv.CopyArray(intPtr, p0);
                JNIEnv.DeleteLocalRef(intPtr);
            }
            return array;
        }

        private static Delegate GetOnInputPIN_BHandler()
        {
            if (cb_onInputPIN_B == null)
            {
                cb_onInputPIN_B = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPB_I(n_OnInputPIN_B));
            }
            return cb_onInputPIN_B;
        }

        private static int n_OnInputPIN_B(nint jnienv, nint native__this, sbyte p0)
        {
            IOnEmvListener listener = Java.Lang.Object.GetObject<IOnEmvListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return listener.OnInputPIN(p0);
        }

        private nint id_onInputPIN_B;

        /// <summary>
        /// p0 is a signed Java byte in -128..127 and is passed through without conversion.
        /// </summary>
        public unsafe int OnInputPIN(sbyte p0)
        {
            if (this.id_onInputPIN_B == IntPtr.Zero)
            {
                this.id_onInputPIN_B = JNIEnv.GetMethodID(this.class_ref, "onInputPIN", "(B)I");
            }
            JValue* ptr = stackalloc JValue[1];
            *ptr = new JValue(p0);
            return JNIEnv.CallIntMethod(this.Handle, this.id_onInputPIN_B, ptr);
        }

        private static Delegate GetOnSelApp_arrayLjava_lang_String_Handler()
        {
            if (cb_onSelApp_arrayLjava_lang_String_ == null)
            {
                cb_onSelApp_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_I(n_OnSelApp_arrayLjava_lang_String_));
            }
            return cb_onSelApp_arrayLjava_lang_String_;
        }

        private static int n_OnSelApp_arrayLjava_lang_String_(nint jnienv, nint native__this, nint native_p0)
        {
            IOnEmvListener listener = Java.Lang.Object.GetObject<IOnEmvListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The String[] arrives as a managed copy; elements the implementation replaces are
            // copied back into the Java array after the call.
            string[] arg = (string[])JNIEnv.GetArray(native_p0, JniHandleOwnership.DoNotTransfer, typeof(string));
            int result = listener.OnSelApp(arg);
            if (arg != null)
            {
                JNIEnv.CopyArray(arg, native_p0);
            }
            return result;
        }

        private nint id_onSelApp_arrayLjava_lang_String_;

        public unsafe int OnSelApp(string[] p0)
        {
            if (this.id_onSelApp_arrayLjava_lang_String_ == IntPtr.Zero)
            {
                this.id_onSelApp_arrayLjava_lang_String_ = JNIEnv.GetMethodID(this.class_ref, "onSelApp", "([Ljava/lang/String;)I");
            }
            IntPtr intPtr = JNIEnv.NewArray(p0);
            JValue* ptr = stackalloc JValue[1];
            *ptr = new JValue(intPtr);
            int result = JNIEnv.CallIntMethod(this.Handle, this.id_onSelApp_arrayLjava_lang_String_, ptr);
            if (p0 != null)
            {
                JNIEnv.CopyArray(intPtr, p0);
                JNIEnv.DeleteLocalRef(intPtr);
            }
            return result;
        }

        private static Delegate GetOnlineProcHandler()
        {
            if (cb_onlineProc == null)
            {
                cb_onlineProc = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_I(n_OnlineProc));
            }
            return cb_onlineProc;
        }

        private static int n_OnlineProc(nint jnienv, nint native__this)
        {
            IOnEmvListener listener = Java.Lang.Object.GetObject<IOnEmvListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return listener.OnlineProc();
        }

        private nint id_onlineProc;

        public int OnlineProc()
        {
            if (this.id_onlineProc == IntPtr.Zero)
            {
                this.id_onlineProc = JNIEnv.GetMethodID(this.class_ref, "onlineProc", "()I");
            }
            return JNIEnv.CallIntMethod(this.Handle, this.id_onlineProc);
        }

        /// <summary>
        /// Peer members keyed to the interface name; java_class_ref and ThresholdType both read
        /// from here.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers("com/lorvatec/sdk/emv/OnEmvListener", typeof(IOnEmvListenerInvoker));

        /// <summary>
        /// Global reference to the wrapped object's concrete class. It is set in the constructor
        /// and is IntPtr.Zero after Dispose, and every method ID is looked up against it.
        /// </summary>
        nint class_ref;
    }

    /// <summary>
    /// Registered under the Java class name mono/com/lorvatec/sdk/emv/OnEmvListenerImplementor;
    /// each instance is backed by its own Java object of that class, and its methods forward to the
    /// delegate fields below.
    /// </summary>
    [Register("mono/com/lorvatec/sdk/emv/OnEmvListenerImplementor")]
    internal sealed class IOnEmvListenerImplementor : Java.Lang.Object, IOnEmvListener, IJavaObject, IDisposable, IJavaPeerable
    {
        /// <summary>
        /// StartCreateInstance allocates the Java object and hands its local reference to the peer;
        /// FinishCreateInstance then runs the Java no-argument constructor on that handle.
        /// </summary>
        public IOnEmvListenerImplementor() : base(JNIEnv.StartCreateInstance("mono/com/lorvatec/sdk/emv/OnEmvListenerImplementor", "()V", Array.Empty<JValue>()), JniHandleOwnership.TransferLocalRef)
        {
            JNIEnv.FinishCreateInstance(base.Handle, "()V", Array.Empty<JValue>());
        }

        public int OnCertVerify(int p0, string p1)
        {
            // The field is read once into a local, so the null test and the call use the same
            // delegate even if the field is reassigned in between.
            Com.Lorvatec.Sdk.Emv.EmvOnCertVerifyHandler onCertVerifyHandler = this.OnCertVerifyHandler;
            // With no handler set the result is 0.
            return (onCertVerifyHandler != null) ? onCertVerifyHandler(p0, p1) : 0;
        }

        public int OnConfirmCardNo(string p0)
        {
            Com.Lorvatec.Sdk.Emv.EmvOnConfirmCardNoHandler onConfirmCardNoHandler = this.OnConfirmCardNoHandler;
            return (onConfirmCardNoHandler != null) ? onConfirmCardNoHandler(p0) : 0;
        }

        public byte[] OnExchangeApdu(byte[] p0)
        {
            Com.Lorvatec.Sdk.Emv.EmvOnExchangeApduHandler onExchangeApduHandler = this.OnExchangeApduHandler;
            // With no handler set the result is null, since this method returns an array.
            return (onExchangeApduHandler != null) ? onExchangeApduHandler(p0) : null;
        }

        public int OnInputPIN(sbyte p0)
        {
            Com.Lorvatec.Sdk.Emv.EmvOnInputPINHandler onInputPINHandler = this.OnInputPINHandler;
            return (onInputPINHandler != null) ? onInputPINHandler(p0) : 0;
        }

        public int OnSelApp(string[] p0)
        {
            Com.Lorvatec.Sdk.Emv.EmvOnSelAppHandler onSelAppHandler = this.OnSelAppHandler;
            return (onSelAppHandler != null) ? onSelAppHandler(p0) : 0;
        }

        public int OnlineProc()
        {
            Com.Lorvatec.Sdk.Emv.EmvOnlineProcHandler onlineProcHandler = this.OnlineProcHandler;
            return (onlineProcHandler != null) ? onlineProcHandler() : 0;
        }

        /// <summary>
        /// True only when all six handler fields are null, that is, when every method would return
        /// its default of 0 or null.
        /// </summary>
        internal static bool __IsEmpty(IOnEmvListenerImplementor value)
        {
            return value.OnCertVerifyHandler == null && value.OnConfirmCardNoHandler == null && value.OnExchangeApduHandler == null && value.OnInputPINHandler == null && value.OnSelAppHandler == null && value.OnlineProcHandler == null;
        }

        
        /// <summary>
        /// Public fields that callers assign directly; any field left null makes its method return
        /// the default.
        /// </summary>
        public EmvOnCertVerifyHandler OnCertVerifyHandler;

        
        public EmvOnConfirmCardNoHandler OnConfirmCardNoHandler;

        
        public EmvOnExchangeApduHandler OnExchangeApduHandler;

       
        public EmvOnInputPINHandler OnInputPINHandler;
  
        public EmvOnSelAppHandler OnSelAppHandler;
 
        public EmvOnlineProcHandler OnlineProcHandler;
    }
}
