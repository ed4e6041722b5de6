/*
 * Describes a piping element. Its properties come in two parallel sets, one ending in i and one in
 * o, each holding size text, schedule text, diameters, area and wall thickness. Alongside these
 * sit length, angle, roughness, a list of fitting counts and a minimum flow area.
 */
using calnoVio.ioUnit;
using System.Collections.Generic;

namespace calnoVio.Report.Model.PidElements
{
    public interface IPipingElement
    {
        string Name { get; }
        string Type { get; }
        int Edit { get; }
        string Npsi { get; }
        string Schdi { get; }
        double IDi { get; }
        double ODi { get; }
        double Areai { get; }
        double WallThicknessi { get; }
        string Npso { get; }
        string Schdo { get; }
        double IDo { get; }
        double ODo { get; }
        double Areao { get; }
        double WallThicknesso { get; }
        Quantity Length { get; }
        double Angle { get; }
        Quantity Roughness { get; }
        List<double> NumberOfFittings { get; }
        double MinFlowArea { get; }
    }
}
