/*
 * Holds a fitting's description and three coefficients, K1, Kinf and Kd. The static FittingList
 * field holds a fixed catalogue of entrance/exit, elbow, tee and valve entries, with null entries
 * separating these groups. Because the list contains nulls, any code that enumerates it has to
 * skip them.
 */
using System;
using System.Collections.Generic;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model.PidElements
{
    /// <summary>
    /// A plain data holder with no behaviour. The catalogue is a public, mutable static list shared
    /// by every user, so any change to it is seen everywhere, and list positions shift when entries
    /// are added or removed.
    /// </summary>
    public class Fitting
    {
        /// <summary>
        /// Leaves Type null and all three coefficients at 0, to be filled through the setters.
        /// </summary>
        public Fitting()
        {

        }
        /// <summary>
        /// Arguments are assigned in the order type, K1, Kinf, Kd, which is the positional order
        /// used by every catalogue entry. For example, ("Entrance",160,0.5,0) gives K1 160, Kinf
        /// 0.5 and Kd 0.
        /// </summary>
        public Fitting(string type, double k1, double kinf, double kd)
        {
            Type = type;
            K1 = k1;
            Kinf = kinf;
            Kd = kd;
        }
        public string Type { get; set; }
        public double K1 { get; set; }
        public double Kinf { get; set; }
        public double Kd { get; set; }
        //https://www.engineeringtoolbox.com/resistance-coefficients-d_263.html
        public static List<Fitting> FittingList = new List<Fitting>()
        {
            new Fitting("Entrance",160,0.5,0),
            new Fitting("Exit/User Defined",    0,1.0,0),
            null,
        new Fitting("Elbow: Standard (R/D=1), screwed",800,0.4,0.40),
        new Fitting("Elbow: Standard (R/D=1), flanged/welded",800,0.25,0.25),
        new Fitting("Elbow: Long-radius (R/D=1.5), all types",800,0.2,0.2),

        //https://www.tlv.com/global/AI/technical-column/steam-pressure-drop-and-fittings.html#:~:text=Angle%20of%20the%20Bends&text=The%2090%C2%B0%20elbow%20above%20creates,of%20elbows%20should%20be%20reduced.
        new Fitting("Elbow: 90 deg. 1 Weld. 90 deg angle",1000,1.15,1.15),
        new Fitting("Elbow: 90 deg. Mitered. 2 Weld. 45 deg angle",800,0.35,0.35),
        new Fitting("Elbow: 90 deg. Mitered. 3 Weld. 30 deg angle",800,0.3,0.3),
        new Fitting("Elbow: 90 deg. Mitered. 4 Weld. 22.5 deg angle",800,0.27,0.27),
        new Fitting("Elbow: 90 deg. Mitered. 5 Weld. 18 deg angle",800,0.25,0.25),

            new Fitting("Elbow: 45 deg. Standard (R/D=1), all types",500,0.2,0.2),
        new Fitting("Elbow: 45 deg. Long radius (R/D=1.5), all types",500,0.15,0.15),
        new Fitting("Elbow: 45 deg. Mitered, 1 Weld, 45 deg angle",500,0.25,0.25),
        new Fitting("Elbow: 45 deg. Mitered, 2 Weld, 22.5 deg angle",500,0.15,0.15),
        new Fitting("Elbow: 180 deg. Standard (R/D=1), screwed",1000,0.6,0.6),
        new Fitting("Elbow: 180 deg. Standard (R/D=1), flanged/welded",1000,0.35,0.35),
        new Fitting("Elbow: 180 deg. Standard (R/D=1.5), all types",1000,0.3,0.3),
            null
            ,
        new Fitting("Tee: Used as elbow. Standard, screwed",500,0.7,0.7),
        new Fitting("Tee: Used as elbow. Long radius, screwed",800,0.4,0.4),
        new Fitting("Tee: Used as elbow. Standard, flanged/welded",800,0.8,0.8),
        new Fitting("Tee: Used as elbow. Stub-in-type branch",1000,1.0,1.0),
        new Fitting("Tee: Run through tee. Screwed",200,0.10,0.10),
        new Fitting("Tee: Run through tee. Flanged/welded",150,0.05,0.05),
        new Fitting("Tee: Run through tee. Stub-in-type branch",100,0,0),
            null,
        new Fitting("Valve: Gate, ball, or plug, full line size, beta = 1",300,0.10,0.10),
        new Fitting("Valve: Gate, ball, or plug, reduced trim, beta = 0.9",500,0.15,0.15),
        new Fitting("Valve: Gate, ball, or plug, reduced trim, beta = 0.8",1000,0.25,0.25),
        new Fitting("Valve: Globe, standard",1000,4,4),
        new Fitting("Valve: Globe, angle or Y-type",1000,2,2),
        new Fitting("Valve: Diaphragm, dam type",1000,2,2),
        new Fitting("Valve: Butterfly",800,0.25,0.25),
        new Fitting("Valve: Check-lift",2000,10,10),
        new Fitting("Valve: Check-swing",1500,1.5,1.5),
        new Fitting("Valve: Check-tilting-disk",1000,0.5,0.5)
        };
    }
}
