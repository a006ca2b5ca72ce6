/*
 * Names the mobile forms: morning and afternoon load, route input and Axon, numbered 0 to 3.
 */
using System.Xml.Serialization;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data;
using SelviZa.Data.Interface;

namespace SelviZa.Common.DataLayer.Utility
{
    public enum MangoMobileForm
    {
        MorningLoad = 0,
        AfternoonLoad = 1,
        RouteInput = 2,
        Axon = 3,
    }
}
