/*
 * Holds the common report data for a relief device: attribute-tagged properties bound to keyed
 * spec values, plus display strings derived from them. ProtectedEquip and Revision are created
 * lazily on first read and then cached on the instance. FlangeClass and FlangeRatingFacing both
 * join an inlet part and an outlet part as "in x out", where each part is built from a rating
 * number and a facing text. FlangeClass prefers the class strings when they are set. Location and
 * IsSpare are left for subclasses to supply.
 */
using System.Collections.Generic;
using calnoVio.ScObj.Attributes;
using calnoVio.ioUnit;

namespace calnoVio.Report.Model {
    using Const=calnoVio.Report.Common.Constants;
    public abstract class BaseReliefDevice:AbstractReliefDevice, IReliefDevice {
        Quantity flowArea;
        Quantity reliefP;
        Quantity reliefT;
        Quantity requiredArea;

        #region model constructor

        const string modelUnitSystem="flow";

        /// <summary>
        /// Passes name and shouldLoad straight to the base constructor and sets nothing here, so
        /// the lazy members start out null.
        /// </summary>
        public BaseReliefDevice(string name, bool shouldLoad)
            : base(name,shouldLoad) {
        }

        public string theUnitSystem() {
            return modelUnitSystem;
        }

        #endregion

        SortedSet<Vessel> protectedEquip;

        /// <summary>
        /// Never returns null: the first read creates an empty set, and later reads return that
        /// same set, so callers can add to it directly. Its ordering follows the default comparer
        /// for Vessel.
        /// </summary>
        public SortedSet<Vessel> ProtectedEquip { 
            get {
                if (protectedEquip == null)
                    protectedEquip=new SortedSet<Vessel>();
                return protectedEquip;
            }
        }

        [ScAttribute]
        public string Desc { get; set; }

        [ScAttribute("spec.pid",false,true)]
        public string PidNo { get; set; }

        abstract public string Location { get; set; }

        abstract public bool IsSpare { get; }

        [ScAttribute("Mnf", false, true)]
        public string Manufacturer { get; set; }

        Revision revision;

        /// <summary>
        /// Built once from Name and Key on first read, so a later change to either is not reflected
        /// in the cached Revision.
        /// </summary>
        public Revision Revision {
            get {
                if (revision == null) {
                    revision = new Revision(Name, Key);
                }
                return revision;
            }
        }

        [ScQuantity("flowa",false,UnitType=0, Format="#,0.000")]
        public Quantity FlowArea {
            get; set;
        }

        // With RequiredArea
        [ScQuantity("spec.flowareqd",false, UnitType=0)]
        public Quantity RequiredArea {
            get; set;
        }

        // Relief Pressure
        [ScQuantity("spec.Pi1",false,UnitType=8,HasNull=true)]
        public Quantity ReliefP {
            get; set;
        }

        // With Relief Temperature
        [ScQuantity("spec.Ti1", false, UnitType=9, HasNull=true)]
        public Quantity ReliefT {
            get; set;
        }

        // Over Pressure capacity
        [ScVal("spec.Acc1",false)]
        public double OverP { get; set; }

        [ScAttribute("spec.fluid",false,true)]
        public string Fluid { get; set; }

        // Fluid State Gas or Liquid
        [ScAttribute("spec.fluidst",false,true)]
        public string FluidPhase { get; set; }

        [ScQuantity("spec.inr",false,UnitType=8,Format="0.##")]
        public Quantity InRating { get; set; }

        [ScAttribute("spec.inf",false,true)]
        public string InFacing { get; set; }

        [ScAttribute("spec.inc",false,true)]
        public string InClass { get; set; }

        [ScQuantity("spec.outr",false,UnitType=8,Format="0.##")]
        public Quantity OutRating { get; set; }

        [ScAttribute("spec.outf",false,true)]
        public string OutFacing { get; set; }

        [ScAttribute("spec.outc",false,true)]
        public string OutClass { get; set; }

        public string FlangeClass {
            get {
                string inStr;

                // A non-blank class string wins outright, and a whitespace-only string counts as
                // blank. Otherwise rating and facing are combined: rating 300 with facing "RF"
                // gives "300 RF", while rating 0 or the null marker gives just the facing.
                if (InClass!=null && InClass.Trim()!="") {
                    inStr=InClass;
                } else {
                    double inRatingValue=InRating.Val;
                    if (inRatingValue==0 || Const.IsNullValue(inRatingValue)) {
                        inStr=InFacing;
                    } else {
                        inStr=inRatingValue.ToString("0.##") + " " +  InFacing;
                    }
                }

                string outStr;
                if (OutClass!=null && OutClass.Trim()!="") {
                    outStr=OutClass;
                } else {
                    double outRatingValue=OutRating.Val;
                    if (outRatingValue==0 || Const.IsNullValue(outRatingValue)) {
                        outStr=OutFacing;
                    } else {
                        outStr=outRatingValue.ToString("0.##") + " " +  OutFacing;
                    }
                }

                // The result is empty only when both parts are empty strings; otherwise it looks
                // like "150 RF x 300 RF".
                if (inStr=="" && outStr=="") {
                    return "";
                }

                return string.Format("{0} x {1}",inStr,outStr);
            }
        }

        public string FlangeRatingFacing {
            get {
                // This is a runtime type check, so reading this property on any other subclass
                // throws an ApplicationException.
                if (!(this is RD)) {
                    throw new System.ApplicationException("FlangeRatingFacing property is only for RD!");
                }

                // Unlike FlangeClass, InClass and OutClass are ignored here, and each part comes
                // only from rating and facing.
                string inStr;
                double inRatingValue=InRating.Val;
                if (inRatingValue==0 || Const.IsNullValue(inRatingValue)) {
                    inStr=InFacing;
                } else {
                    inStr=inRatingValue.ToString("0.##") + " " +  InFacing;
                }

                string outStr;
                double outRatingValue=OutRating.Val;
                if (outRatingValue==0 || Const.IsNullValue(outRatingValue)) {
                    outStr=OutFacing;
                } else {
                    outStr=outRatingValue.ToString("0.##") + " " +  OutFacing;
                }

                if (inStr=="" && outStr=="") {
                    return "";
                }

                return string.Format("{0} x {1}",inStr,outStr);
            }
        }

        /// <summary>
        /// Uses the same key pattern and loader as VendorNoteList, giving the vendor notes as a
        /// single string.
        /// </summary>
        [ScNote("spec.vendor.{0}", false, Loader = calnoVio.ScObj.Attributes.NoteEnum.IntLoader0)]
        public string VendorNotes { get; set; }

        /// <summary>
        /// Uses the same key pattern and loader as VendorNotes, giving the vendor notes as a list.
        /// </summary>
        [ScNote("spec.vendor.{0}", false, Loader = calnoVio.ScObj.Attributes.NoteEnum.IntLoader0)]
        public List<string> VendorNoteList { get; set; }
        /// <summary>
        /// This explicit interface implementation forwards to the inherited Name, so the interface
        /// and the class report the same value.
        /// </summary>
        string IReliefDevice.Name {
            get { return this.Name; }
        }
    }
}
