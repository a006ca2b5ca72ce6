using SelviZa.BusinessLayer;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utility;
using SelviZa.Data;
using SelviZa.Data.Enum;
using SelviZa.Data.Interface;
using SelviZa.Data.Objects;
using SelviZa.Data.Objects.Collection;
using SelviZa.Data.Utility;
using SelviZa.Data.Utility.Base;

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
