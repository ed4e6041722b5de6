/*
 * Describes one model run inside a scenario. From the scenario name and the model key it reads
 * per-layer timestamp variables from the shared database and builds a flag set of which result
 * layers exist. It also builds, on first use, the calculation object that matches the model key.
 * Both constructors call GetModelProperty, which runs CheckPropertyExists for indexes 0 to 5; each
 * positive timestamp ORs one flag into localModelProperty, and the combined flags are then
 * published in ModelProperty. IsSupport, IsCapacity and IsRequiredOnly read those flags,
 * RequiredArea reads the cached calculation object, and HasOutput caches a single database lookup.
 */
using calnoVio.Report.Model.Methods;
using calnoVio.Report.Model.Others;
using calnoVio.ScObj;
using System;

namespace calnoVio.Report.Model
{
    /// <summary>
    /// A model instance
    /// </summary>
    public class ScModel
    {
        #region Private

        /// <summary>
        /// Collects flags across every CheckPropertyExists call on this instance and is never
        /// reset, so a second GetModelProperty call keeps the flags found by the first.
        /// </summary>
        ModelPropertyEnum localModelProperty=ModelPropertyEnum.None;
        /// <summary>
        /// Null means the output lookup has not run yet; after the first HasOutput read it holds
        /// the cached answer.
        /// </summary>
        bool? hasOutput = null;
        /// <summary>
        /// Filled on the first CalcObj read and reused afterwards; it stays null for the "pb1" key,
        /// so that key is evaluated again on each read.
        /// </summary>
        CalcObject calcObj = null;

        /// <summary>
        /// Database handle taken from SuperHelper when the instance is created; CheckPropertyExists
        /// reads the layer timestamps through it.
        /// </summary>
        protected DBObj.DBManager db = SuperHelper.Db;

        #endregion Private

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Scenario name</param>
        /// <param name="modelKey">Model name</param>
        public ScModel(string name, string modelKey, Scenario scenario)
        {
            Name = name;
            ModelKey = modelKey;
            Scenario = scenario;
            // Runs after the fields are set; the flags are computed once here and are not
            // refreshed if Name or ModelKey change later.
            GetModelProperty(name, modelKey);
        }

        /// <summary>
        /// Leaves Scenario null, so CalcObj for "qszfirev", "mugf", "m2p" and "lflow", which read
        /// Scenario, needs Scenario to be assigned before its first read.
        /// </summary>
        public ScModel(string name, string modelKey)
        {
            Name = name;
            ModelKey = modelKey;
            GetModelProperty(name, modelKey);
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Determines the property of the model, including:
        /// Required Area, Capacity Area, and Support Area
        /// </summary>
        /// <param name="name"></param>
        /// <param name="pipeModel"></param>
        public void GetModelProperty(string name, string pipeModel)
        {
            // Index 0 is queried too but adds no flag; indexes 1 to 5 map to Required, Capacity,
            // Support, Consequence and Stability.
            for (int i = 0; i < 6; i++)
            {
                CheckPropertyExists(name, pipeModel, i);
            }

            // Assigns ModelProperty outright, so flags added earlier through AddModelProperty are
            // replaced; when none of the five layer flags is set the result is None.
            if (!localModelProperty.HasFlag(ModelPropertyEnum.Capacity) &&
                 !localModelProperty.HasFlag(ModelPropertyEnum.Consequence) &&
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
        /// Check if each of the above model's properties exist, by checking their timestamp,
        /// and update localModelProperty accordingly.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="model"></param>
        /// <param name="index">
        /// 0: Scenario layer. Not used in the function
        /// 1: Required layer.
        /// 2: Capacity layer
        /// 3: Support layer
        /// 4: Consequence Layer
        /// 5: Stability layer
        /// </param>
        public void CheckPropertyExists(string name, string model, int index)
        {
            double timestamp;

            // Example: name "S1", model "iflow" and index 2 give the variable
            // "S1.scenario.iflow.i.obj.2".
            string timeVar = name + ".scenario." + model + ".i.obj." + index;
            // The method's return value is ignored; only the value written to timestamp decides
            // the outcome.
            db.TryGetVarEntryVal(timeVar, out timestamp);

            // Only a strictly positive timestamp counts as an existing layer, and zero or negative
            // adds nothing; flags are ORed, so finding the same layer again changes nothing.
            if (timestamp > 0)
            {
                switch (index)
                {
                    case 0:
                        break;
                    case 1:
                        localModelProperty |= ModelPropertyEnum.Required;
                        break;
                    case 2:
                        localModelProperty |= ModelPropertyEnum.Capacity;
                        break;
                    case 3:
                        localModelProperty |= ModelPropertyEnum.Support;
                        break;
                    case 4:
                        localModelProperty |= ModelPropertyEnum.Consequence;
                        break;
                    case 5:
                        localModelProperty |= ModelPropertyEnum.Stability;
                        break;
                    default:
                        break;
                }

            }
        }
        #endregion Methods
        #region Properties

        /// <summary>
        /// Scenario name
        /// </summary>
        public string Name { get; set; }

        public string ModelKey { get; set; }

        public Scenario Scenario { get; set; }

        /// <summary>
        /// If the model is a "Support" model
        /// </summary>
        public bool IsSupport
        {
            get
            {
                return ModelProperty.HasFlag(ModelPropertyEnum.Support);
            }
        }

        /// <summary>
        /// If the model is a "Capacity" model
        /// </summary>
        public bool IsCapacity
        {
            get
            {
                return ModelProperty.HasFlag(ModelPropertyEnum.Capacity);
            }
        }

        /// <summary>
        /// If the model is a required model only ("pfv" or "fb")
        /// </summary>
        public bool IsRequiredOnly
        {
            get
            {
                // True only when Required is set and none of Stability, Support, Consequence or
                // Capacity is; for example, Required plus Capacity gives false.
                bool requiredOnly = false;
                if (ModelProperty.HasFlag(ModelPropertyEnum.Required) &&
                    !ModelProperty.HasFlag(ModelPropertyEnum.Stability) &&
                    !ModelProperty.HasFlag(ModelPropertyEnum.Support) &&
                    !ModelProperty.HasFlag(ModelPropertyEnum.Consequence) &&
                    !ModelProperty.HasFlag(ModelPropertyEnum.Capacity))
                {
                    requiredOnly = true;
                }
                return requiredOnly;
            }
        }

        /// <summary>
        /// The model property of the objects
        /// </summary>
        public ModelPropertyEnum ModelProperty { get; set; }

        /// <summary>
        /// Add model property
        /// </summary>
        /// <param name="prop"></param>
        public void AddModelProperty(ModelPropertyEnum prop)
        {
            // ORs into the published flags; a later GetModelProperty call replaces them with
            // localModelProperty.
            ModelProperty |= prop;
        }

               /// <summary>
        /// The required area of the scenario, if defined
        /// </summary>
        public ioUnit.Quantity RequiredArea
        {
            get
            {
                // A missing calculation object or a SimpleCalcObject yields null, so callers must
                // handle a null area; reading CalcObj here may build the object and may throw for
                // an unknown model key.
                if (CalcObj == null || CalcObj is SimpleCalcObject)
                {
                    return null;
                }
                else
                {
                    return CalcObj.RequiredArea;
                }
            }
        }

        /// <summary>
        /// True: scenario has outputs
        /// </summary>
        public bool HasOutput
        {
            get
            {
                // Computed once per instance; later changes in the database are not seen.
                if (!hasOutput.HasValue)
                {
                    var timeVar = string.Format("{0}.scenario.{1}.o.TimeStamp", Name, ModelKey);
                    double ts;
                    // Uses whether the lookup succeeded, not the timestamp value, so a stored zero
                    // still counts as having output.
                    hasOutput = SuperHelper.Db.TryGetVarEntryVal(timeVar, out ts);
                }
                return hasOutput.Value;
            }
        }

        /// <summary>
        /// Picks the calculation class by exact, case-sensitive comparison of ModelKey with each
        /// listed key, stores the new object in calcObj and returns that same object on later
        /// reads.
        /// </summary>
        public CalcObject CalcObj
        {
            get
            {
                if(calcObj == null)
                {
                    if (ModelKey == "qszfirev")
                    {
                        calcObj = new CalcIObj(Name, Scenario.Vessel);
                    }
                    else if (ModelKey == "vapthrel")
                    {
                        calcObj = new CalcIIObj(Name);
                    }
                    else if (ModelKey == "liqthrel")
                    {
                        calcObj = new CalcIIIObj(Name);
                    }
                    else if (ModelKey == "api2000")
                    {
                        // For "api2000", Constants.IsInbreathing applied to the scenario name
                        // chooses between the inbreathing and the outbreathing object.
                        if (calnoVio.Report.Common.Constants.IsInbreathing(Name))
                        {
                            calcObj = new InbreathObj(Name);
                        }
                        else
                        {
                            calcObj = new OutbreathObj(Name);
                        }
                    }
                    else if (ModelKey == "iflow")
                    {
                        calcObj = new IFlowObj(Name);
                    }
                    else if (ModelKey == "qsz2pfl")
                    {
                        calcObj = new DiersObj(Name);
                    }
                    else if (ModelKey == "ubhl")
                    {
                        calcObj = new UbhlObj(Name);
                    }
                    else if (ModelKey == "tdrop")
                    {
                        calcObj = new CalcDropletEvapTraj(Name);
                    }
                    else if (ModelKey == "dust")
                    {
                        calcObj = new DustObj(Name);
                    }
                    else if (ModelKey == "confined")
                    {
                        calcObj = new ConfinedObj(Name);
                    }
                    else if (ModelKey == "fgas")
                    {
                        calcObj = new FGasObj(Name);
                    }
                    else if (ModelKey == "pipe2p")
                    {
                        calcObj = new Pipe2pObj(Name);
                    }
                    else if (ModelKey == "pipel")
                    {
                        calcObj = new PipelObj(Name);
                    }
                    else if (ModelKey == "pipeg")
                    {
                        calcObj = new PipegObj(Name);
                    }
                    else if (ModelKey == "header2p")
                    {
                        calcObj = new Header2pObj(Name);
                    }
                    else if (ModelKey == "headerl")
                    {
                        calcObj = new HeaderLiqObj(Name);
                    }
                    else if (ModelKey == "headerg")
                    {
                        calcObj = new HeaderVapObj(Name);
                    }


                    else if (ModelKey == "mugf")
                    {
                        // The dynamic piping models take the scenario's Piping as a second
                        // constructor argument.
                        var pip = Scenario.Piping;
                        calcObj = new DynamicVapObj(Name, pip);
                    }
                    else if (ModelKey == "m2p")
                    {
                        var pip = Scenario.Piping;
                        calcObj = new Dynamic2pObj(Name, pip);
                    }
                    else if (ModelKey ==  "lflow")
                    {
                        var pip = Scenario.Piping;
                        calcObj = new DynamicLiqObj(Name, pip);
                    }
                    else if (ModelKey == "apilrv")
                    {
                        calcObj = new ApiReliefLiqObj(Name, true);
                    }
                    else if (ModelKey == "apigrv")
                    {
                        calcObj = new ApiReliefVapObj(Name, true);
                    }
                    else if (ModelKey == "apisteam")
                    {
                        calcObj = new ApiReliefSteamObj(Name, true);
                    }
                    else if (ModelKey == "userflow")
                    {
                        calcObj = new UserFlowObj(Name);
                    }
                    else if (ModelKey == "jetd")
                    {
                        calcObj = new GasJetObj(Name);
                    }
                    else if (ModelKey == "2pjet")
                    {
                        calcObj = new Vapor2PJetObj(Name);
                    }
                    else if (ModelKey == "2pexp")
                    {
                        calcObj = new TwoPhaseExpansion(Name);
                    }
                    else if (ModelKey == "gfjet")
                    {
                        calcObj = new GasFlameJetObj(Name);
                    }
                    else if (ModelKey == "2pfjet")
                    {
                        calcObj = new GasFlame2PJetObj(Name);
                    }

                    //other Dispersionion models
                    else if (ModelKey == "igp")
                    {
                        calcObj = new CalcGaussianPuffObj(Name);
                    }
                    else if (ModelKey == "fdur")
                    {
                        calcObj = new CalcGaussianFiniteObj(Name);
                    }
                    else if (ModelKey == "lpool")
                    {
                        calcObj = new LiquidPoolsObj(Name);
                    }
                    else if (ModelKey == "hcfp")
                    {
                        calcObj = new PoolFiresObj(Name);
                    }
                    else if (ModelKey == "ihgas")
                    {
                        calcObj = new CalcHeavyGasInstantObj(Name);
                    }
                    else if (ModelKey == "chgas")
                    {
                        calcObj = new CalcHeavyGasContinuObj(Name);
                    }
                    else if (ModelKey == "vcfire")
                    {
                        calcObj = new CalcVaporCloudFireObj(Name);
                    }
                    else if (ModelKey == "fball")
                    {
                        calcObj = new CalcFireBallObj(Name);
                    }
                    else if (ModelKey == "wcurt")
                    {
                        calcObj = new CalcWaterSpraysObj(Name);
                    }
                    else if (ModelKey == "uvce")
                    {
                        calcObj = new CalcTNTObj(Name);
                    }
                    else if (ModelKey == "shock")
                    {
                        calcObj = new CalcTNOShockObj(Name);
                    }
                    else if (ModelKey == "multi")
                    {
                        calcObj = new CalcTNOMultiObj(Name);
                    }
                    else if (ModelKey == "strehlow")
                    {
                        calcObj = new CalcStrehlowObj(Name);
                    }
                    else if (ModelKey == "tkop")
                    {
                        calcObj = new CalcVesselBurstVaporObj(Name);
                    }
                    else if (ModelKey == "tkop2p")
                    {
                        calcObj = new CalcVesselBurst2PObj(Name);
                    }
                    else if (ModelKey == "missile")
                    {
                        calcObj = new FragmentTrajectory(Name);
                    }
                    else if (ModelKey == "gexp")
                    {
                        calcObj = new GasExpansion(Name);
                    }
                    else if (ModelKey == "pb1")
                    {
                        // Returns null without caching, so RequiredArea reports null for this key
                        // and each read repeats the key comparisons.
                        return null;
                    }
                    else if (ModelKey == "plumer")
                    {
                        calcObj = new Plumer(Name);
                    }
                    else if (ModelKey == "indoor")
                    {
                        calcObj = new Indoor(Name);
                    }
                    else if (calcObj == null)
                    {
                        // Any key not listed ends here; the message names both the model key and
                        // the scenario, and since nothing is cached, every later read throws
                        // again.
                        throw new System.ApplicationException(
                            string.Format("Cannot find model {0}, for scenario {1}", ModelKey, Name));
                    }
                }
                return calcObj;
            }
        }

        #endregion Properties
    }
}
