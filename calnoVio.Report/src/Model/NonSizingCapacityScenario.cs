/*
 * Capacity scenario variant that only supports the three API relief models. It adds a lazily built
 * relief calculation object and resolves the piping layout from a scenario-level key that has no
 * model part.
 */
using System;
using calnoVio.Report.Model.Methods;

namespace calnoVio.Report.Model
{
    public class NonSizingCapacityScenario : CapacityScenario
    {
        private CalcObject reliefObj;
        
        #region Constructor
        /// <summary>
        /// The base constructor is always called with `shouldLoad` true, so the record is read
        /// whatever value is passed here.
        /// </summary>
        public NonSizingCapacityScenario(string name, string pipeModel, bool shouldLoad = true)
            : base(name,pipeModel,true)
        {
        }
        #endregion

        #region public properties
        /// <summary>
        /// Built on first access and cached. Any model other than `apilrv`, `apigrv` or `apisteam`
        /// throws.
        /// </summary>
        public CalcObject ReliefObj
        {
            get
            {
                if (reliefObj == null)
                {
                    if (this.PipeModel == "apilrv")
                    {
                        this.reliefObj = new ApiReliefLiqObj(Name, true);
                    }
                    else if (this.PipeModel == "apigrv")
                    {
                        this.reliefObj = new ApiReliefVapObj(Name, true);
                    }
                    else if (this.PipeModel == "apisteam")
                    {
                        this.reliefObj = new ApiReliefSteamObj(Name, true);
                    }
                    else
                    {
                        throw new ApplicationException(string.Format("Unknown model, {0}, for capacity scenario {1}", PipeModel, Name));
                    }
                }
                return reliefObj;
            }
        }

        /// <summary>
        /// Unlike the base getter, this reads "{Name}.scenario.i.Piping" without the model name and
        /// takes the entry's description directly as the layout name. It throws only when no
        /// `Piping` object matches that name.
        /// </summary>
        public override Piping Piping
        {
            get
            {
                if (piping == null)
                {
                    string varName = string.Format("{0}.scenario.i.Piping", Name);
                    string attName = db.GetVarEntry(varName).Desc;
                    piping = ProjectHelper.Get<Piping>(attName);
                    if (piping == null)
                    {
                        throw new ApplicationException(string.Format("Capacity scenario {0} has no piping layout!", Name));

                    }
                }
                return piping;
            }
        }
        #endregion
    }
}
