/*
 * Exposes the Java class com/brivovo/helper/M1Helper to .NET by forwarding each static method and
 * static String field to it over JNI. All members go through the shared _members table. Each one
 * names its Java target with an id made of the Java name, a dot and the JNI signature. Static
 * calls pack their arguments into a stack-allocated JniArgumentValue array in signature order,
 * invoke the Java method and turn the returned Java string reference into a .NET string. Java
 * strings created for arguments are local references, and each method deletes them in a finally
 * block once the call returns or throws.
 */
using System;
using System.Text;
using Java.Lang;
using Com.Brivovo;
using Com.Brivovo.Enums;

namespace Com.Brivovo.Helper
{
    /// <summary>
    /// Register binds this managed type to the Java class name. DoNotGenerateAcw = true stops the
    /// build from generating a Java callable wrapper, so the Java class itself has to come from the
    /// bound Java library at run time.
    /// </summary>
    [global::Android.Runtime.Register("com/brivovo/helper/M1Helper", DoNotGenerateAcw = true)]
    public sealed class M1Helper : global::Java.Lang.Object
    {
        /// <summary>
        /// Single lookup table for the Java class, shared by every member below. It resolves method
        /// and field ids from the __id strings each member passes. typeof(M1Helper) ties it to this
        /// managed type so that constructor calls and peer lookups match the right class.
        /// </summary>
        private static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/brivovo/helper/M1Helper", typeof(M1Helper));

        /// <summary>
        /// Raw JNI handle of the Java class, read from _members rather than stored separately, so
        /// it stays consistent with the table the members use.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Hands the runtime this class's own member table, so instance-level JNI lookups for
        /// objects of this type resolve against com/brivovo/helper/M1Helper and not a base class.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType tell the binding runtime which Java class and managed
        /// type this binding covers. Because the class is sealed, both simply report the class and
        /// type already held by _members.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps a Java object that already exists instead of creating one. transfer decides
        /// whether this wrapper takes over the given reference or leaves its owner responsible for
        /// it.
        /// </summary>
        internal M1Helper(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Public constructor bound to the Java no-argument constructor. It creates a new Java
        /// object and attaches it to this wrapper.
        /// </summary>
        [global::Android.Runtime.Register(".ctor", "()V", "")]
        public unsafe M1Helper() : base(IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
        {
            // JNI signature of a constructor with no parameters that returns void. It must match
            // the Java constructor exactly or the lookup fails.
            const string __id = "()V";

            // A nonzero handle means a Java object is already attached to this wrapper. Returning
            // here avoids creating a second Java object for one peer.
            if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
                return;

            // Starts creating the Java object, passing the actual managed type so the runtime can
            // pick the matching Java class.
            var __r = _members.InstanceMethods.StartCreateInstance(__id, ((object) this).GetType(), null);
            // Attaches the new object to this wrapper and lets the wrapper own it.
            // TransferLocalRef hands over the local reference from the creation call, so no
            // separate delete is needed. The handle has to be set before FinishCreateInstance
            // runs.
            SetHandle(__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            // Completes construction of the Java object now attached to this wrapper. It must come
            // after SetHandle and only on the path that created a new object.
            _members.InstanceMethods.FinishCreateInstance(__id, this, null);
        }

        /// <summary>
        /// Read-only static property. Each get calls the Java static method getSetAutoReadCommand
        /// with no arguments and returns a new .NET string. Nothing is cached here, so every read
        /// is a fresh JNI call.
        /// </summary>
        public static unsafe string SetAutoReadCommand
        {
            [global::Android.Runtime.Register("getSetAutoReadCommand", "()Ljava/lang/String;", "")]
            get
            {
                // Id format is name, dot, JNI signature. "()Ljava/lang/String;" means no
                // parameters and a String result.
                const string __id = "getSetAutoReadCommand.()Ljava/lang/String;";
                // A null argument pointer is passed because the signature takes no parameters.
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
                // Converts the returned Java string to a .NET string. TransferLocalRef also
                // releases the local reference the call produced, so callers never handle JNI
                // references themselves.
                return Android.Runtime.JNIEnv.GetString (__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Same pattern as SetAutoReadCommand but bound to getSetManualReadCommand. Each read again
        /// crosses into Java.
        /// </summary>
        public static unsafe string SetManualReadCommand
        {
            [global::Android.Runtime.Register("getSetManualReadCommand", "()Ljava/lang/String;", "")]
            get
            {
                const string __id = "getSetManualReadCommand.()Ljava/lang/String;";
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
                return Android.Runtime.JNIEnv.GetString (__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Forwards an int and two strings to the Java getCheckPWDCommand and returns its String
        /// result. The values are not checked on this side and are passed through as given.
        /// </summary>
        [global::Android.Runtime.Register("getCheckPWDCommand", "(ILjava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
        public static unsafe string GetCheckPWDCommand(int p0, string p1, string p2)
        {
            const string __id = "getCheckPWDCommand.(ILjava/lang/String;Ljava/lang/String;)Ljava/lang/String;";
            // Each string argument becomes a Java string local reference, which is released in the
            // finally block below.
            IntPtr native_p1 = Android.Runtime.JNIEnv.NewString (p1);
            IntPtr native_p2 = Android.Runtime.JNIEnv.NewString (p2);
            try
            {
                // One slot per parameter, allocated on the stack for the length of the call. Slot
                // order must follow the signature, or JNI would read an int where it expects a
                // reference.
                Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[3];
                __args [0] = new Java.Interop.JniArgumentValue(p0);
                __args [1] = new Java.Interop.JniArgumentValue(native_p1);
                __args [2] = new Java.Interop.JniArgumentValue(native_p2);
                // InvokeObjectMethod is used because the Java method returns an object, here a
                // String, rather than a primitive.
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                return Android.Runtime.JNIEnv.GetString (__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Deleting the argument references in finally keeps the thread's local reference
                // table from growing when this is called in a loop. It also runs when the Java
                // method throws.
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
            }
        }

        /// <summary>
        /// Passes a single int to the Java getReadAmountCommand and returns the String it builds.
        /// There is no string argument here, so nothing needs deleting afterwards.
        /// </summary>
        [global::Android.Runtime.Register("getReadAmountCommand", "(I)Ljava/lang/String;", "")]
        public static unsafe string GetReadAmountCommand(int p0)
        {
            const string __id = "getReadAmountCommand.(I)Ljava/lang/String;";
            // A single slot is enough for the single int parameter, "(I)".
            Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[1];
            __args [0] = new Java.Interop.JniArgumentValue(p0);
            var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
            return Android.Runtime.JNIEnv.GetString (__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Same shape as GetReadAmountCommand, bound to the Java getReadBlockCommand with one int
        /// argument.
        /// </summary>
        [global::Android.Runtime.Register("getReadBlockCommand", "(I)Ljava/lang/String;", "")]
        public static unsafe string GetReadBlockCommand(int p0)
        {
            const string __id = "getReadBlockCommand.(I)Ljava/lang/String;";
            Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[1];
            __args [0] = new Java.Interop.JniArgumentValue(p0);
            var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
            return Android.Runtime.JNIEnv.GetString (__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// One-argument overload of getReadSectorCommand. The JNI signature "(I)" picks this Java
        /// overload and not the three-argument one below.
        /// </summary>
        [global::Android.Runtime.Register("getReadSectorCommand", "(I)Ljava/lang/String;", "")]
        public static unsafe string GetReadSectorCommand(int p0)
        {
            const string __id = "getReadSectorCommand.(I)Ljava/lang/String;";
            Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[1];
            __args [0] = new Java.Interop.JniArgumentValue(p0);
            var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
            return Android.Runtime.JNIEnv.GetString (__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Three-argument overload of getReadSectorCommand. It shares the Java name with the method
        /// above and is told apart only by its signature "(ILjava/lang/String;Ljava/lang/String;)".
        /// </summary>
        [global::Android.Runtime.Register("getReadSectorCommand", "(ILjava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
        public static unsafe string GetReadSectorCommand(int p0, string p1, string p2)
        {
            const string __id = "getReadSectorCommand.(ILjava/lang/String;Ljava/lang/String;)Ljava/lang/String;";
            IntPtr native_p1 = Android.Runtime.JNIEnv.NewString (p1);
            IntPtr native_p2 = Android.Runtime.JNIEnv.NewString (p2);
            try
            {
                // Three slots in signature order: the int first, then the two string references.
                Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[3];
                __args [0] = new Java.Interop.JniArgumentValue(p0);
                __args [1] = new Java.Interop.JniArgumentValue(native_p1);
                __args [2] = new Java.Interop.JniArgumentValue(native_p2);
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                return Android.Runtime.JNIEnv.GetString (__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Both string references are released whatever the Java call does.
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
            }
        }

        /// <summary>
        /// Overload taking an int, a boolean and an int. In the signature, Z stands for a Java
        /// boolean.
        /// </summary>
        [global::Android.Runtime.Register("getWriteAmountCommand", "(IZI)Ljava/lang/String;", "")]
        public static unsafe string GetWriteAmountCommand(int p0, bool p1, int p2)
        {
            const string __id = "getWriteAmountCommand.(IZI)Ljava/lang/String;";
            Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[3];
            __args [0] = new Java.Interop.JniArgumentValue(p0);
            // JniArgumentValue(bool) stores the value as a JNI boolean, which fills the Z slot of
            // the signature.
            __args [1] = new Java.Interop.JniArgumentValue(p1);
            __args [2] = new Java.Interop.JniArgumentValue(p2);
            var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
            return Android.Runtime.JNIEnv.GetString (__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Two-int overload of getWriteAmountCommand, chosen by the signature "(II)". It is
        /// separate from the overload with the boolean in the middle.
        /// </summary>
        [global::Android.Runtime.Register("getWriteAmountCommand", "(II)Ljava/lang/String;", "")]
        public static unsafe string GetWriteAmountCommand(int p0, int p1)
        {
            const string __id = "getWriteAmountCommand.(II)Ljava/lang/String;";
            Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[2];
            __args [0] = new Java.Interop.JniArgumentValue(p0);
            __args [1] = new Java.Interop.JniArgumentValue(p1);
            var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
            return Android.Runtime.JNIEnv.GetString (__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Forwards an int and one string to the Java getWriteBlockCommand. Only one local
        /// reference is created, and it is released in finally.
        /// </summary>
        [global::Android.Runtime.Register("getWriteBlockCommand", "(ILjava/lang/String;)Ljava/lang/String;", "")]
        public static unsafe string GetWriteBlockCommand(int p0, string p1)
        {
            const string __id = "getWriteBlockCommand.(ILjava/lang/String;)Ljava/lang/String;";
            IntPtr native_p1 = Android.Runtime.JNIEnv.NewString (p1);
            try
            {
                Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[2];
                __args [0] = new Java.Interop.JniArgumentValue(p0);
                __args [1] = new Java.Interop.JniArgumentValue(native_p1);
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                return Android.Runtime.JNIEnv.GetString (__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
            }
        }

        /// <summary>
        /// Largest argument list among the Get methods: an int followed by four strings. Each
        /// string gets its own local reference, and all four are deleted after the call.
        /// </summary>
        [global::Android.Runtime.Register("getWritePWDCommand", "(ILjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
        public static unsafe string GetWritePWDCommand(int p0, string p1, string p2, string p3, string p4)
        {
            const string __id = "getWritePWDCommand.(ILjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;";
            IntPtr native_p1 = Android.Runtime.JNIEnv.NewString (p1);
            IntPtr native_p2 = Android.Runtime.JNIEnv.NewString (p2);
            IntPtr native_p3 = Android.Runtime.JNIEnv.NewString (p3);
            IntPtr native_p4 = Android.Runtime.JNIEnv.NewString (p4);
            try
            {
                // Five slots: index 0 holds the int, indexes 1 to 4 hold the string references in
                // parameter order.
                Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[5];
                __args [0] = new Java.Interop.JniArgumentValue(p0);
                __args [1] = new Java.Interop.JniArgumentValue(native_p1);
                __args [2] = new Java.Interop.JniArgumentValue(native_p2);
                __args [3] = new Java.Interop.JniArgumentValue(native_p3);
                __args [4] = new Java.Interop.JniArgumentValue(native_p4);
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                return Android.Runtime.JNIEnv.GetString (__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // All four deletes run in finally, so no reference is left behind even when the
                // Java side throws.
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p3);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p4);
            }
        }

        /// <summary>
        /// Two-argument overload of getWriteSectorCommand, an int and one string. The signature
        /// tells it apart from the four-argument overload below.
        /// </summary>
        [global::Android.Runtime.Register("getWriteSectorCommand", "(ILjava/lang/String;)Ljava/lang/String;", "")]
        public static unsafe string GetWriteSectorCommand(int p0, string p1)
        {
            const string __id = "getWriteSectorCommand.(ILjava/lang/String;)Ljava/lang/String;";
            IntPtr native_p1 = Android.Runtime.JNIEnv.NewString (p1);
            try
            {
                Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[2];
                __args [0] = new Java.Interop.JniArgumentValue(p0);
                __args [1] = new Java.Interop.JniArgumentValue(native_p1);
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                return Android.Runtime.JNIEnv.GetString (__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
            }
        }

        /// <summary>
        /// Four-argument overload of getWriteSectorCommand: an int followed by three strings, each
        /// sent as its own local reference.
        /// </summary>
        [global::Android.Runtime.Register("getWriteSectorCommand", "(ILjava/lang/String;Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
        public static unsafe string GetWriteSectorCommand(int p0, string p1, string p2, string p3)
        {
            const string __id = "getWriteSectorCommand.(ILjava/lang/String;Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;";
            IntPtr native_p1 = Android.Runtime.JNIEnv.NewString (p1);
            IntPtr native_p2 = Android.Runtime.JNIEnv.NewString (p2);
            IntPtr native_p3 = Android.Runtime.JNIEnv.NewString (p3);
            try
            {
                // Four slots: the int first, then the three strings in parameter order, matching
                // the signature.
                Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[4];
                __args [0] = new Java.Interop.JniArgumentValue(p0);
                __args [1] = new Java.Interop.JniArgumentValue(native_p1);
                __args [2] = new Java.Interop.JniArgumentValue(native_p2);
                __args [3] = new Java.Interop.JniArgumentValue(native_p3);
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                return Android.Runtime.JNIEnv.GetString (__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Releases the three string references created before the try block.
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p3);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.helper']/class[@name='M1Helper']/method[@name='readAllBlock' and count(parameter)=1 and parameter[1][@type='com.brivovo.Settings']]"
        [global::Android.Runtime.Register("readAllBlock", "(Lcom/brivovo/Settings;)Ljava/lang/String;", "")]
        public static unsafe string ReadAllBlock(global::Com.Brivovo.Settings p0)
        {
            // Here the try starts before the id and the arguments are set up, because the finally
            // block only has to keep p0 alive and has no local references to delete.
            try
            {
                const string __id = "readAllBlock.(Lcom/brivovo/Settings;)Ljava/lang/String;";
                Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[1];
                // A Settings object already has a Java handle, so it is passed directly with no
                // new reference. A null Settings is sent as IntPtr.Zero, which JNI treats as Java
                // null.
                __args [0] = new Java.Interop.JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                return Android.Runtime.JNIEnv.GetString (__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Keeps p0 reachable until the Java call has returned. Without this, the managed
                // wrapper could be collected during the call and release the handle the call is
                // still using.
                global::System.GC.KeepAlive(p0);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.helper']/class[@name='M1Helper']/method[@name='readBlock' and count(parameter)=2 and parameter[1][@type='com.brivovo.Settings'] and parameter[2][@type='int']]"
        [global::Android.Runtime.Register("readBlock", "(Lcom/brivovo/Settings;I)Ljava/lang/String;", "")]
        public static unsafe string ReadBlock(global::Com.Brivovo.Settings p0, int p1)
        {
            // Same pattern as ReadAllBlock, with an int added after the Settings handle, in the
            // order of the signature "(Lcom/brivovo/Settings;I)".
            try
            {
                const string __id = "readBlock.(Lcom/brivovo/Settings;I)Ljava/lang/String;";
                Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[2];
                __args [0] = new Java.Interop.JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                __args [1] = new Java.Interop.JniArgumentValue(p1);
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                return Android.Runtime.JNIEnv.GetString (__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Holds the Settings wrapper alive across the JNI call, for the same reason as in
                // ReadAllBlock.
                global::System.GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// The Receive methods put a string first and an int second, so slot 0 holds a reference
        /// and slot 1 holds the int. This is the reverse of the Get methods, and the slot order
        /// must stay in step with the signature.
        /// </summary>
        [global::Android.Runtime.Register("receiveCheckPWDCommand", "(Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
        public static unsafe string ReceiveCheckPWDCommand(string p0, int p1, string p2, string p3)
        {
            const string __id = "receiveCheckPWDCommand.(Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;)Ljava/lang/String;";
            IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
            IntPtr native_p2 = Android.Runtime.JNIEnv.NewString (p2);
            IntPtr native_p3 = Android.Runtime.JNIEnv.NewString (p3);
            try
            {
                Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[4];
                // Slot 0 is the string reference and slot 1 is the int, as in
                // "(Ljava/lang/String;I...".
                __args [0] = new Java.Interop.JniArgumentValue(native_p0);
                __args [1] = new Java.Interop.JniArgumentValue(p1);
                __args [2] = new Java.Interop.JniArgumentValue(native_p2);
                __args [3] = new Java.Interop.JniArgumentValue(native_p3);
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                return Android.Runtime.JNIEnv.GetString (__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Releases the three string references made for p0, p2 and p3. p1 is an int and
                // needs no cleanup.
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p3);
            }
        }

        /// <summary>
        /// Passes one string and an int to the Java receiveReadBlockCommand and returns its String
        /// result.
        /// </summary>
        [global::Android.Runtime.Register("receiveReadBlockCommand", "(Ljava/lang/String;I)Ljava/lang/String;", "")]
        public static unsafe string ReceiveReadBlockCommand(string p0, int p1)
        {
            const string __id = "receiveReadBlockCommand.(Ljava/lang/String;I)Ljava/lang/String;";
            IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
            try
            {
                Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[2];
                __args [0] = new Java.Interop.JniArgumentValue(native_p0);
                __args [1] = new Java.Interop.JniArgumentValue(p1);
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                return Android.Runtime.JNIEnv.GetString (__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Two-argument overload of receiveReadSectorCommand. The four-argument overload below
        /// shares the Java name and is chosen by its longer signature.
        /// </summary>
        [global::Android.Runtime.Register("receiveReadSectorCommand", "(Ljava/lang/String;I)Ljava/lang/String;", "")]
        public static unsafe string ReceiveReadSectorCommand(string p0, int p1)
        {
            const string __id = "receiveReadSectorCommand.(Ljava/lang/String;I)Ljava/lang/String;";
            IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
            try
            {
                Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[2];
                __args [0] = new Java.Interop.JniArgumentValue(native_p0);
                __args [1] = new Java.Interop.JniArgumentValue(p1);
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                return Android.Runtime.JNIEnv.GetString (__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Four-argument overload of receiveReadSectorCommand: a string, an int, then two more
        /// strings.
        /// </summary>
        [global::Android.Runtime.Register("receiveReadSectorCommand", "(Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
        public static unsafe string ReceiveReadSectorCommand(string p0, int p1, string p2, string p3)
        {
            const string __id = "receiveReadSectorCommand.(Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;)Ljava/lang/String;";
            IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
            IntPtr native_p2 = Android.Runtime.JNIEnv.NewString (p2);
            IntPtr native_p3 = Android.Runtime.JNIEnv.NewString (p3);
            try
            {
                // Four slots laid out as string, int, string, string, exactly as in the signature.
                Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[4];
                __args [0] = new Java.Interop.JniArgumentValue(native_p0);
                __args [1] = new Java.Interop.JniArgumentValue(p1);
                __args [2] = new Java.Interop.JniArgumentValue(native_p2);
                __args [3] = new Java.Interop.JniArgumentValue(native_p3);
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                return Android.Runtime.JNIEnv.GetString (__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p3);
            }
        }

        /// <summary>
        /// Passes a string, an int and a string to the Java receiveWriteBlockCommand. Two local
        /// references are created for the two strings.
        /// </summary>
        [global::Android.Runtime.Register("receiveWriteBlockCommand", "(Ljava/lang/String;ILjava/lang/String;)Ljava/lang/String;", "")]
        public static unsafe string ReceiveWriteBlockCommand(string p0, int p1, string p2)
        {
            const string __id = "receiveWriteBlockCommand.(Ljava/lang/String;ILjava/lang/String;)Ljava/lang/String;";
            IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
            IntPtr native_p2 = Android.Runtime.JNIEnv.NewString (p2);
            try
            {
                Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[3];
                __args [0] = new Java.Interop.JniArgumentValue(native_p0);
                __args [1] = new Java.Interop.JniArgumentValue(p1);
                __args [2] = new Java.Interop.JniArgumentValue(native_p2);
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                return Android.Runtime.JNIEnv.GetString (__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
            }
        }

        /// <summary>
        /// Longest signature in the class: a string, an int, then four more strings. That makes
        /// five local references, each deleted in finally.
        /// </summary>
        [global::Android.Runtime.Register("receiveWritePWDCommand", "(Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
        public static unsafe string ReceiveWritePWDCommand(string p0, int p1, string p2, string p3, string p4, string p5)
        {
            const string __id = "receiveWritePWDCommand.(Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;";
            IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
            IntPtr native_p2 = Android.Runtime.JNIEnv.NewString (p2);
            IntPtr native_p3 = Android.Runtime.JNIEnv.NewString (p3);
            IntPtr native_p4 = Android.Runtime.JNIEnv.NewString (p4);
            IntPtr native_p5 = Android.Runtime.JNIEnv.NewString (p5);
            try
            {
                // Six slots. Only index 1 holds a primitive; every other index holds a string
                // reference.
                Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[6];
                __args [0] = new Java.Interop.JniArgumentValue(native_p0);
                __args [1] = new Java.Interop.JniArgumentValue(p1);
                __args [2] = new Java.Interop.JniArgumentValue(native_p2);
                __args [3] = new Java.Interop.JniArgumentValue(native_p3);
                __args [4] = new Java.Interop.JniArgumentValue(native_p4);
                __args [5] = new Java.Interop.JniArgumentValue(native_p5);
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                return Android.Runtime.JNIEnv.GetString (__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // All five string references are released in finally, in the order they were
                // created.
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p3);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p4);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p5);
            }
        }

        /// <summary>
        /// Three-argument overload of receiveWriteSectorCommand. It is told apart from the
        /// five-argument overload below by its signature.
        /// </summary>
        [global::Android.Runtime.Register("receiveWriteSectorCommand", "(Ljava/lang/String;ILjava/lang/String;)Ljava/lang/String;", "")]
        public static unsafe string ReceiveWriteSectorCommand(string p0, int p1, string p2)
        {
            const string __id = "receiveWriteSectorCommand.(Ljava/lang/String;ILjava/lang/String;)Ljava/lang/String;";
            IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
            IntPtr native_p2 = Android.Runtime.JNIEnv.NewString (p2);
            try
            {
                Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[3];
                __args [0] = new Java.Interop.JniArgumentValue(native_p0);
                __args [1] = new Java.Interop.JniArgumentValue(p1);
                __args [2] = new Java.Interop.JniArgumentValue(native_p2);
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                return Android.Runtime.JNIEnv.GetString (__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
            }
        }

        /// <summary>
        /// Five-argument overload of receiveWriteSectorCommand: a string, an int, then three
        /// strings.
        /// </summary>
        [global::Android.Runtime.Register("receiveWriteSectorCommand", "(Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
        public static unsafe string ReceiveWriteSectorCommand(string p0, int p1, string p2, string p3, string p4)
        {
            const string __id = "receiveWriteSectorCommand.(Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;";
            IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
            IntPtr native_p2 = Android.Runtime.JNIEnv.NewString (p2);
            IntPtr native_p3 = Android.Runtime.JNIEnv.NewString (p3);
            IntPtr native_p4 = Android.Runtime.JNIEnv.NewString (p4);
            try
            {
                // Five slots: the int sits at index 1, and the four strings fill the remaining
                // indexes in parameter order.
                Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[5];
                __args [0] = new Java.Interop.JniArgumentValue(native_p0);
                __args [1] = new Java.Interop.JniArgumentValue(p1);
                __args [2] = new Java.Interop.JniArgumentValue(native_p2);
                __args [3] = new Java.Interop.JniArgumentValue(native_p3);
                __args [4] = new Java.Interop.JniArgumentValue(native_p4);
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                return Android.Runtime.JNIEnv.GetString (__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Releases the four string references. The int argument has nothing to free.
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p3);
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p4);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.brivovo.helper']/class[@name='M1Helper']/method[@name='writeBlock' and count(parameter)=3 and parameter[1][@type='com.brivovo.Settings'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.String']]"
        [global::Android.Runtime.Register("writeBlock", "(Lcom/brivovo/Settings;ILjava/lang/String;)Z", "")]
        public static unsafe bool WriteBlock(global::Com.Brivovo.Settings p0, int p1, string p2)
        {
            // The string reference is created before the try, so the finally block can always
            // delete it.
            IntPtr native_p2 = Android.Runtime.JNIEnv.NewString (p2);
            try
            {
                const string __id = "writeBlock.(Lcom/brivovo/Settings;ILjava/lang/String;)Z";
                Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[3];
                // The Settings handle is passed as it stands, and a null Settings becomes Java
                // null, as in ReadBlock.
                __args [0] = new Java.Interop.JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                __args [1] = new Java.Interop.JniArgumentValue(p1);
                __args [2] = new Java.Interop.JniArgumentValue(native_p2);
                // InvokeBooleanMethod returns a .NET bool directly, because the signature ends in
                // Z. No object reference comes back, so there is nothing to convert or release.
                var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
                return __rm;
            }
            finally
            {
                // The finally block does both kinds of cleanup here: it deletes the string
                // reference it created and keeps the Settings wrapper alive through the call.
                Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
                global::System.GC.KeepAlive(p0);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.brivovo.helper']/class[@name='M1Helper']/field[@name='PWD_TYPE_0A']"
        [global::Android.Runtime.Register("PWD_TYPE_0A")]
        public static string PwdType0a
        {
            // Reads the Java static field PWD_TYPE_0A on every access. A value changed on the Java
            // side is seen on the next read, since nothing is cached here.
            get {
                const string __id = "PWD_TYPE_0A.Ljava/lang/String;";

                var __v = _members.StaticFields.GetObjectValue (__id);
                // Converts the field's String to a .NET string and releases the local reference
                // returned by the field read.
                return Android.Runtime.JNIEnv.GetString (__v.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            // Writes a new String into the Java static field. The change applies to all Java code
            // that reads PWD_TYPE_0A, not just to this wrapper.
            set {
                const string __id = "PWD_TYPE_0A.Ljava/lang/String;";

                IntPtr __value = Android.Runtime.JNIEnv.NewString (value);
                try {
                    // The static field keeps its own reference to the string object. Deleting the
                    // local reference afterwards therefore does not drop the stored value.
                    _members.StaticFields.SetValue (__id, new Java.Interop.JniObjectReference (__value));
                } finally {
                    // Releases the temporary local reference even if setting the field throws.
                    Android.Runtime.JNIEnv.DeleteLocalRef (__value);
                }
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.brivovo.helper']/class[@name='M1Helper']/field[@name='PWD_TYPE_0B']"
        [global::Android.Runtime.Register("PWD_TYPE_0B")]
        public static string PwdType0b
        {
            // Getter for the Java static field PWD_TYPE_0B. It does a fresh JNI field read on each
            // access, with no caching.
            get {
                const string __id = "PWD_TYPE_0B.Ljava/lang/String;";

                var __v = _members.StaticFields.GetObjectValue (__id);
                return Android.Runtime.JNIEnv.GetString (__v.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            // Setter for PWD_TYPE_0B. It creates a Java string, stores it in the static field,
            // then deletes the temporary reference.
            set {
                const string __id = "PWD_TYPE_0B.Ljava/lang/String;";

                IntPtr __value = Android.Runtime.JNIEnv.NewString (value);
                try {
                    _members.StaticFields.SetValue (__id, new Java.Interop.JniObjectReference (__value));
                } finally {
                    Android.Runtime.JNIEnv.DeleteLocalRef (__value);
                }
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.brivovo.helper']/class[@name='M1Helper']/field[@name='_3DES']"
        [global::Android.Runtime.Register("_3DES")]
        public static string _3des
        {
            // Getter for the Java static field _3DES, which the property keeps as _3des. It reads
            // through the same shared member table as every other member.
            get {
                const string __id = "_3DES.Ljava/lang/String;";

                var __v = _members.StaticFields.GetObjectValue (__id);
                return Android.Runtime.JNIEnv.GetString (__v.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            // Replaces the value of _3DES for every Java reader of the field. The temporary string
            // reference is freed in finally.
            set {
                const string __id = "_3DES.Ljava/lang/String;";

                IntPtr __value = Android.Runtime.JNIEnv.NewString (value);
                try {
                    _members.StaticFields.SetValue (__id, new Java.Interop.JniObjectReference (__value));
                } finally {
                    Android.Runtime.JNIEnv.DeleteLocalRef (__value);
                }
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.brivovo.helper']/class[@name='M1Helper']/field[@name='_DUKPT']"
        [global::Android.Runtime.Register("_DUKPT")]
        public static string Dukpt
        {
            // Getter for the Java static field _DUKPT. The leading underscore is dropped in the
            // .NET name Dukpt, but the id still uses the exact Java field name.
            get {
                const string __id = "_DUKPT.Ljava/lang/String;";

                var __v = _members.StaticFields.GetObjectValue (__id);
                return Android.Runtime.JNIEnv.GetString (__v.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            // Setter for _DUKPT. The id must keep the Java spelling with the underscore, or the
            // field lookup fails.
            set {
                const string __id = "_DUKPT.Ljava/lang/String;";

                IntPtr __value = Android.Runtime.JNIEnv.NewString (value);
                try {
                    _members.StaticFields.SetValue (__id, new Java.Interop.JniObjectReference (__value));
                } finally {
                    Android.Runtime.JNIEnv.DeleteLocalRef (__value);
                }
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.brivovo.helper']/class[@name='M1Helper']/field[@name='_PLAINTEXT']"
        [global::Android.Runtime.Register("_PLAINTEXT")]
        public static string Plaintext
        {
            // Getter for the Java static field _PLAINTEXT, exposed under the .NET name Plaintext.
            // Like the other fields, it is read anew on every access.
            get {
                const string __id = "_PLAINTEXT.Ljava/lang/String;";

                var __v = _members.StaticFields.GetObjectValue (__id);
                return Android.Runtime.JNIEnv.GetString (__v.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            // Setter for _PLAINTEXT. It follows the same create, store and delete sequence as the
            // other field setters, so the Java field holds the value after the temporary reference
            // is gone.
            set {
                const string __id = "_PLAINTEXT.Ljava/lang/String;";

                IntPtr __value = Android.Runtime.JNIEnv.NewString (value);
                try {
                    _members.StaticFields.SetValue (__id, new Java.Interop.JniObjectReference (__value));
                } finally {
                    Android.Runtime.JNIEnv.DeleteLocalRef (__value);
                }
            }
        }
    }
}
