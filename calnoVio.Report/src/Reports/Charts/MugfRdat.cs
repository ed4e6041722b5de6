/*
 * Describes a read-only record whose time and pressure lists are filled from entries named by the
 * instance name plus a fixed key. GetEntryName builds every entry path from the same Name and Key
 * prefix, so both lists resolve under one base.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Reports.Charts
{
    /// <summary>
    /// SuperCritical MUGF attributes
    /// </summary>
    public class MugfRdat: ReadonlyObject
    {
        const string modelUnitSystem = "";
        
        public MugfRdat(string name, bool shouldLoad = true)
                : base(name, shouldLoad)
        {}
        
        public string theUnitSystem()
        {
             return modelUnitSystem;
        }

        public override string Key
        {
            get { return "scenario.mugf.i.rdat"; }
                
        }

        /// <summary>
        /// Joins Name, Key and the partial name with dots; with Name "S1" and a partial name
        /// "Time", the result is "S1.scenario.mugf.i.rdat.Time".
        /// </summary>
        public override string GetEntryName(PropertyInfo info, ScAttribute scAttrib)
        {
            string partialEntry = GetPartialEntryName(info, scAttrib);
            return String.Format("{0}.{1}.{2}", Name, Key, partialEntry); 
        }

        /// <summary>
        /// Time mapped from the Time member
        /// </summary>
        [ScAttribute("Time", true, true)]
        public List<double> TimeList { get; set; }
        
        /// <summary>
        /// Pressure values mapped from the Pres member
        /// </summary>
        [ScAttribute("Pres", true, true)]
        public List<double> PressList{ get; set;}
    }
}
