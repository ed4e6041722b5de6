/*
 * Renders one site record into a report page from a FlowDocument template. CreateReport first sets
 * the global unit system to "hazards", then fills the header table from the site object, converts
 * the site's SI quantities into that system to fill the conditions table, and keeps, drops or
 * fills the trailing fence-line blocks according to the two flags given at construction.
 * FillFenceLine adds one cloned template row per fence-line point. The finished document is
 * returned as a page filed under the site entry of the table of contents.
 */
using System;
using System.Collections.Generic;
using System.Windows.Documents;
using System.Windows.Markup;
using calnoVio.Report.Model;
using calnoVio.Report.Tools;
using calnoVio.Report.Reports.CoverSheets;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Reports.Others
{
    /// <summary>
    /// Builds the site page: a conditions table, an objects table, then a fence-line header and a
    /// data block, each of which can be dropped.
    /// </summary>
    public class SiteHelper
    {
        /// <summary>
        /// Written into both global unit holders at the start of CreateReport, and left set after
        /// it returns.
        /// </summary>
        private const string modelUnitSystem = "hazards";

        private FlowDocument flowDoc;
        private Site site;

        /// <summary>
        /// These flags only decide which trailing blocks of the template survive; they are fixed at
        /// construction.
        /// </summary>
        private bool hasFenceLine;
        private bool hasWindRose;

        public SiteHelper(Site site, bool hasFenceLine, bool hasWindRose)
        {
            this.flowDoc = XamlHelper.Load("Others.Site");
            this.site = site;
            this.hasFenceLine = hasFenceLine;
            this.hasWindRose = hasWindRose;
        }

        [ScQuantity("wU", false, UnitType = 11, Format = "#,0.000")]
        public string WaterVelocity { get; private set; }

        public PageWrapper CreateReport()
        {
            // Must come before any UnitTool call below, since each conversion reads this global
            // setting.
            calnoVio.ioUnit.UnitManager.Instance.UnitSystem = modelUnitSystem;
            calnoVio.ScObj.UnitTool.UnitSystem = modelUnitSystem;

            // The first two blocks must be Tables; the as-casts give null otherwise and the next
            // calls throw.
            Table tblData = flowDoc.Blocks.FirstBlock as Table;

            // The header table is wired straight from the site object's properties before the logo
            // goes into its named cell.
            ObjectHelper.WireObject(tblData, site);
            ImageHelper.AddMainLogoToCell(tblData.FindName("logoCell") as TableCell);

            Table tblObjects = tblData.NextBlock as Table;

            Dictionary<string, string> dict = new Dictionary<string, string>();

            // Each quantity is taken as its SI value and converted to the current unit system
            // before it is formatted into its placeholder.
            double AmbientTemp = UnitTool.ToTemp(site.AmbientTemp.SiVal);
            dict.Add("@AmbientTemp", StringHelper.ToRateString(AmbientTemp));

            double AmbientPres = UnitTool.ToP(site.AmbientPres.SiVal);
            // Pressure alone uses a fixed three-decimal format instead of ToRateString.
            dict.Add("@AmbientPres", AmbientPres.ToString("#,0.000"));

            double GroundTemp = UnitTool.ToTemp(site.GroundTemp.SiVal);
            dict.Add("@GroundTemp", StringHelper.ToRateString(GroundTemp));

            double VisualRange = UnitTool.ToLen(site.VisualRange.SiVal);
            dict.Add("@VisualRange", StringHelper.ToRateString(VisualRange));

            double Roughness = UnitTool.ToLen(site.Roughness.SiVal);
            // Roughness is converted as a length but formatted with the area string helper.
            dict.Add("@Roughness", StringHelper.ToAreaString(Roughness));

            double WindSpeed = UnitTool.ToVelocity(site.WindSpeed.SiVal);
            dict.Add("@WindSpeed", StringHelper.ToRateString(WindSpeed));
            double WindHeight = UnitTool.ToLen(site.WindHeight.SiVal);
            dict.Add("@WindHeight", StringHelper.ToRateString(WindHeight));

            double WaterTemp = UnitTool.ToTemp(site.WaterTemp.SiVal);
            dict.Add("@WaterTemp", StringHelper.ToRateString(WaterTemp));
            double WaterVelocity = UnitTool.ToVelocity(site.WaterVelocity.SiVal);
            dict.Add("@WaterVelocity", StringHelper.ToRateString(WaterVelocity));
            double WaterDepth = UnitTool.ToLen(site.WaterDepth.SiVal);
            dict.Add("@WaterDepth", StringHelper.ToRateString(WaterDepth));


            // Placeholders are filled from the converted dictionary, with the site object also
            // passed for the remaining bindings.
            ObjectHelper.WireDictObject(tblObjects, dict, site);
            

            // Both blocks are captured before any removal, because removing the header would
            // change what NextBlock returns.
            Block secFencelineHeader = tblObjects.NextBlock;
            Block secFenceLineData = secFencelineHeader.NextBlock;

            if (!hasFenceLine)
            {
                flowDoc.Blocks.Remove(secFencelineHeader);
            }
            else
            {
                // FillFenceLine finds its section by the name "sec_fenceline" rather than through
                // secFencelineHeader.
                FillFenceLine(site);
            }

            // The wind-rose flag removes the block after the fence-line header, which is
            // independent of hasFenceLine.
            if (!hasWindRose)
            {
                flowDoc.Blocks.Remove(secFenceLineData);
            }

            return new PageWrapper(((IDocumentPaginatorSource)flowDoc).DocumentPaginator, site.Name, TableOfContentsHelper.Site);

        }



        /// <summary>
        /// Fills the fence-line table: units go into the header group, the first data row is kept
        /// as a XAML snapshot, the group is cleared and one parsed copy is added per point. With
        /// three points in fx the table gets three rows; with none it ends up empty.
        /// </summary>
        private void FillFenceLine(Site site)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();

            Section secData = XamlHelper.GetElementByName<Section>(flowDoc, "sec_fenceline");
            TableRowGroup tgrAll = XamlHelper.GetElementByName<TableRowGroup>(secData, "trg_fenceLine");
            TableRowGroup tgrHeader = XamlHelper.GetElementByName<TableRowGroup>(secData, "trg_header_fenceLine");

            TableRow trTemplate = tgrAll.Rows[0];
            ObjectHelper.WireUnit(tgrHeader);
            String trXaml = XamlWriter.Save(trTemplate);
            tgrAll.Rows.Clear();


            // fy and fz must hold at least as many entries as fx; every point gets one row with up
            // to seven decimals.
            for (int i = 0; i < site.fx.Count; i++)
            {
                trTemplate = XamlReader.Parse(trXaml) as TableRow;
                dict = new Dictionary<string, string>();

                double dX = UnitTool.ToLen(site.fx[i].SiVal);
                // No thousands separator; 12.5 prints as "12.5" and 3 as "3".
                dict.Add("@X", dX.ToString("#0.#######"));
                double dY = UnitTool.ToLen(site.fy[i].SiVal);
                dict.Add("@Y", dY.ToString("#0.#######"));
                double dZ = UnitTool.ToLen(site.fz[i].SiVal);
                dict.Add("@Z", dZ.ToString("#0.#######"));

                ObjectHelper.WireDict(trTemplate, dict);
                


                tgrAll.Rows.Add(trTemplate);
                

            }
        }

        /// <summary>
        /// Returns a new list holding each value converted with ToLen in the same order; an empty
        /// input gives an empty list.
        /// </summary>
        private System.Collections.Generic.List<double> ConvertListDoubleUnits(System.Collections.Generic.List<double> lstIn)
        {
            System.Collections.Generic.List<double> lstOut = new System.Collections.Generic.List<double>();
            foreach (double val in lstIn)
            {
                lstOut.Add(calnoVio.ScObj.UnitTool.ToLen(val));
            }

            return lstOut;
        }
    }
}
