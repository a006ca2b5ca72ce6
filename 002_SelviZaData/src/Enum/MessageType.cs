/*
 * Message delivery channels with Description display text. The values jump from 5 to 9. The
 * three-letter names share their values and descriptions with SMS, Voice, FAX and EMail.
 */
using System.ComponentModel;

namespace SelviZa.Data.Enum
{
    public enum MessageType
    {
        [Description("None")]
        None = 0,
        [Description("SMS")]
        SMS = 1,
        [Description("Voice")]
        Voice = 2,
        [Description("Fax")]
        FAX = 3,
        [Description("EMail")]
        EMail = 4,
        [Description("FreeEMail")]
        FreeEMail = 5,
        [Description("AudioFile")]
        AudioFile = 9,
        [Description("Custom")]
        Custom = 10,
        /// <summary>
        /// Because the value is shared, parsing "SMT" gives the same value as SMS.
        /// </summary>
        [Description("SMS")]
        SMT = SMS,
        [Description("Voice")]
        AVT = Voice,
        [Description("Fax")]
        FXT = FAX,
        [Description("EMail")]
        EMT = EMail
    }
}
