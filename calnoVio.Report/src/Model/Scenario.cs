/*
 * Represents a named scenario that reads its mixture and piping choices from the database, using
 * entry names built from the scenario name, and reaches its calculation results through the models
 * it holds. Most members are lazily cached: the object-based part, mixture, primary piping, piping
 * list and required model are looked up on first use and kept once found. RequiredModel picks the
 * first model in ModelList marked required-only, and CalcObj takes that model's calculation
 * object. RequiredArea and RequiredFlowRate read from that object, falling back to null quantities
 * when it is absent.
 */
using System;
using System.Collections.Generic;
using calnoVio.ScObj.Attributes;
using calnoVio.ScObj;
using calnoVio.ioUnit;
using calnoVio.Report.Model.Methods;


namespace calnoVio.Report.Model
{
    public class Scenario : ScenarioSimple
    {
        const string modelUnitSystem = "flow";
        ScenarioObjectBasedPart objBasedPart;
        Mixture mixture;
        Piping piping;
        List<Piping> allPiping;
        ScModel requiredModel;
        DivQuantity requiredFlowRate;

        public List<ScModel> ModelList { get; set; }
        
        /// <summary>
        /// Leaves the object-based part unset, so ObjectBasedPart builds one from this scenario
        /// alone on first access.
        /// </summary>
        public Scenario(string name)
            : base(name, true) 
        {
             ModelList  = new List<ScModel>();
        }

        public string theUnitSystem()
        {
            return modelUnitSystem;
        }

        /// <summary>
        /// Builds the object-based part at once from the given model keys; ModelList still starts
        /// empty.
        /// </summary>
        public Scenario(string name, List<String> modelKeyList)
            : base(name, true)
        {
            ModelList = new List<ScModel>();
            objBasedPart = new ScenarioObjectBasedPart(this, modelKeyList);
            
        }

        public ScenarioObjectBasedPart ObjectBasedPart
        {
            get
            {
                if (objBasedPart == null)
                {
                    objBasedPart = new ScenarioObjectBasedPart(this);
                }
                return objBasedPart;
            }
        }

        public Mixture Mixture
        {
            get
            {
                if (mixture == null)
                {
                    // The entry name has the form "{Name}.scenario.i.Mixture", so a scenario named
                    // "S1" reads "S1.scenario.i.Mixture".
                    string mixtureName = db.GetDesc(string.Format("{0}.scenario.i.Mixture", Name), "");
                    
                    // A null description leaves mixture null, as does one that reads DEFAULT in
                    // any letter case with surrounding spaces, such as " default ". Because null
                    // is not cached, the database is queried again on each access.
                    if (mixtureName != null && mixtureName.ToUpper().Trim() != "DEFAULT")
                    {
                        mixture = ObjectCache.Get<Mixture>(mixtureName);
                    }
                }
                return mixture;
            }
        }

        /// <summary>
        /// źródłowy rurociag
        /// </summary>
        public Piping Piping
        {
            // Tries the entries Piping, Piping2, Piping3 and Piping4 in that order and keeps the
            // first whose description is not exactly "NO PIPE" and not blank. A later slot is
            // consulted only while piping is still null, so once a pipe is found it is cached and
            // returned without further lookups.
            get
            {
                string original;
                if (piping == null)
                {
                    if (db.TryGetVarEntryDesc(string.Format("{0}.scenario.i.Piping", Name), out original))
                    {
                        if (original != "NO PIPE" && original.Trim() != "")
                        {
                            piping = ProjectHelper.Get<Piping>(original);
                        }
                    }
                    
                }

                string original2;
                if (piping == null)
                {
                    if (db.TryGetVarEntryDesc(string.Format("{0}.scenario.i.Piping2", Name), out original2))
                    {
                        if (original2 != "NO PIPE" && original2.Trim() != "")
                        {
                            piping = ProjectHelper.Get<Piping>(original2);
                        }
                    }
                }

                string original3;
                if (piping == null)
                {
                    if (db.TryGetVarEntryDesc(string.Format("{0}.scenario.i.Piping3", Name), out original3))
                    {
                        if (original3 != "NO PIPE" && original3.Trim() != "")
                        {
                            piping = ProjectHelper.Get<Piping>(original3);
                        }
                    }
                }

                string original4;
                if (piping == null)
                {
                    if (db.TryGetVarEntryDesc(string.Format("{0}.scenario.i.Piping4", Name), out original4))
                    {
                        if (original4 != "NO PIPE" && original4.Trim() != "")
                        {
                            piping = ProjectHelper.Get<Piping>(original4);
                        }
                    }
                }

                return piping;
            }
        }

        /// <summary>
        /// Lista wszystkich rurociagow
        /// </summary>
        public List<Piping> AllPiping
        {
            // Unlike Piping, every usable slot of the four is added, in slot order. The list is
            // built only once, so later changes to those entries are not reflected.
            get
            {
                if (allPiping == null)
                {
                    allPiping = new List<Piping>();

                    string original;
                    if (db.TryGetVarEntryDesc(string.Format("{0}.scenario.i.Piping", Name), out original))
                    {
                        if (original != "NO PIPE" && original.Trim() != "")
                        {
                            allPiping.Add(ProjectHelper.Get<Piping>(original));
                        }
                    }

                    string original2;
                    if (db.TryGetVarEntryDesc(string.Format("{0}.scenario.i.Piping2", Name), out original2))
                    {
                        if (original2 != "NO PIPE" && original2.Trim() != "")
                        {
                            allPiping.Add(ProjectHelper.Get<Piping>(original2));
                        }
                    }

                    string original3;
                    if (db.TryGetVarEntryDesc(string.Format("{0}.scenario.i.Piping3", Name), out original3))
                    {
                        if (original3 != "NO PIPE" && original3.Trim() != "")
                        {
                            allPiping.Add(ProjectHelper.Get<Piping>(original3));
                        }
                    }

                    string original4;
                    if (db.TryGetVarEntryDesc(string.Format("{0}.scenario.i.Piping4", Name), out original4))
                    {
                        if (original4 != "NO PIPE" && original4.Trim() != "")
                        {
                            allPiping.Add(ProjectHelper.Get<Piping>(original4));
                        }
                    }
                }

                return allPiping;
            }
        }

        public ScModel RequiredModel
        {
            get
            {
                // Takes the first model in ModelList with IsRequiredOnly set. If none matches,
                // requiredModel stays null and the list is scanned again on the next access, so
                // models added later can still be found. Once a model is cached, later changes to
                // ModelList are ignored.
                if (requiredModel == null)
                {
                    foreach (var model in ModelList)
                    {
                        if (model.IsRequiredOnly)
                        {
                            requiredModel = model;
                            break;
                        }
                    }
                }

                return requiredModel;
            }
        }

        public CalcObject CalcObj
        {
            get
            {
                CalcObject value = null;
                if (RequiredModel != null)
                {
                    value = RequiredModel.CalcObj;
                }

                return value;
            }
        }

        public Quantity RequiredArea
        {
            get
            {
                // Any exception from the lookup becomes Quantity.Null, including the one raised
                // when CalcObj is null.
                try
                {
                    return CalcObj.RequiredArea;
                }
                catch (Exception)
                {
                    return Quantity.Null;
                }
            }
        }

        public DivQuantity RequiredFlowRate
        {
            get
            {
                // Checks for a missing calculation object explicitly rather than catching, and
                // returns DivQuantity.Null in that case. CalcObj is evaluated again for the
                // return, which repeats the RequiredModel scan only while no model is cached.
                if (CalcObj == null)
                {
                    return DivQuantity.Null;
                }

                return CalcObj.ReliefRate;
            }
        }
    }
}
