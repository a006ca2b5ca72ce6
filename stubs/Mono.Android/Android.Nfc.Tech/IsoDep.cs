// Stand-in for Android's IsoDep (no Android here): APDUs go to the host's card responder.
namespace Android.Nfc.Tech
{
    public sealed partial class IsoDep : Java.Lang.Object
    {
        readonly Tag tag;

        IsoDep(Tag tag) { this.tag = tag; }

        public static IsoDep Get(Tag tag) { return tag == null ? null : new IsoDep(tag); }

        public void Connect() { }

        public byte[] Transceive(byte[] data)
        {
            byte[] reply = tag.Responder(data);
            if (reply == null)
                throw new Java.IO.IOException("Transceive failed");
            return reply;
        }
    }
}
