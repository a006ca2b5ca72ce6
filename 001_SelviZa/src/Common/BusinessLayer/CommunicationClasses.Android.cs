/*
 * Lists the kinds of failure a communication attempt can report, with None at zero meaning no
 * error.
 */
using Android.Bluetooth;
using Android.Widget;
using DORTADOR.A2.CommonLibrary.Utility;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Data.Enum;
using SelviZa.Presentation;

namespace SelviZa.Common.BusinessLayer
{
    public enum CommunicationError
    {
        None = 0,
        Connection = 1,
        IP = 2,
        Password = 3,
    }
}
