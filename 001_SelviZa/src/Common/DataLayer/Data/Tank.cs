/*
 * Stores tank shapes and dimensions and computes the volume between two depth readings. GetVolume
 * finds the tank by code, checks the readings, subtracts the cubic units at the bottom reading
 * from those at the top, and converts the difference by the tank's unit setting.
 * CalculateCubicUnits picks a formula by Type and calls CalculateEllipseCubicUnits for the curved
 * shapes.
 */
using SelviZa.Common.DataLayer.Utility;
using SQLite;
using System;
using SelviZa.BusinessLayer.Interface;

namespace SelviZa.Common.DataLayer.Data
{
    public class Tank : IData
    {
        #region Public Members

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public string Code { get; set; }
        public string Description { get; set; }
        public int Type { get; set; }
        public int Orientation { get; set; }
        public decimal Height { get; set; }
        public decimal Width { get; set; }
        public decimal Length { get; set; }
        public int UnitOfMeasurement { get; set; }
        #endregion Public Members

        #region Implementation

        /// <summary>
        /// Returns negative codes instead of throwing, with checks in this order: -1 when no tank
        /// has the code, -2 when top is below bottom, -3 when top exceeds Height, -4 when bottom
        /// exceeds Height. Example: readings of 30 and 10 on a rectangular tank of length 100 and
        /// width 40 give 120000 - 40000 = 80000 before the unit step.
        /// </summary>
        internal static decimal GetVolume(string tankCode, decimal top, decimal bottom)
        {
            decimal returnValue = 0.0M;
            Tank tank = DataAccess.Database.Find<Tank>(find => find.Code == tankCode);
            if (tank != null)
            {
                if (top < bottom)
                    return -2.0M;
                else if (top > tank.Height)
                    return -3.0M;
                else if (bottom > tank.Height)
                    return -4.0M;

                returnValue = CalculateCubicUnits(tank, top) - CalculateCubicUnits(tank, bottom);

                if (tank.UnitOfMeasurement == 1)
                {
                    //imperial
                    returnValue = returnValue / 231;
                }
                else
                {
                    returnValue = returnValue * 1000;
                }
            }
            else
                return -1.0M;
            return returnValue;
        }

        /// <summary>
        /// Returns 0 for a Type with no case. Each result is rounded to two places, with midpoints
        /// rounded away from zero, so GetVolume subtracts two values that were rounded separately.
        /// </summary>
        internal static decimal CalculateCubicUnits(Tank tank, decimal measurement)
        {
            double pi = 3.141592653589793;     //Pi constant
            double retval = 0.0;
            double value = Convert.ToDouble(measurement);

            switch (tank.Type)
            {
                case 1:     //rectangular
                    retval = Convert.ToDouble(tank.Length) * Convert.ToDouble(tank.Width) * value;
                    break;

                // Writes into the tank object it was given: orientation 1 copies Height into
                // Width, and any other orientation copies Width into Length. GetVolume passes the
                // same instance to both calls, so the second call sees the adjusted dimension.
                case 2:     //horizontal ellipse
                    if (tank.Orientation == 1)   //Horizontal
                        tank.Width = tank.Height;
                    else
                        tank.Length = tank.Width;

                    retval = CalculateEllipseCubicUnits(Convert.ToDouble(tank.Height), Convert.ToDouble(tank.Width), Convert.ToDouble(tank.Length), value, tank.Orientation);
                    break;

                case 3:     //vertical ellipse
                    retval = CalculateEllipseCubicUnits(Convert.ToDouble(tank.Height), Convert.ToDouble(tank.Width), Convert.ToDouble(tank.Length), value, tank.Orientation);
                    break;

                case 4:     //spherical
                    // Spherical cap volume pi*h^2*(3R - h)/3 with R = Height/2; at h = Height it
                    // gives pi*Height^3/6, the full sphere, and at h = 0 it gives 0.
                    retval = pi * Math.Pow(value, 2) * (((3 * (Convert.ToDouble(tank.Height))) / 2) - value) / 3;
                    break;

                case 5:     //horizontal capsule
                    // A straight slab of Length by (Width - 22) filled to the reading's depth,
                    // plus a horizontal elliptic section of width 22 over the same height and
                    // depth.
                    if (tank.Orientation == 1)   //horizontal
                    {
                        double r1 = Convert.ToDouble(tank.Width);
                        double r2 = 22.0;
                        double difference = r1 - r2;
                        double length_x_difference = Convert.ToDouble(tank.Length) * value * difference;
                        double default_piz = CalculateEllipseCubicUnits(Convert.ToDouble(tank.Height), r2, Convert.ToDouble(tank.Length), value, 1);
                        retval = length_x_difference + default_piz;

                    }
                    else
                    {
                        // Splits the depth into three bands: up to 6 at the lower end, the
                        // straight middle, and anything above Height - 6 at the upper end. Example
                        // with Height 60 and a reading of 58: h1 = 6, hCyl = 48 (capped at Height
                        // - 12), and h2 = 4.
                        double a1 = 40.0;
                        double wb1 = 32.25;
                        double h1 = value > 6 ? 6 : value;
                        double hCyl = value > 6 ? (value > Convert.ToDouble(tank.Height) - 6 ? Convert.ToDouble(tank.Height) - 12 : value - 6) : 0;

                        double h2 = value > (Convert.ToDouble(tank.Height) - 6) ? value - (Convert.ToDouble(tank.Height) - 6) : 0;

                        double cube1 = 0;
                        double cylinder = 0;
                        double cube2 = 0;

                        if (h1 > 0)
                        {
                            cube1 = CalculateEllipseCubicUnits(a1, wb1, Convert.ToDouble(tank.Length), h1, 1);
                        }

                        if (hCyl > 0)
                        {
                            cylinder = hCyl * Convert.ToDouble(tank.Length) * Convert.ToDouble(tank.Width);
                        }

                        if (h2 > 0)
                        {
                            cube2 = (CalculateEllipseCubicUnits(a1, wb1, Convert.ToDouble(tank.Length), a1 - 6 + h2, 1) -
                            CalculateEllipseCubicUnits(a1, wb1, Convert.ToDouble(tank.Length), a1 - 6, 1));
                        }

                        retval = cube1 + cylinder + cube2;
                    }
                    break;
            }

            //round two decimal places
            retval = Math.Round(retval, 2, MidpointRounding.AwayFromZero);

            return Convert.ToDecimal(retval);
        }

        /// <summary>
        /// Orientation 1 fills an elliptic cylinder lying on its side, with semi-axes a = height/2
        /// and b = width/2, to depth d: L*a*b*(asin(d/a - 1) + (d/a - 1)*sqrt(2d/a - d^2/a^2) +
        /// pi/2). This is 0 at d = 0 and pi*a*b*L at d = height; d must stay within 0..height for
        /// Asin and Sqrt to be defined. Any other orientation multiplies the upright ellipse area
        /// by the depth.
        /// </summary>
        internal static double CalculateEllipseCubicUnits(double height, double width, double length, double depth, int orientation)
        {
            double pi = 3.141592653589793;     //Pi constant
            double retval = 0.0;

            if (orientation == 1)    //horizontal
            {
                retval = (length * (height / 2) * (width / 2) * Math.Asin((depth / (height / 2)) - 1)) +
                        (length * (height / 2) * (width / 2) * ((depth / (height / 2)) - 1) *
                       Math.Sqrt((2 * (depth / (height / 2))) - (Math.Pow(depth, 2) / Math.Pow(height / 2, 2)))) +
                       (length * (height / 2) * (width / 2) * (pi / 2));
            }
            else
            {
                retval = pi * (length / 2) * (width / 2) * depth;
            }

            return retval;
        }
        #endregion Implementation
    }
}
