/*
 * Formats a report section for a fragment scenario under the "hazards" unit system. Quantity
 * inputs are bound by ScQuantity attributes with UnitType codes, and the angle, shape and burst
 * flag are bound by ScAttribute. Assigning fragShape also sets the shape text and drag coefficient
 * that the section prints. WireSection switches the unit system, formats every input into
 * placeholders, and reports only the last entry of the distance list. It then calls WireDict
 * followed by WireObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using calnoVio.Report.Model.Methods;
using calnoVio.Report.Tools;
using calnoVio.ScObj.Attributes;
using System.Windows.Documents;
using calnoVio.ioUnit;
using calnoVio.ScObj;

namespace calnoVio.Report.Model.Others
{
    /// <summary>
    /// Property values come from attribute binding, except fragDragCoeff and fragShapeText, which
    /// are derived from the shape code.
    /// </summary>
    public class FragmentTrajectory : SimpleCalcObject
    {
        const string modelUnitSystem = "hazards";

        public FragmentTrajectory(string name) : base(name)
        {

        }
        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }
        public override string Key => "scenario.missile";

        private Quantity _fluidPres;
        /// <summary>
        /// A backing field holds the pressure, but the property behaves the same as an
        /// auto-property.
        /// </summary>
        [ScQuantity("scenario.missile.i.P", false, IsFull = true, UnitType = 8)]
        public Quantity fluidPres { get { return _fluidPres; } set { _fluidPres = value; } }

        [ScQuantity("scenario.missile.i.A", false, IsFull = true, UnitType = 0)]
        public Quantity fragSurface { get; set; }

        [ScQuantity("scenario.missile.i.D", false, IsFull = true, UnitType = 5)]
        public Quantity fragDiameter { get; set; }

        [ScQuantity("scenario.missile.i.rho", false, IsFull = true, UnitType = 1)]
        public Quantity fragDensity { get; set; }

        [ScQuantity("scenario.missile.i.M", false, IsFull = true, UnitType = 6)]
        public Quantity fragMass { get; set; }

        [ScQuantity("scenario.missile.i.ui", false, IsFull = true, UnitType = 11)]
        public Quantity fragInitVelocity { get; set; }

        [ScQuantity("scenario.missile.i.z", false, IsFull = true, UnitType = 5)]
        public Quantity fragInitialElevation {get;set;}

        int _fragInitialAngle;

        [ScAttribute("angle", false, true)]
        public int fragInitialAngle {
            get { return _fragInitialAngle; }
            set { _fragInitialAngle = value; }
        }

        int _fragShape;
        public string fragShapeText;

        /// <summary>
        /// The setter ties two values to the shape code. Assigning 1 (Sphere) sets the text
        /// "Sphere" and the drag coefficient 0.47. An integer outside 0 to 8 falls into the default
        /// case, which leaves the previous text and coefficient in place. If no known shape is ever
        /// assigned, the text stays null and the coefficient stays 0.
        /// </summary>
        [ScAttribute("Cdi", false, true)]
        public int fragShape { 
            get { return _fragShape; }
            set
            {
                _fragShape = value;
                // The case order in this switch does not matter, because each case is matched by
                // the enum's integer value.
                switch (_fragShape)
                {
                    default:
                        break;
                    case (int)FragmentShape.RightCirlularCylinder:
                        fragShapeText = "Right Circular Cylinder (long rod), slide on";
                        fragDragCoeff = 1.2;
                        break;
                    case (int)FragmentShape.Sphere:
                        fragShapeText = "Sphere";
                        fragDragCoeff = 0.47;
                        break;
                    case (int)FragmentShape.Rod:
                        fragShapeText = "Rod, end-on";
                        fragDragCoeff = 0.82;
                        break;
                    case (int)FragmentShape.Disk:
                        fragShapeText = "Disk, face-on";
                        fragDragCoeff = 1.17;
                        break;
                    case (int)FragmentShape.Cube:
                        fragShapeText = "Cube, face-on";
                        fragDragCoeff = 1.05;
                        break;
                    case (int)FragmentShape.CubeEdgeOn:
                        fragShapeText = "Cube, edge-on";
                        fragDragCoeff = 0.80;
                        break;
                    case (int)FragmentShape.LongRectangularMemberFaceOn:
                        fragShapeText = "Long Rectangular Member, face on";
                        fragDragCoeff = 2.05;
                        break;
                    case (int)FragmentShape.LongRectangularMemberEdgeOn:
                        fragShapeText = "Long Rectangular Member, edge on";
                        fragDragCoeff = 1.55;
                        break;
                    case (int)FragmentShape.NarrowStrip:
                        fragShapeText = "Narrow Strip, face on";
                        fragDragCoeff = 1.98;
                        break;
                }
            }
        }

        [ScAttribute("Eui", false, true)]
        public bool vesselBurst { get; set; }

        /// <summary>
        /// Not bound by an attribute. Because fragShape overwrites this value whenever a known
        /// shape is assigned, a value set directly here survives only if it is set after the shape.
        /// </summary>
        public double fragDragCoeff { get; set; }
        public int fragInitialVelocity { get; set; }

        private List<Quantity> _fragDistanceList;

        /// <summary>
        /// WireSection reads only the last element of this list. If the list is empty, the index
        /// becomes -1 and WireSection throws, and a null list also throws.
        /// </summary>
        [ScQuantityList("X", true, UnitType = 5)]
        public List<Quantity> fragDistanceList { get { return _fragDistanceList; } set { _fragDistanceList = value; } }

        #region implementation

        /// <summary>
        /// All three inherited members throw on get and on set for this model.
        /// </summary>
        public override Quantity RequiredArea { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override DivQuantity ReliefRate { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override double Coeff { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

        #endregion


        public override string GetDocName()
        {
            return "FragmentTrajectorySection";
        }

        public override void WireSection(Section sec)
        {
            // The unit system must be set before any value is formatted, so that quantities render
            // in the "hazards" system.
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;

            Dictionary<string, string> dict = new Dictionary<string, string>();

            // "#0.000" gives three decimals without group separators.
            dict.Add("@FluidPressure", fluidPres.ToString("#0.000"));
            dict.Add("@FragmentTotalSurfaceArea", fragSurface.ToString("#0.000"));
            dict.Add("@FragmentDia", fragDiameter.ToString("#0.000"));
            dict.Add("@FragmentDensity", fragDensity.ToString("#0.000"));
            dict.Add("@FragmentMass", fragMass.ToString("#0.000"));
            dict.Add("@FragmentInitialVelocity", fragInitVelocity.ToString("#0.000"));
            dict.Add("@FragmentInitialElevation", fragInitialElevation.ToString("#0.000"));
            // The angle is an int, so 45 becomes "45.000 " (the format ends in a space) and then
            // "45.000 degrees".
            dict.Add("@FragmentInitialReleaseAngle", fragInitialAngle.ToString("#0.000 ") + "degrees");
            // bool.ToString gives "True" or "False".
            dict.Add("@EstimateFromVesselBurst", vesselBurst.ToString());
            // Default double formatting is used, so 0.47 prints as "0.47" rather than with a fixed
            // number of decimals.
            dict.Add("@DragCoefficient", fragDragCoeff.ToString());
            // Only the final distance is reported, at index Count - 1.
            dict.Add("@Distance", fragDistanceList[fragDistanceList.Count() - 1].ToString("#0.000 "));
            dict.Add("@FragmentShape", fragShapeText );
     
            sec.WireDict(dict);
            // WireObject runs after WireDict and receives this object itself, on top of the
            // placeholder map.
            sec.WireObject(this);
        }

        /// <summary>
        /// Adds no entries to the caller's dictionary.
        /// </summary>
        public override void GetPageValues(Dictionary<string, string> dict)
        {
            return;
        }
    }

    /// <summary>
    /// Fragment shapes as stored in "Cdi", in the order fragShape lists them.
    /// </summary>
    public enum FragmentShape
    {
        /// <summary>
        /// Members take the implicit values 0 to 8 in this order, and those integers are what
        /// fragShape matches against. Inserting or reordering members shifts which stored code maps
        /// to which shape and drag coefficient.
        /// </summary>
        RightCirlularCylinder,
        Sphere,
        Rod,
        Disk,
        Cube,
        CubeEdgeOn,
        LongRectangularMemberFaceOn,
        LongRectangularMemberEdgeOn,
        NarrowStrip
    }
}
