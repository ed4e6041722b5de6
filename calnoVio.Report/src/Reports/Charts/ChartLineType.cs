/*
 * Chart line styles: polyline or Bezier, each with or without knots.
 */
namespace calnoVio.Report.Reports.Charts
{
    public enum ChartLineType
    {
        PolylineType,
        BezierType,
        PolylineKnotsType,
        BezierKnotsType
    }
}
