/*
 * Decides whether a checker's load count agrees with the driver's, for both full and broken
 * quantities.
 */
using SelviZa.Common.DataLayer.Data;
using System;
using static SelviZa.Common.DataLayer.Utility.DataAccess;


namespace SelviZa.Common.BusinessLayer
{
    public class Load
    {
        public bool VerifyValues(Decimal checkerQty, Decimal driverQty, Decimal checkerBrokenQty, Decimal driverBrokenQty)
        {
            // A zero variance setting demands exact equality of both pairs.
            if (HandheldClassSettings.LoadVerificationVariancePercentage == 0)
            {
                return (checkerQty == driverQty && checkerBrokenQty == driverBrokenQty);
            }
            else
            {
                Decimal checkerVariance = checkerQty - driverQty;
                Decimal checkerBrokenVariance = checkerBrokenQty - driverBrokenQty;

                if (checkerVariance < 0) checkerVariance *= -1;
                if (checkerBrokenVariance < 0) checkerBrokenVariance *= -1;

                // The allowed difference is the percentage applied to the checker's quantity. With
                // 5 percent and a checker count of 200, a driver count of 192 passes (8 ≤ 10) and
                // 189 fails (11 > 10). A checker quantity of zero allows only an exact match.
                Boolean checkerVariantQty = ((Decimal)HandheldClassSettings.LoadVerificationVariancePercentage / 100M) * checkerQty >= checkerVariance;
                Boolean checkerVariantBrokenQty = ((Decimal)HandheldClassSettings.LoadVerificationVariancePercentage / 100M) * checkerBrokenQty >= checkerBrokenVariance;

                return checkerVariantQty && checkerVariantBrokenQty;
            }
        }
    }
}
