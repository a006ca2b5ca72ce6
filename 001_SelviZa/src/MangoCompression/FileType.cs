using Android.Content;
using Android.Database;
using Android.Support.V4.Content;
using MangoMappingCommon.Utility;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.BusinessLayer.Data;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Objects;
using SelviZa.Common.Utilities;
using SelviZa.Common.Utility;
using SelviZa.Data;
using SelviZa.Data.Enum;
using SelviZa.Data.Interface;
using SelviZa.Data.Objects.Class;
using SelviZa.Data.Objects.Collection;
using SelviZa.Data.Utility;
using SelviZa.Data.Utility.Base;
using SelviZa.Presentation;
using SelviZa.Presentation.Adapter;
using SelviZa.Utilities;
using MangoStaticData.StaticContent.Enum;
using ICSharpCode.SharpZipLib.Zip;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Content.Res;
using Android.Text;
using DORTADOR.A2.CommonLibrary.Utility;
using SelviZa.Data.Objects;
using Symetric = AdvComms.SymetricEncryption;

namespace MangoCompression
{
    public enum FileType
    {
        None = -1,
        PDF = 0,
        HTML = 1,
        XLS = 2,
        XLSX = 3,
        DOC = 4,
        TXT = 5,
    }
}
