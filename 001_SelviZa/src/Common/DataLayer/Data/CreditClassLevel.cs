/*
 * Credit class levels run from 1 to 7, so the default 0 is unnamed; Current is an alias of None
 * and Over120 an alias of Other.
 */
using SelviZa.BusinessLayer;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data;
using SelviZa.Data.Enum;
using SelviZa.Data.Interface;

namespace SelviZa.Common.DataLayer.Data
{
    public enum CreditClassLevel
    {
        None = 1,
        Level2 = 2,
        Level3 = 3,
        Level4 = 4,
        Level5 = 5,
        Level6 = 6,
        Other = 7,
        Current = None,
        Over120 = Other
    }
}
