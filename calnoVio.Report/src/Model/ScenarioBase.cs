/*
 * Base for scenarios stored under the scenario key. It reads the system pressure and a set of
 * descriptive strings (site, spill surface, toxic, thermal, overpressure, noise, vessel name) from
 * db, using keys built as Name.scenario.i.x. It also resolves the named vessel through
 * ProjectHelper. The strings are cached in fields on first read, while SysPress is re-read and
 * converted on every access.
 */
#region using

using System;
using calnoVio.ScObj;
using calnoVio.ioUnit;
using calnoVio.ScObj.Attributes;

#endregion

namespace calnoVio.Report.Model
{
    public abstract class ScenarioBase : NoteListBase
    {
        private double sysPress;
        private String site;
        private String spillSurface;
        private String toxic;
        private String thermal;
        private String overpressure;
        private String noise;
        private String vesselName;
        private Vessel vessel;

        protected ScenarioBase(string name, bool load) : base(name, load)
        {
        }

        public override string Key
        {
            get { return "scenario"; }
        }

        public double SysPress
        {
            get
            {
                // NaN is the missing-value default, so an absent entry stays NaN and skips
                // UnitTool.ToP; only found values are converted. The field is overwritten on each
                // call and never acts as a cache.
                var sysPressKey = string.Format("{0}.scenario.i.isRate.Pres", Name);
                
                sysPress = db.GetVal(sysPressKey, double.NaN);
                if (!double.IsNaN(sysPress))
                {
                    sysPress = UnitTool.ToP(sysPress);
                }
                return sysPress;
            }
        }

        public String Site {
            get
            {
                // Lazy cache: the lookup runs only while the field is null, so once a value is
                // stored, later db changes are not seen. A null Desc leaves the field null, and
                // the lookup repeats on the next get. The other descriptive properties follow the
                // same pattern.
                if (site == null)
                {
                    site = db.GetVarEntry(string.Format("{0}.scenario.i.Site", Name)).Desc;
                }
                return site;
            }
        }

        public String SpillSurface {
            get
            {
                if (spillSurface == null)
                {
                    spillSurface = db.GetVarEntry(string.Format("{0}.scenario.i.Surf", Name)).Desc;
                }
                return spillSurface;
            }
        }

        public String Toxic
        {
            get
            {
                if (toxic == null)
                {
                    toxic = db.GetVarEntry(string.Format("{0}.scenario.i.Toxic", Name)).Desc;
                }
                return toxic;
            }
        }

        public String Thermal
        {
            get
            {
                if (thermal == null)
                {
                    thermal = db.GetVarEntry(string.Format("{0}.scenario.i.Thm", Name)).Desc;
                }
                return thermal;
            }
        }

        public String Overpressure
        {
            get
            {
                if (overpressure == null)
                {
                    overpressure = db.GetVarEntry(string.Format("{0}.scenario.i.OverP", Name)).Desc;
                }
                return overpressure;
            }
        }

        public String Noise
        {
            get
            {
                if (noise == null)
                {
                    noise = db.GetVarEntry(string.Format("{0}.scenario.i.Snd", Name)).Desc;
                }
                return noise;
            }
        }

        public String VesselName
        {
            get
            {
                if (vesselName == null)
                {
                    vesselName = db.GetVarEntry(string.Format("{0}.scenario.i.Vessel", Name)).Desc;
                }
                return vesselName;
            }
        }

        public Vessel Vessel
        {
            get
            {
                // A vessel name of DEFAULT means no lookup is made and null is returned. Any other
                // name is fetched once through ProjectHelper and cached, and a null result is
                // retried on the next get.
                if (vessel == null && VesselName != "DEFAULT")
                {
                    vessel = ProjectHelper.Get<Vessel>(VesselName);
                }
                return vessel;
            }
        }
    }
}
