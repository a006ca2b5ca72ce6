// Stand-in for Android.Runtime.JNINativeWrapper (no Java VM here): Java calls the connector
// delegate straight (Android.Host/JavaSide.cs), so no exception wrapper is needed.
using System;

namespace Android.Runtime
{
    public static class JNINativeWrapper
    {
        public static Delegate CreateDelegate(Delegate dlg)
        {
            if (dlg == null) throw new ArgumentNullException(nameof(dlg));
            return dlg;
        }
    }
}
