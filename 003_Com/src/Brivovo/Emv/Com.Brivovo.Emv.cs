/*
 * Wraps a Java object of class com/brivovo/emv/Apdu_Resp so that C# code can create one and can
 * read or change its short length, its two signed byte values and its byte payload. Every C#
 * member forwards through the shared _members table to the Java method named by its signature
 * string. The Java object holds the state, and the C# object holds only the handle. The static n_
 * methods and the Get...Handler methods carry calls the other way: when Java calls one of these
 * methods on an object made from a C# subclass, they route the call to the C# override. Byte
 * arrays cross the boundary as copies in both directions.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Brivovo.Emv
{
    /// <summary>
    /// Minimal binding for Com.Brivovo.Emv.Apdu_Resp
    /// </summary>
    [Register("com/brivovo/emv/Apdu_Resp", DoNotGenerateAcw = true)]
    public class Apdu_Resp : Java.Lang.Object
    {
        /// <summary>
        /// Handle of the Java class itself, not of any instance, looked up through _members.
        /// </summary>
        internal static IntPtr class_ref { get { return _members.JniPeerType.PeerReference.Handle; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// Together with ThresholdType, this tells the Java.Lang.Object base which Java class and
        /// which C# type this wrapper binds to.
        /// </summary>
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
        /// Wraps a Java reference that already exists instead of creating a Java object; transfer
        /// decides whether this wrapper takes over that reference and later releases it.
        /// </summary>
        protected Apdu_Resp(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "()V", "")]
        public unsafe Apdu_Resp() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A Java peer already exists, for example when Java created the object and the runtime
            // is building its C# side, so a second Java object must not be made.
            if (Handle != IntPtr.Zero)
            {
                return;
            }

            // GetType() is passed so that a C# subclass gets its own matching Java class instead
            // of plain Apdu_Resp. SetHandle stores the new reference before FinishCreateInstance
            // runs the Java constructor, so the object already has its handle while that
            // constructor runs.
            var __h = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
            SetHandle(__h.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        /// <summary>
        /// The Java signature (S[BBB)V means short, byte[], byte, byte. Java bytes are signed, so
        /// p2 and p3 are sbyte: to pass 0x90 you write unchecked((sbyte)0x90), which is -112.
        /// </summary>
        [Register(".ctor", "(S[BBB)V", "")]
        public unsafe Apdu_Resp(short p0, byte[] p1, sbyte p2, sbyte p3) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
            {
                return;
            }

            // The managed array is copied into a new Java array, and the Java constructor receives
            // that copy rather than p1.
            IntPtr native_p1 = JNIEnv.NewArray(p1);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue[4];
                __args[0] = new JniArgumentValue(p0);
                __args[1] = new JniArgumentValue(native_p1);
                __args[2] = new JniArgumentValue(p2);
                __args[3] = new JniArgumentValue(p3);
                var __h = _members.InstanceMethods.StartCreateInstance("(S[BBB)V", GetType(), __args);
                SetHandle(__h.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance("(S[BBB)V", this, __args);
            }
            finally {
                // After the constructor returns or throws, the contents of the Java copy are
                // written back into p1 and the local reference is released. When p1 is null,
                // neither step runs.
                if (p1 != null) {
                    JNIEnv.CopyArray(native_p1, p1);
                    JNIEnv.DeleteLocalRef(native_p1);
                }
                // Keeps p1 reachable until the copy-back has finished.
                GC.KeepAlive(p1);
            }
        }

        /// <summary>
        /// Cached delegate handed to the runtime when Java's getLenOut is bound to a C# override.
        /// It is created on the first request and reused after that; the other cb_ fields follow
        /// the same pattern.
        /// </summary>
        static Delegate cb_getLenOut;
        static Delegate GetGetLenOutHandler()
        {
            if (cb_getLenOut == null)
                cb_getLenOut = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_S)n_GetLenOut);
            return cb_getLenOut;
        }

        /// <summary>
        /// Entry point for calls from Java. It finds the C# wrapper for the Java object without
        /// taking over its reference, then reads LenOut, which may be overridden.
        /// </summary>
        static short n_GetLenOut(IntPtr jnienv, IntPtr native__this)
        {
            return Java.Lang.Object.GetObject<Apdu_Resp>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).LenOut;
        }

        static Delegate cb_setLenOut_S;
        static Delegate GetSetLenOut_SHandler()
        {
            if (cb_setLenOut_S == null)
                cb_setLenOut_S = JNINativeWrapper.CreateDelegate((_JniMarshal_PPS_V)n_SetLenOut_S);
            return cb_setLenOut_S;
        }

        static void n_SetLenOut_S(IntPtr jnienv, IntPtr native__this, short p0)
        {
            Java.Lang.Object.GetObject<Apdu_Resp>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).LenOut = p0;
        }

        /// <summary>
        /// Java short, range -32768 to 32767. Every get and every set is a separate JNI call, so
        /// nothing is cached on the C# side.
        /// </summary>
        public virtual unsafe short LenOut
        {
            [Register("getLenOut", "()S", "GetGetLenOutHandler")]
            get
            {
                return _members.InstanceMethods.InvokeVirtualInt16Method("getLenOut.()S", this, null);
            }
            [Register("setLenOut", "(S)V", "GetSetLenOut_SHandler")]
            set
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeVirtualVoidMethod("setLenOut.(S)V", this, __args);
            }
        }

        static Delegate cb_getSWA;
        static Delegate GetGetSWAHandler()
        {
            if (cb_getSWA == null)
                cb_getSWA = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_B)n_GetSWA);
            return cb_getSWA;
        }

        static sbyte n_GetSWA(IntPtr jnienv, IntPtr native__this)
        {
            return Java.Lang.Object.GetObject<Apdu_Resp>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SWA;
        }

        static Delegate cb_setSWA_B;
        static Delegate GetSetSWA_BHandler()
        {
            if (cb_setSWA_B == null)
                cb_setSWA_B = JNINativeWrapper.CreateDelegate((_JniMarshal_PPB_V)n_SetSWA_B);
            return cb_setSWA_B;
        }

        static void n_SetSWA_B(IntPtr jnienv, IntPtr native__this, sbyte p0)
        {
            Java.Lang.Object.GetObject<Apdu_Resp>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SWA = p0;
        }

        /// <summary>
        /// A signed Java byte. A stored 0xFF reads back as -1, so cast with (byte)SWA when you need
        /// the unsigned value 255.
        /// </summary>
        public virtual unsafe sbyte SWA
        {
            [Register("getSWA", "()B", "GetGetSWAHandler")]
            get
            {
                return _members.InstanceMethods.InvokeVirtualSByteMethod("getSWA.()B", this, null);
            }
            [Register("setSWA", "(B)V", "GetSetSWA_BHandler")]
            set
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeVirtualVoidMethod("setSWA.(B)V", this, __args);
            }
        }

        static Delegate cb_getSWB;
        static Delegate GetGetSWBHandler()
        {
            if (cb_getSWB == null)
                cb_getSWB = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_B)n_GetSWB);
            return cb_getSWB;
        }

        static sbyte n_GetSWB(IntPtr jnienv, IntPtr native__this)
        {
            return Java.Lang.Object.GetObject<Apdu_Resp>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SWB;
        }

        static Delegate cb_setSWB_B;
        static Delegate GetSetSWB_BHandler()
        {
            if (cb_setSWB_B == null)
                cb_setSWB_B = JNINativeWrapper.CreateDelegate((_JniMarshal_PPB_V)n_SetSWB_B);
            return cb_setSWB_B;
        }

        static void n_SetSWB_B(IntPtr jnienv, IntPtr native__this, sbyte p0)
        {
            Java.Lang.Object.GetObject<Apdu_Resp>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SWB = p0;
        }

        /// <summary>
        /// Uses the same signed handling as SWA. SWA and SWB are read by separate calls, so reading
        /// both takes two JNI round trips.
        /// </summary>
        public virtual unsafe sbyte SWB
        {
            [Register("getSWB", "()B", "GetGetSWBHandler")]
            get
            {
                return _members.InstanceMethods.InvokeVirtualSByteMethod("getSWB.()B", this, null);
            }
            [Register("setSWB", "(B)V", "GetSetSWB_BHandler")]
            set
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeVirtualVoidMethod("setSWB.(B)V", this, __args);
            }
        }

        static Delegate cb_getDataOut;
        static Delegate GetGetDataOutHandler()
        {
            if (cb_getDataOut == null)
                cb_getDataOut = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_GetDataOut);
            return cb_getDataOut;
        }

        /// <summary>
        /// Builds a new Java array from the override's managed result and returns it to the Java
        /// caller.
        /// </summary>
        static IntPtr n_GetDataOut(IntPtr jnienv, IntPtr native__this)
        {
            return JNIEnv.NewArray(Java.Lang.Object.GetObject<Apdu_Resp>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetDataOut());
        }

        [Register("getDataOut", "()[B", "GetGetDataOutHandler")]
        public virtual unsafe byte[] GetDataOut()
        {
            // The Java result is copied into a new managed array and its local reference is
            // released. Editing the returned array therefore changes nothing on the Java side
            // until the array is passed to SetDataOut.
            return (byte[]) JNIEnv.GetArray(_members.InstanceMethods.InvokeVirtualObjectMethod("getDataOut.()[B", this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof(byte));
        }

        static Delegate cb_setDataOut_arrayB;
        static Delegate GetSetDataOut_arrayBHandler()
        {
            if (cb_setDataOut_arrayB == null)
                cb_setDataOut_arrayB = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_V)n_SetDataOut_arrayB);
            return cb_setDataOut_arrayB;
        }

        static void n_SetDataOut_arrayB(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            // DoNotTransfer is used here because the Java caller still owns both references.
            var __this = Java.Lang.Object.GetObject<Apdu_Resp>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            byte[] p0 = (byte[]) JNIEnv.GetArray(native_p0, JniHandleOwnership.DoNotTransfer, typeof(byte));
            __this.SetDataOut(p0);
            // Writes any edits the override made to p0 back into the caller's Java array, so
            // in-place changes are visible to Java.
            if (p0 != null) {
                JNIEnv.CopyArray(p0, native_p0);
            }
        }

        [Register("setDataOut", "([B)V", "GetSetDataOut_arrayBHandler")]
        public virtual unsafe void SetDataOut(byte[] p0)
        {
            // Follows the same copy-in, copy-back pattern as the array constructor: Java receives
            // a copy of p0, and after the call that copy's contents are written back into p0.
            IntPtr native_p0 = JNIEnv.NewArray(p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_p0);
                _members.InstanceMethods.InvokeVirtualVoidMethod("setDataOut.([B)V", this, __args);
            }
            finally {
                if (p0 != null) {
                    JNIEnv.CopyArray(native_p0, p0);
                    JNIEnv.DeleteLocalRef(native_p0);
                }
                GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// Shared by every instance. It names the Java class and the C# type that each method and
        /// field lookup above resolves against.
        /// </summary>
        static readonly Java.Interop.JniPeerMembers _members = new Android.Runtime.XAPeerMembers("com/brivovo/emv/Apdu_Resp", typeof(Apdu_Resp));
    }
}
