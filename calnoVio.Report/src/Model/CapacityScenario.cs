/*
 * Wraps one pipe model of a named scenario and lazily reads its inputs and results from the shared
 * database `db` through keys of the form "{name}.scenario.{model}...". The constructor fixes
 * `PipeModel` first, optionally loads the base record, then sets `ModelProperty` from the model's
 * objective flags. The rest of the class is built on demand and cached in nullable or
 * sentinel-valued fields: the piping layout, the relief device reached through it, a calculation
 * object chosen by model name, and the design limits. The phase and PRV type picked from those
 * objects select which limit keys are read.
 */
using System;
using System.Collections.Generic;
using calnoVio.Report.Common;
using calnoVio.Report.Model.Methods;
using calnoVio.ioUnit;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model
{
    public class CapacityScenario: ScenarioBase
    {
        #region Attributes
        /// <summary>
        /// Collects flags across calls to `CheckPropertyExists`; it is never cleared, so repeated
        /// calls to `GetModelProperty` only add flags.
        /// </summary>
        private   ModelPropertyEnum localModelProperty;
        /// <summary>
        /// Threshold on the solved fraction read into `percentLayoutSolved`; `LayoutSolved`
        /// compares against it.
        /// </summary>
        const double PERCENT_LAYOUT = 0.98;
        double percentLayoutSolved;
        const string modelUnitSystem = "flow";

        public string theUnitSystem()
        {
            return modelUnitSystem;
        }

        private ModelPropertyEnum modelProperty;

        /// <summary>
        /// `double.MaxValue` marks each of these three limits as not yet read; the matching getter
        /// replaces it on first access and keeps the result.
        /// </summary>
        private double machHighLimit = double.MaxValue;
        private double iplLimit = double.MaxValue;
        private double backPLimit = double.MaxValue;

        private CapacityScenario stabilityScenario;

        private List<double> moleFractions;
        protected Piping piping;
        private Quantity actualArea;
        /// <summary>
        /// Null means not computed yet; an empty string means computed with nothing to show.
        /// </summary>
        private string reactionForce = null;
        private ICapacityObj capObj;
        bool layoutSolved;
        #endregion

        #region Constructor
        /// <summary>
        /// `PipeModel` must be set before `GetModelProperty`, because that method builds its
        /// database keys from it. `base.Read` runs before the flag lookup when `shouldLoad` is
        /// true.
        /// </summary>
        public CapacityScenario(string name, string pipeModel, bool shouldLoad = true): base(name, false)
        {
            PipeModel = pipeModel;
            if (shouldLoad)
            {
                base.Read();
            }
            GetModelProperty(name, pipeModel);
            // A missing key gives false.
            IsNotApp = SuperHelper.Db.GetBool(name + ".scenario.i.isNotApp", false);
        }
        #endregion


        public bool IsNotApp { get; private set; }

        #region public properties and methods
        /// <summary>
        /// Reads the solved fraction for this model, then sets one flag for each positive objective
        /// entry among indices 0 through 5. `ModelProperty` becomes `None` unless at least one of
        /// the five known flags is set, in which case it takes the accumulated flags.
        /// </summary>
        public void GetModelProperty(string name,string pipeModel)
        {
            // The key uses `base.Name` and the `PipeModel` property, not the parameters, e.g.
            // "S1.scenario.pipeg.o.zfrac".
            string percName = string.Format("{0}.scenario.{1}.o.zfrac", base.Name, PipeModel);
            db.TryGetVarEntryVal(percName, out percentLayoutSolved);
            
            for (int i = 0; i < 6; i++)
            {
                CheckPropertyExists(name, pipeModel, i);
            }
            if (!localModelProperty.HasFlag(ModelPropertyEnum.Capacity) &&
               !localModelProperty.HasFlag(ModelPropertyEnum.Consequence)  &&
               !localModelProperty.HasFlag(ModelPropertyEnum.Required) &&
               !localModelProperty.HasFlag(ModelPropertyEnum.Stability) &&
               !localModelProperty.HasFlag(ModelPropertyEnum.Support))
            {
                ModelProperty = ModelPropertyEnum.None;
            }
            else
            {
                ModelProperty = localModelProperty;
            }
        }
        /// <summary>
        /// Looks up "{name}.scenario.{model}.i.obj.{index}" and, if its value is above zero, ORs
        /// the flag for that index into `localModelProperty`. Indices 1 to 5 map to Required,
        /// Capacity, Support, Consequence and Stability; any other index adds nothing.
        /// </summary>
        public void CheckPropertyExists(string name, string model, int index)
        {
            double value;
            string varName = name + ".scenario." + model + ".i.obj." + index.ToString();
            db.TryGetVarEntryVal(varName, out value);
            if (value > 0.0)
            {
                switch (index)
                {
                    case 0:
                        {
                            break;
                        }
                    case 1:
                        {
                            localModelProperty |= ModelPropertyEnum.Required;
                            break;
                        }
                    case 2:
                        {
                            localModelProperty |= ModelPropertyEnum.Capacity;
                            break;
                        }
                    case 3:
                        {
                            localModelProperty |= ModelPropertyEnum.Support;
                            break;
                        }
                    case 4:
                        {
                            localModelProperty |= ModelPropertyEnum.Consequence;
                            break;
                        }
                    case 5:
                        {
                            localModelProperty |= ModelPropertyEnum.Stability;
                            break;
                        }
                }
            }
        }

        public string PipeModel { get; private set; }
        /// <summary>
        /// Identifies the scenario record by model only, e.g. "scenario.pipe2p".
        /// </summary>
        public override string Key
        {
            get
            {
                return "scenario." + PipeModel;
            }
        }

        public ModelPropertyEnum ModelProperty
        {
            get { return modelProperty; }
            set { modelProperty = value; }
        }

        public CapacityScenario StabilityScenario
        {
            get { return stabilityScenario; }
            set { stabilityScenario = value; }
        }

        public double Ratio { get; set; }

        public CapacityStream CapStream { get; set; }

        /// <summary>
        /// Built once and cached. Steam is treated as a single component with fraction 1.0; every
        /// other model reads its fraction list from the database.
        /// </summary>
        public List<double> MoleFractions
        {
            get
            {
                if (moleFractions == null)
                {
                    if (PipeModel == "apisteam")
                    {
                        moleFractions = new List<double> { 1.0 };
                    }
                    else
                    {
                        moleFractions = db.GetList(string.Format("{0}.scenario.{1}.i.mfrac", Name, PipeModel));
                    }
                }

                return moleFractions;
            }
        }

        [ScAttribute("scenario.i.Mixture", false, true, IsFull = true)]
        public string Mixture { get; set; }

        /// <summary>
        /// Resolves the layout named in the description of "{Name}.scenario.{PipeModel}.i.Piping"
        /// and caches it. It throws if that entry is absent or names no `Piping` object, so any
        /// getter that goes through `Piping` can throw the same way.
        /// </summary>
        public virtual Piping Piping
        {
            get
            {
                if (piping == null)
                {
                    string varName = string.Format("{0}.scenario.{1}.i.Piping", Name, PipeModel);
                    string attName;
                    if (!db.TryGetVarEntryDesc(varName, out attName))
                    {
                        throw new ApplicationException(string.Format("Capacity model {0} of scenario {1} has no piping layout related to it!",
                                                                      Constants.GetMethodName(Name, PipeModel), Name));
                    }
                    piping = ProjectHelper.Get<Piping>(attName);
                    if (piping == null)
                    {
                        throw new ApplicationException(string.Format("Capacity model {0} of scenario {1} has no piping layout!",
                                                                     Constants.GetMethodName(Name, PipeModel), Name));

                    }
                }
                return piping;
            }
        }

        /// <summary>
        /// Cached area of the relief device. A zero quantity with NaN is used when there is no
        /// device. A PRV's design area is used when the layout asks for derated area. Otherwise the
        /// device's flow area is used.
        /// </summary>
        public Quantity ActualArea
        {
            get
            {
                if (actualArea == null)
                {
                    if (ReliefDevice == null)
                    {
                        actualArea = new Quantity(0, Double.NaN);
                    }
                    else if (Piping != null && Piping.UseDeratedArea && ReliefDevice is PRV)
                    {
                        PRV prv = ReliefDevice as PRV;
                        actualArea = new Quantity(prv.DesignArea);
                    }
                    else
                    {
                        actualArea = new Quantity(ReliefDevice.FlowArea);
                    }
                }
                return actualArea;
            }
        }

        /// <summary>
        /// Goes through `Piping`, so this throws rather than returning null when the layout cannot
        /// be resolved.
        /// </summary>
        public IReliefDevice ReliefDevice
        {
            get
            {
                return Piping.ReliefDevice;
            }
        }

        /// <summary>
        /// Produces "backPressureForce / ventForce" for pipe models from per-segment results, or an
        /// empty string when there is nothing to report. The result is cached after the first call.
        /// </summary>
        public string ReactionForce
        {
            get
            {
                if (reactionForce == null)
                {
                    if (PipeModel.StartsWith("pipe"))
                    {
                        // `SegLoc` maps each segment position to a unit-op index, and `I` holds
                        // reaction forces by the same positions.
                        List<double> layoutToInd = db.GetList(string.Format("{0}.scenario.{1}.o.SegLoc", Name, PipeModel));
                        List<double> reactionForces = db.GetList(string.Format("{0}.scenario.{1}.o.I", Name, PipeModel));
                        if (layoutToInd != null && reactionForces != null)
                        {
                            int minIndex = -1;
                            int minMaxIndex = -1;
                            int maxIndex = -1;
                            int maxMaxIndex = -1;
                            int startIndex = -1;
                            int endIndex = -1;
                            int uop_i = -1;
                            bool prvFound = false;
                            bool rdFound = false;
                            double backPressureForce = -1.0;
                            double ventReactionForce = -1.0;
                            int prevUop_i = -1;
                            // A unit op's type is read only when the index changes from the
                            // previous segment, so `minMaxIndex`/`maxMaxIndex` end up at the first
                            // segment of the last PRV or RD unit op, not at its last segment.
                            for (int i = 0; i < layoutToInd.Count; i++)
                            {
                                uop_i = (int)layoutToInd[i];
                                if (uop_i != prevUop_i)
                                {
                                    prevUop_i = uop_i;
                                    string uopType = db.GetDesc(string.Format("{0}.pid.uop{1}.Type", Piping, uop_i), "");
                                    if (uopType == "RD")
                                    {
                                        if (!rdFound)
                                        {
                                            rdFound = true;
                                            maxIndex = i;
                                            maxMaxIndex = i;
                                        }
                                        else
                                        {
                                            maxMaxIndex = i;
                                        }
                                    }
                                    if (uopType == "PRV")
                                    {
                                        if (!prvFound)
                                        {
                                            prvFound = true;
                                            minIndex = i;
                                            minMaxIndex = i;
                                        }
                                        else
                                        {
                                            minMaxIndex = i;
                                        }
                                    }
                                }
                            }
                            // A PRV takes precedence over an RD. With neither, start and end stay
                            // at -1, so no back-pressure range exists and the vent range spans
                            // every segment.
                            if (prvFound)
                            {
                                startIndex = minIndex;
                                endIndex = minMaxIndex;
                            }
                            else if (rdFound)
                            {
                                startIndex = maxIndex;
                                endIndex = maxMaxIndex;
                            }
                            // Example: `SegLoc` [1,1,2,2,3] where only uop2 is a PRV gives start =
                            // end = 2. With forces [5,7,6,9,4], back pressure takes max(5,7) = 7,
                            // and the vent range from position 3 takes max(9,4) = 9.
                            for (int i = 0; i < startIndex; i++)
                            {
                                // -1.0 is the "none found" sentinel, so only forces above -1.0 are
                                // picked up.
                                if (reactionForces[i] > backPressureForce)
                                {
                                    backPressureForce = reactionForces[i];
                                }
                            }
                            for (int i = endIndex + 1; i < reactionForces.Count; i++)
                            {
                                if (reactionForces[i] > ventReactionForce)
                                {
                                    ventReactionForce = reactionForces[i];
                                }
                            }
                            if (backPressureForce == -1.0 && ventReactionForce == -1.0)
                            {
                                reactionForce = "";
                            }
                            else
                            {
                                // Values are converted with `UnitTool.ToForce` before formatting.
                                // A missing side is left blank, e.g. " / 9.00".
                                string bpForceStr = backPressureForce == -1.0 ? "" : UnitTool.ToForce(backPressureForce).ToString("#,0.00");
                                string ventForceStr = ventReactionForce == -1.0 ? "" : UnitTool.ToForce(ventReactionForce).ToString("#,0.00");
                                this.reactionForce = string.Format("{0} / {1}", bpForceStr, ventForceStr);
                            }
                        }
                        else
                        {
                            reactionForce = "";
                        }
                    }
                    else
                    {
                        reactionForce = "";
                    }
                }
                return reactionForce;
            }
        }

        public Scenario Scenario { get; set; }

        /// <summary>
        /// Creates the calculation object that matches `PipeModel` on first use and caches it.
        /// Unsupported models throw; the message uses the display name from
        /// `Constants.Model_Name_Dict` when one exists, otherwise the raw model string.
        /// </summary>
        public ICapacityObj CapObj
        {
            get
            {
                if (capObj == null)
                {
                    if (PipeModel == "pipe2p")
                    {
                        capObj = new Capacity2pObj(Name, Piping, this);
                    }
                    else if (PipeModel == "pipel")
                    {
                        capObj = new CapacityLiqObj(Name, Piping, this);
                    }
                    else if (PipeModel == "pipeg")
                    {
                        capObj = new CapacityVapObj(Name, Piping, this);
                    }
                    else if (PipeModel == "apigrv")
                    {
                        capObj = new ApiReliefVapObj(Name, true);
                    }
                    else if (PipeModel == "apilrv")
                    {
                        capObj = new ApiReliefLiqObj(Name, true);
                    }
                    else if (PipeModel == "apisteam")
                    {
                        capObj = new ApiReliefSteamObj(Name, true);
                    }
                    else if (PipeModel == "iflow")
                    {
                        capObj = new IFlowObj(Name);
                    }
                    else if (PipeModel == "gexp")
                    {
                        capObj = new GasExpansion(Name);
                    }
                    else if (PipeModel == "ubhl")
                    {
                        capObj = new UbhlObj(Name);
                    }
                    else if (PipeModel == "qszfirev")
                    {
                        // Takes the vessel from the governing scenario of the project's first
                        // system.
                        Scenario vesselScenario = ProjectHelper.Project.SystemList[0].GoverningScenario;
                        capObj = new CalcIObj(Name, vesselScenario.Vessel);
                    }
                    else if (PipeModel == "header2p")
                    {
                        capObj = new CapacityHeader2pObj(Name);
                    }
                    else if (PipeModel == "headerl")
                    {
                        capObj = new CapacityHeaderLiqObj(Name);
                    }
                    else if (PipeModel == "headerg")
                    {
                        capObj = new CapacityHeaderVapObj(Name);
                    }
                    else
                    {
                        string temp;
                        if (Constants.Model_Name_Dict.TryGetValue(PipeModel, out temp))
                        {
                            throw new ApplicationException(string.Format("Stability and Supporting is not supported for model {0} for {1}!", temp, Name));
                        }
                        else
                        {
                            throw new ApplicationException(string.Format("Stability and Supporting is not supported for model {0} for {1}!", PipeModel, Name));
                        }
                    }
                }
                return capObj;
            }
        }

        /// <summary>
        /// True when the solved fraction reaches 0.98 or is exactly 0.0. For example, 0.985 gives
        /// true and 0.97 gives false.
        /// </summary>
        public bool LayoutSolved
        {
            get
            {
                if (percentLayoutSolved >= PERCENT_LAYOUT || percentLayoutSolved == 0.0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// The default is 0.7. With a known phase it reads "Main.i.Limits.{phase}.MachHigh" (e.g.
        /// "Main.i.Limits.Gas.MachHigh") and falls back to 0.7 if that read fails. Reading the
        /// phase builds `CapObj`, which can throw.
        /// </summary>
        public double MachHighLimit
        {
            get
            {
                if (machHighLimit == double.MaxValue)// not obtained
                {
                    machHighLimit = 0.7;
                    if (!(string.IsNullOrEmpty(LimitPhaseStr)))
                    {
                        string varName = string.Format("Main.i.Limits.{0}.MachHigh", LimitPhaseStr);
                        if (!(db.TryGetVarEntryVal(varName, out machHighLimit)))
                        {
                            machHighLimit = 0.7;
                        }
                    }
                }
                return machHighLimit;
            }
        }

        /// <summary>
        /// The default is 3.0. The key needs both phase and PRV type, e.g.
        /// "Main.i.Limits.Liq.iplbels"; if either is empty or the read fails, 3.0 stays.
        /// </summary>
        public double IPLLimit
        {
            get
            {
                if (iplLimit == double.MaxValue)// not obtained
                {
                    iplLimit = 3.0;

                    if (!(string.IsNullOrEmpty(LimitPhaseStr) || string.IsNullOrEmpty(LimitTypeStr)))
                    {
                        string varName = string.Format("Main.i.Limits.{0}.ipl{1}", LimitPhaseStr, LimitTypeStr);
                        if (!(db.TryGetVarEntryVal(varName, out iplLimit)))
                        {
                            iplLimit = 3.0;
                        }
                    }
                }
                return iplLimit;
            }
        }

        /// <summary>
        /// Reads "Main.i.Limits.{phase}.bp{type}" when both parts are known. Otherwise the default
        /// comes from the PRV's `DesignType`: 10 for Conventional, 50 for Bellows or Pilot, and NaN
        /// for a non-PRV device or any other design type.
        /// </summary>
        public double BackPLimit
        {
            get
            {
                if (backPLimit == double.MaxValue)// not obtained
                {
                    bool default_ = false;
                    if (string.IsNullOrEmpty(LimitPhaseStr) || string.IsNullOrEmpty(LimitTypeStr))
                    {
                        default_ = true;
                    }
                    else
                    {
                        string varName = string.Format("Main.i.Limits.{0}.bp{1}", LimitPhaseStr, LimitTypeStr);
                        if (!(db.TryGetVarEntryVal(varName, out backPLimit)))
                        {
                            default_ = true;
                        }
                    }
                    if (default_)
                    {
                        PRV prv = ReliefDevice as PRV;
                        if (prv == null)
                        {
                            backPLimit = Double.NaN;
                        }
                        else if (prv.DesignType == "Conventional")
                        {
                            backPLimit = 10.0;
                        }
                        else if (prv.DesignType == "Bellows" || prv.DesignType == "Pilot")
                        {
                            backPLimit = 50;
                        }
                        else
                        {
                            backPLimit = Double.NaN;
                        }
                    }
                }
                return backPLimit;
            }
        }

        string limitPhaseStr = null;
        string limitTypeStr = null;

        /// <summary>
        /// Phase tag taken from the runtime type of `CapObj`. It is empty for API, header and other
        /// objects, and that empty tag makes the limit getters keep their defaults.
        /// </summary>
        string LimitPhaseStr
        {
            get
            {
                if (limitPhaseStr == null)
                {
                    if (CapObj is CapacityVapObj)
                    {
                        limitPhaseStr = "Gas";
                    }
                    else if (CapObj is CapacityLiqObj)
                    {
                        limitPhaseStr = "Liq";
                    }
                    else if (CapObj is Capacity2pObj)
                    {
                        limitPhaseStr = "2Phase";
                    }
                    else
                    {
                        limitPhaseStr = "";
                    }
                }
                return limitPhaseStr;
            }
        }

        /// <summary>
        /// Short tag from the PRV's `Type` (not its `DesignType`) used in limit keys. It is empty
        /// when the device is not a PRV or the type is not one of the three listed.
        /// </summary>
        string LimitTypeStr
        {
            get
            {
                if (limitTypeStr == null)
                {
                    PRV prv = ReliefDevice as PRV;
                    if (prv == null)
                    {
                        limitTypeStr = "";
                    }
                    else if (prv.Type == "Conventional")
                    {
                        limitTypeStr = "conv";
                    }
                    else if (prv.Type == "Bellows")
                    {
                        limitTypeStr = "bels";
                    }
                    else if (prv.Type == "Pilot")
                    {
                        limitTypeStr = "pilt";
                    }
                    else
                    {
                        limitTypeStr = "";
                    }
                }
                return limitTypeStr;
            }
        }

        #endregion

    }
}
