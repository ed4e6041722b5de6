/*
 * Builds a text summary of a method's scenario settings and hands it to a report table row group.
 * Each enabled category (site, toxic, thermal, noise, overpressure) is looked up in db under a key
 * of the form "{Name}.scenario.i.{suffix}", with "" as the fallback. Only non-empty values are
 * added, in that fixed order, so derived simple methods choose which categories show through the
 * flags alone.
 */
using calnoVio.Report.Tools;
using System.Windows.Documents;
using System.Collections.Generic;
using System.Text;
using System;

namespace calnoVio.Report.Model.Methods
{
    /// <summary>
    /// Base class for simple methods.
    /// </summary>
    public abstract class SimpleCalcObject : CalcObject
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name of the method</param>
        public SimpleCalcObject(string name)
            : base(name, true)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Protected helper method
        /// </summary>
        protected void WireObjects(TableRowGroup objectRow, bool addSite, bool addToxic, bool addThermal, bool addNoise, bool addOverpressure)
        {
            // The dictionary holds a single entry keyed "@Objects", which is passed with objectRow
            // to ObjectHelper.WireDict at the end.
            Dictionary<string, string> doc = new Dictionary<string, string>();
            StringBuilder sb = new StringBuilder();

            if (addSite)
            {
                string site = db.GetDesc(string.Format("{0}.scenario.i.Site", this.Name), "");
                if (!string.IsNullOrEmpty(site))
                {
                    sb.Append(string.Format("Site: {0}", site));
                }
            }

            if (addToxic)
            {
                string toxic = db.GetDesc(string.Format("{0}.scenario.i.Toxic", this.Name), "");
                if (!string.IsNullOrEmpty(toxic))
                {
                    // A newline goes before an entry only when text already exists, so the first
                    // entry has no leading break; e.g. site "A" and toxic "B" give "Site: A", a
                    // newline, then "Toxic:B".
                    sb.Append(string.Format("{0}Toxic:{1}", sb.Length > 0 ? Environment.NewLine : "", toxic));
                }
            }

            if (addThermal)
            {
                string thermal = db.GetDesc(string.Format("{0}.scenario.i.Thrm", this.Name), "");
                if (!string.IsNullOrEmpty(thermal))
                {
                    sb.Append(string.Format("{0}Thermal: {1}", sb.Length > 0 ? Environment.NewLine : "", thermal));
                }
            }

            if (addNoise)
            {
                string noise = db.GetDesc(string.Format("{0}.scenario.i.Snd", this.Name), "");
                // A noise value of exactly "DEFAULT" is left out, just like an empty one.
                if (!string.IsNullOrEmpty(noise) && noise != "DEFAULT")
                {
                    sb.Append(string.Format("{0}Noise: {1}", sb.Length > 0 ? Environment.NewLine : "", noise));
                }
            }

            if (addOverpressure)
            {
                string overpressure = db.GetDesc(string.Format("{0}.scenario.i.OverP", this.Name), "");
                if (!string.IsNullOrEmpty(overpressure))
                {
                    sb.Append(string.Format("{0}Overpressure: {1}", sb.Length > 0 ? Environment.NewLine : "", overpressure));
                }
            }

            // If every flag is false or every lookup is empty, "@Objects" is still added, with an
            // empty string.
            doc.Add("@Objects", sb.ToString());
            ObjectHelper.WireDict<TableRowGroup>(objectRow, doc);
        }
        #endregion
    }
}
