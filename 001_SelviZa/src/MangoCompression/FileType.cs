/*
 * Lists document file kinds from PDF to TXT with None at -1; the using alias gives the AdvComms
 * encryption class the short name Symetric.
 */
using Android.Content;
using Android.Database;
using Android.Support.V4.Content;
using MangoMappingCommon.Utility;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.Utilities;
using SelviZa.Data;
using SelviZa.Data.Enum;
using SelviZa.Data.Interface;
using SelviZa.Presentation;
using SelviZa.Utilities;
using ICSharpCode.SharpZipLib.Zip;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Content.Res;
using Android.Text;
using DORTADOR.A2.CommonLibrary.Utility;
using Symetric = AdvComms.SymetricEncryption;

namespace MangoCompression
{
    public enum FileType
    {
        None = -1,
        /// <summary>
        /// PDF is 0, so an unset FileType means PDF, not None.
        /// </summary>
        PDF = 0,
        HTML = 1,
        XLS = 2,
        XLSX = 3,
        DOC = 4,
        TXT = 5,
    }
}
