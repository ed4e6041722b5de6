/*
 * Numeric routines for report results: base-10 conversion of a series, trapezoid-rule integration
 * over tabulated points with linear interpolation at the limits, two linear interpolation lookups,
 * and the absolute area of a polygon by the shoelace formula. The array-based traprule and linint
 * expect x sorted ascending and n no larger than the arrays. The List overloads either convert
 * their input and forward it or check it themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace calnoVio.Report.Tools
{
    public static class MathHelper
    {
        /// <summary>
        /// The base-10 logarithm of every value, for charts with a log axis.
        /// </summary>
        public static List<double> ToLog10(this List<double> list)
        {
            // Math.Log10 gives negative infinity for 0 and NaN for negative values, and these pass
            // into the result unchanged.
            return list.Select(Math.Log10).ToList();
        }

        public static double traprule(List<double> xList, List<double> yList, double x1, double x2)
        {
            return traprule(xList.LongCount(), xList.ToArray(), yList.ToArray(), x1, x2);
        }

        /// <summary>
        /// Integrates from the first table point to x2, subtracts the integral from the first point
        /// to x1, and flips the sign when x2 &lt; x1. Example: x {0,1,2}, y {0,1,2}, limits 0.5 and
        /// 1.5: the end values interpolate to 0.5 and 1.5, yintg1 is 0.125, yintg2 is 0.5 + 0.625 =
        /// 1.125, and the result is 1.0. Fewer than two points give 0.
        /// </summary>
        public static double traprule(long n, double[] x, double[] y, double x1_, double x2_)
        {
            long i, np1;
            double xtemp, ytemp, yintg1, yintg2, x1, x2;

            double rev = 1.0;
            double yint = 0.0;
            np1 = n - 1;
            if (n < 2) return yint;

            x1 = x1_;
            x2 = x2_;
            if (x2 < x1)
            {
                //flip since revers integration
                x2 = x1_;
                x1 = x2_;
                rev = -1.0;
            }

            // ytemp and xtemp hold the interpolated y values at x1 and x2, which serve as the
            // heights of the partial trapezoids.
            ytemp = linint(n, x1, x, y);
            xtemp = linint(n, x2, x, y);
            yintg1 = 0.0;
            yintg2 = 0.0;
            i = 0;
            // When x1 lies left of the table, the piece from x1 to x[0] is added directly. Setting
            // i to np1 skips the walk toward x1 and leaves yintg1 at 0.
            if (x1 < x[0])
            {
                yint += (x[0] - x1) * (y[0] + ytemp) / 2.0f;
                i = np1;
            }
            while (i < np1)
            {
                if (x[i + 1] >= x1)
                {
                    yintg1 += (x1 - x[i]) * (ytemp + y[i]) / 2.0f;
                    break;
                }
                yintg1 += (x[i + 1] - x[i]) * (y[i + 1] + y[i]) / 2.0f;
                i += 1;
            }
            // Past the last point the integral keeps going with the trapezoid from x[np1] to x1,
            // and x2 gets the same extension below.
            if (x1 >= x[np1]) yintg1 += (x1 - x[np1]) * (ytemp + y[np1]) / 2.0f;
            for (i = 0; i < np1; i++)
            {
                if (x[i + 1] >= x2)
                {
                    yintg2 += (x2 - x[i]) * (xtemp + y[i]) / 2.0f;
                    break;
                }
                else
                    yintg2 += (x[i + 1] - x[i]) * (y[i + 1] + y[i]) / 2.0f;
            }

            if (x2 >= x[np1])
                yintg2 += (x2 - x[np1]) * (xtemp + y[np1]) / 2.0f;

            yint = (yint + yintg2 - yintg1) * rev;

            return yint;
        }

        /// <summary>
        /// Picks j as the first point with x[j] &gt;= xe, or the last point, and k as the point
        /// before it. For xe at or below x[0], j is 0 and k becomes 1, so the first segment is
        /// extended. Equal x values at j and k give the mean of their y values instead of a
        /// division by zero, and a single point returns y[0].
        /// </summary>
        public static double linint(long n, double xe, double[] x, double[] y)
        {
            long j;
            long nm1 = n - 1;
            double val;

            if (n <= 1)
            {
                val = y[0];
                return val;
            }

            for (j = 0; j < nm1; j++)
            {
                if (xe <= x[j]) break;
            }

            long k = Math.Abs(j - 1);
            if (x[k] != x[j])
            {
                val = y[j] + (xe - x[j]) * (y[k] - y[j]) / (x[k] - x[j]);
            }
            else
            {
                val = (y[j] + y[k]) / 2.0f;
            }

            return val;
        }

        public static double linint(List<double> listx, List<double> listy, double x)
        {
            int n = listx.Count();
            if (listy.Count() != n) throw new ApplicationException("Error with calculating linear interpolation!");
            if (n == 1) return listy[0];
            int j;
            bool found = false;
            // Stops at an exact x match, which is returned directly, or at the first larger x.
            // Example: x {1,2,3}, y {10,20,30} and x 2.5 give j 2, k 1 and the value 25. An x
            // outside the range is clamped to the first or last segment and extrapolated.
            for (j = 0; j < n; j++)
            {
                if (x == listx[j])
                {
                    found = true;
                    break;
                }
                if (x < listx[j]) break;
            }
            if (found)
            {
                return listy[j];
            }

            //create interpolation area
            if (j == 0)
            {
                j = 1;
            }
            else if (j == n)
            {
                j = n - 1;
            }
            int k = j - 1;
            if (listx[k] != listx[j])
            {
                return listy[j] + (x - listx[j]) * (listy[k] - listy[j]) / (listx[k] - listx[j]);
            }
            else
            {
                return (listy[k] + listy[j]) / 2.0f;
            }
        }

        public static double PolygonArea(List<double> polyX, List<double> polyY)
        {
            return PolygonArea(polyX, polyY, polyX.Count);
        }
        public static double PolygonArea(List<double> polyX, List<double> polyY, int npoints)
        {
            double area = 0.0f;
            int j, k;
            int n = npoints;
            //-- note end points will be considered as the same point, if the end points are
            //   the same then we ignore the end point since area does not change.
            if (polyX[0] == polyX[npoints - 1] && polyY[0] == polyY[npoints - 1] && npoints > 1)
            {
                n = npoints - 1;
            }
            // Shoelace sum in which k wraps to 0, so the last vertex pairs with the first. The
            // unit square (0,0),(1,0),(1,1),(0,1) sums to 2 and gives area 1, with or without the
            // first point repeated at the end and in either winding order.
            for (j = 0; j < n; j++)
            {
                k = (j + 1) % n;
                area += polyX[j] * polyY[k];
                area -= polyY[j] * polyX[k];
            }
            area /= 2.0f;
            return (area < 0.0f ? -area : area); /* Return absolute value... */
        }
    }
}
