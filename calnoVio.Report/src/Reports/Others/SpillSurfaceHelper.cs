/*
 * Fills the spill surface XAML template from a SpillSurface model under the "props" unit system. A
 * single section holds the logo, the dike tables and the placeholders. Dike tables the model does
 * not use are removed. Each quantity is then converted from its SI value into the current display
 * unit, formatted, and wired together with the model's own properties. Any exception while
 * building makes CreateReport return null instead of a page.
 */
using System.Collections.Generic;
using System.Windows.Documents;
using calnoVio.Report.Model;
using calnoVio.Report.Tools;
using calnoVio.Report.Reports.CoverSheets;
using calnoVio.ScObj;


namespace calnoVio.Report.Reports.Others
{
    public class SpillSurfaceHelper
    {
        private FlowDocument flowDoc;
        private SpillSurface data;

        private const string modelUnitSystem = "props";

        public SpillSurfaceHelper(SpillSurface spillSurface)
        {
            this.flowDoc = XamlHelper.Load("Others.SpillSurface");
            data = spillSurface;
        }
        
        /// <summary>
        /// The area is converted with ToArea and then divided by ToTime(1), the converted size of
        /// one second, which rescales an SI area-per-second rate into the current area and time
        /// units.
        /// </summary>
        public static double ToAreaPerTime(double val)
        {
            double area = UnitTool.ToArea(val);
            double oneSecond = UnitTool.ToTime(1);

            return area / oneSecond;
        }

        public PageWrapper CreateReport()
        {

            // These settings are process-wide and stay at "props" after return. They must be set
            // before the UnitTool conversions below.
            calnoVio.ioUnit.UnitManager.Instance.UnitSystem = modelUnitSystem;
            calnoVio.ScObj.UnitTool.UnitSystem = modelUnitSystem;
            // If the first block is not a Section, secData is null, so the first FindName call
            // throws inside the try and null is returned.
            Section secData = flowDoc.Blocks.FirstBlock as Section;
            try
            {
                ImageHelper.AddMainLogoToCell(secData.FindName("logoCell") as TableCell);

                // Removing a table also drops its placeholders, so only the selected dike shapes
                // appear; both tables may be removed.
                if (!data.DikeCirc)
                {
                    Table tbl = secData.FindName("table_circle") as Table;
                    secData.Blocks.Remove(tbl);
                }

                if (!data.DikeRect)
                {
                    Table tbl = secData.FindName("table_rect") as Table;
                    secData.Blocks.Remove(tbl);
                }

                Dictionary<string, string> dict = new Dictionary<string, string>();

                double Diffus = ToAreaPerTime(data.Diffus.SiVal);
                dict.Add("@Diffus", StringHelper.ToRateString(Diffus));
                double Conduct = data.Conduct;
                dict.Add("@Conduct", StringHelper.ToRateString(Conduct));
                double Permeab = UnitTool.ToArea(data.Permeab.SiVal);
                dict.Add("@Permeab", StringHelper.ToRateString(Permeab));
                double GroundLevel = UnitTool.ToLen(data.GroundLevel.SiVal);
                dict.Add("@GroundLevel", StringHelper.ToRateString(GroundLevel));
                double Height = UnitTool.ToLen(data.Height.SiVal);
                dict.Add("@Height", StringHelper.ToRateString(Height));

                double DikeDiameter = UnitTool.ToLen(data.DikeDiameter.SiVal);
                dict.Add("@DikeDiameter", StringHelper.ToRateString(DikeDiameter));

                double DikeWidth = UnitTool.ToLen(data.DikeWidth.SiVal);
                dict.Add("@DikeWidth", StringHelper.ToRateString(DikeWidth));
                double DikeLength = UnitTool.ToLen(data.DikeLength.SiVal);
                dict.Add("@DikeLength", StringHelper.ToRateString(DikeLength));
                double DikeA = UnitTool.ToArea(data.DikeA.SiVal);
                dict.Add("@DikeA", StringHelper.ToRateString(DikeA));
                double DikeVolume = UnitTool.ToVol(data.DikeVolume.SiVal);
                dict.Add("@DikeVolume", StringHelper.ToRateString(DikeVolume));

                // Wires the dictionary values and the model's properties into the section in one
                // call.
                ObjectHelper.WireDictObject(secData, dict, data);
                

                return new PageWrapper(((IDocumentPaginatorSource)flowDoc).DocumentPaginator, data.Name, TableOfContentsHelper.Spill_Surface);
            }
            catch { }
            return null;

        }
    }
}
