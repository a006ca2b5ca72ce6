// Stand-in for the com.lorvatec.sdk.emv SDK (the Java side of 003_Com's Com.Lorvatec bindings):
// the contactless EMV kernel, which reaches the card through its listener's onExchangeApdu.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Host;

namespace CardReaderSdk
{
    /// <summary>The listener class apps extend; it answers nothing of its own.</summary>
    [JavaClass("com/lorvatec/sdk/emv/OnEmvListenerImp", "com/lorvatec/sdk/emv/OnEmvListener")]
    sealed class OnEmvListenerImp : JavaObject { }

    [JavaClass("com/lorvatec/sdk/emv/EmvTermParam")]
    sealed class EmvTermParam : Bean
    {
        /// <summary>Where the kernel's parameter files go: "emv" in the app's home folder.</summary>
        [Java("emvParamFilePath.Ljava/lang/String;")]
        static string EmvParamFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "emv");
    }

    [JavaClass("com/lorvatec/sdk/emv/EmvHandler")]
    sealed class EmvHandler : JavaObject
    {
        static EmvHandler instance;

        readonly List<Bean> apps = new List<Bean>(), capks = new List<Bean>();
        readonly Dictionary<int, string> tags = new Dictionary<int, string>();
        Bean termParam;

        [Java("getInstance.()Lcom/lorvatec/sdk/emv/EmvHandler;")]
        static EmvHandler Instance()
        {
            lock (typeof(EmvHandler)) return instance ?? (instance = (EmvHandler)JavaSide.Create("com/lorvatec/sdk/emv/EmvHandler"));
        }

        [Java("delAllApp.()V")] void DelAllApp() => apps.Clear();
        [Java("delAllCapk.()V")] void DelAllCapk() => capks.Clear();
        [Java("addApp.(Lcom/lorvatec/sdk/emv/EmvApp;)V")] void AddApp(Bean app) => apps.Add(app);
        [Java("addCapk.(Lcom/lorvatec/sdk/emv/EmvCapk;)V")] void AddCapk(Bean capk) => capks.Add(capk);
        [Java("kernelInit.(Lcom/lorvatec/sdk/emv/EmvTermParam;)V")] void KernelInit(Bean param) => termParam = param;

        /// <summary>The EMV steps with the card the listener reaches. Fills the status (0 read),
        /// the card number's first BCD bytes and the track 2 length; 0, or -6 when the card has
        /// none of the loaded applications, -1 when it fails to answer.</summary>
        [Java("emvTrans.(Lcom/lorvatec/sdk/emv/EmvTransParam;Lcom/lorvatec/sdk/emv/OnEmvListener;[B[B[B)I")]
        int EmvTrans(Bean trans, object listener, byte[] status, byte[] pan, byte[] track2Length)
        {
            if (termParam == null) throw new Java.Lang.IllegalStateException("kernelInit first");
            int result = Kernel.Run(apdu => (byte[])JavaSide.Call(listener, "onExchangeApdu", "([B)[B", apdu), "2PAY.SYS.DDF01",
                apps.Select(a => (string)a["Aid"]),
                aids => (int)JavaSide.Call(listener, "onSelApp", "([Ljava/lang/String;)I", aids.ToArray()), () => true, tags);
            if (status != null && status.Length > 0) status[0] = (byte)(result == Kernel.Done ? 0 : 1);
            if (result == Kernel.Done)
            {
                var bcd = Hex.Bytes(tags.TryGetValue(0x5A, out var p) ? p : "");
                if (pan != null) Array.Copy(bcd, pan, Math.Min(bcd.Length, pan.Length));
                if (track2Length != null && track2Length.Length > 0 && tags.TryGetValue(0x57, out var t2)) track2Length[0] = (byte)(t2.Length / 2);
            }
            return result;
        }

        /// <summary>Track 2 as hex ("D" separates number and expiry) and the card number.</summary>
        [Java("getTrack2AndPAN.([Ljava/lang/String;[Ljava/lang/String;)V")]
        void GetTrack2AndPAN(string[] track2, string[] pan)
        {
            tags.TryGetValue(0x57, out var t2);
            if (track2 != null && track2.Length > 0) track2[0] = t2;
            if (pan != null && pan.Length > 0) pan[0] = t2?.Substring(0, t2.IndexOf('D'));
        }
    }
}
