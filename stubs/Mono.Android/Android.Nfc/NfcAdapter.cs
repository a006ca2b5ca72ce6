// Stand-in for Android's NfcAdapter and Tag (no Android here): cards come from Android.Host.Hardware.
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.Nfc
{
    public sealed partial class NfcAdapter : Java.Lang.Object
    {
        static readonly NfcAdapter adapter = new NfcAdapter();
        static IReaderCallback reader;

        NfcAdapter() { }

        public static NfcAdapter GetDefaultAdapter(Context context) { return adapter; }

        public bool IsEnabled { get { return true; } }

        public void EnableReaderMode(Activity activity, IReaderCallback callback, NfcReaderFlags flags, Bundle extras)
        {
            reader = callback;
        }

        public void DisableReaderMode(Activity activity)
        {
            reader = null;
        }

        /// <summary>Hands the tag to the reader callback, on the caller's thread (Android's binder
        /// thread); false when no activity is reading.</summary>
        internal static bool Present(Tag tag)
        {
            IReaderCallback callback = reader;
            if (callback == null)
                return false;
            callback.OnTagDiscovered(tag);
            return true;
        }

        public interface IReaderCallback : IJavaObject
        {
            void OnTagDiscovered(Tag tag);
        }
    }

    [Flags]
    public enum NfcReaderFlags
    {
        NfcA = 1,
        NfcB = 2,
        NfcF = 4,
        NfcV = 8,
        SkipNdefCheck = 128,
    }

    public sealed partial class Tag : Java.Lang.Object
    {
        internal readonly Func<byte[], byte[]> Responder;

        internal Tag(Func<byte[], byte[]> responder) { Responder = responder; }
    }
}
