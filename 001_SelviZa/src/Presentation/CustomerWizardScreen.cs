/*
 * Numbers the screens of the customer wizard from Name at 0 to LegalName at 12 without gaps; it is
 * internal, so only this assembly sees it.
 */
using Android.Content;
using FluentFTP;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Data;
using Android.Database;
using ICSharpCode.SharpZipLib.Zip;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;
using Renci.SshNet;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace SelviZa.Presentation
{
    internal enum CustomerWizardScreen
    {
        Name = 0,
        Address = 1,
        City = 2,
        State = 3,
        ZIP = 4,
        PhoneNumber = 5,
        EmailAddress = 6,
        CellPhone = 7,
        Contact = 8,
        WorkPhone = 9,
        Fax = 10,
        Extra = 11,
        LegalName = 12
    }
}
