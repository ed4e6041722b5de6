/*
 * Fills a Word template with vessel, relief-device and piping data read from project databases,
 * and saves one .docx file per scenario. It drives Word through COM interop and reports progress
 * to a BackgroundWorker. CollectTags opens the template once and builds the shared _tagsList of
 * placeholders. GenerateWordReport then handles each database file in turn: it builds a
 * ScenarioVesselRD per scenario, reopens the template, resolves each tag's text, replaces it in
 * the body and in section one's headers and footers, deletes relief-device tables that do not
 * apply, and saves. Database lookups go through GetDesc and GetVal, which prefix every key with
 * the _name field, so _name must be set to the current vessel or device before each lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.Word;
using calnoVio.ScObj;
using calnoVio.ReportCommon;
using calnoVio.Report.Model;
using calnoVio.ioUnit;

namespace calnoVio.WordReportGenerator
{
    public class WordReportGenerator
    {
        /// <summary>
        /// One placeholder. tagName is the text searched for in the body, fieldName is the form
        /// parsed to decide how the value is computed, and replaceBy holds the value for the
        /// scenario being processed. Entries are shared by all scenarios, so replaceBy keeps
        /// whatever an earlier scenario set unless the current pass assigns it again.
        /// </summary>
        private class tagValue
        {
            public tagValue()
            {
                tagName = "";
                replaceBy = "";
                fieldName = "";
                inHeader = false;
                inFooter = false;
                startLocation = 0;
                endLocation = 0;
            }

            public string tagName { get; set; }

            public string replaceBy { get; set; }

            public string fieldName { get; set; }

            /// <summary>
            /// When set, the replacement also runs in section 1's first-page and primary header or
            /// footer, using the "&lt;-...-/&gt;" spelling of the tag.
            /// </summary>
            public bool inHeader { get; set; }
            public bool inFooter { get; set; }

            /// <summary>
            /// Character positions of a scanned tag in the template's main text, recorded by
            /// CollectTags; fixed tags keep 0. Only startLocation is read, for sorting.
            /// </summary>
            public int startLocation { get; set; }
            public int endLocation { get; set; }
        }

        /// <summary>
        /// Orders tagValue entries by startLocation, largest first, because it compares y to x
        /// instead of x to y. An element that is not a tagValue fails the cast.
        /// </summary>
        public class DescendingStartLocationComparer : IComparer
        {
            int IComparer.Compare(Object xx, Object yy)
            {
                tagValue x = (tagValue)xx;
                tagValue y = (tagValue)yy;
                return y.startLocation.CompareTo(x.startLocation);
            }
        }

        /// <summary>
        /// Key prefix read by GetFullEntry; set to the vessel, PRV or RD name just before the
        /// lookups that belong to it.
        /// </summary>
        private string _name;
        private string _templateFile = "";
        /// <summary>
        /// Placeholder list filled by CollectTags, which only appends to it, then reused for every
        /// scenario of every database file.
        /// </summary>
        private ArrayList _tagsList = new ArrayList();

        /// <summary>
        /// Returns "OK" after all files are processed, or "cancelled" when the worker asks to stop.
        /// An exception inside one database file is reported as progress text at 0%, and the loop
        /// goes on to the next file. Each output is named after its scenario in outputDir, so
        /// scenarios with the same name are saved to the same path.
        /// </summary>
        public string GenerateWordReport(List<string> corFiles, string outputDir, List<object> scenarios, string reportTemplateFile, BackgroundWorker bkWorker, DoWorkEventArgs eventArgs)
        {
            _templateFile = reportTemplateFile;

            Microsoft.Office.Interop.Word.Application app = null;

            // Create an instance of Word
            try
            {
                app = new Microsoft.Office.Interop.Word.Application();
                // Keeps Word hidden and suppresses its alert dialogs, so prompts cannot stall the
                // automation.
                app.Visible = false;
                app.DisplayAlerts = Microsoft.Office.Interop.Word.WdAlertLevel.wdAlertsNone;
            }
            catch
            {
                // do nothing
            }

            // Progress counter, reset and reused later as the scenario counter during generation.
            var vesselIndex = 1;
            // Tags are collected once from the template before any database is opened, and every
            // output document is built from this same list.
            CollectTags(app, bkWorker);

            foreach (string corFile in corFiles)
            {
                var percentage = vesselIndex * 1.0 / corFile.Length;
                percentage *= 100.0;
                percentage = Math.Round(percentage);
                bkWorker.ReportProgress((int)percentage, string.Format("Reading {0} data...", Path.GetFileNameWithoutExtension(corFile)));
                // Every later GetDesc and GetVal call reads from this database until the next file
                // replaces it.
                SuperHelper.SetDb(new calnoVio.DBObj.DBManager(corFile));
                SuperHelper.SetUnitSystem(UnitSystem.English);

                try
                {
                    // Rebuilds the project from the same scenario objects against the database
                    // just selected.
                    ProjectHelper.Project = new ObjectBasedProject(scenarios, ReportMethodEnum.ScenarioBased);

                    var vesselNames = new List<string>();
                    var vesselList = new List<Vessel>();
                    var scenarioVesselRdList = new List<ScenarioVesselRD>();


                    var scenarioNameList = new ArrayList();
                    foreach (Scenario sc in ProjectHelper.Project.ScenarioList)
                    {
                        if (bkWorker.CancellationPending)
                        {
                            eventArgs.Cancel = true;
                            app.Quit(false);
                            return "cancelled";
                        }

                        scenarioNameList.Add(sc.Name);
                        // Names the scenario-data record. It is read from
                        // "{scenario}.scenario.i.Data" and falls back to "DEFAULT" when that entry
                        // is empty. The author is then read from that record; for example, an
                        // empty data entry gives the key "DEFAULT.scdata.i.Project.Designer".
                        var mots = "";
                        if (sc != null)
                            mots = SuperHelper.Db.GetDesc(string.Format("{0}.scenario.i.Data", sc.Name), "");
                        else
                            mots = SuperHelper.Db.GetDesc(string.Format("Default.scenario.i.Data"), "");

                        if (mots == "")
                            mots = "DEFAULT";

                        var author = SuperHelper.Db.GetDesc(string.Format("{0}.scdata.i.Project.Designer", mots), "");


                        // Bundles what one scenario's document needs. Relief devices come from the
                        // piping's ReliefDevice, InletRD and OutletRD slots with null slots
                        // skipped, so the list holds zero to three devices.
                        var scenarioVesselRd = new ScenarioVesselRD();
                        scenarioVesselRd.Scenario = sc.Name;
                        scenarioVesselRd.vessel = sc.Vessel;
                        scenarioVesselRd.author = author;
                        scenarioVesselRd.VesselNotes = Concat(scenarioVesselRd.vessel.Notes);
                        scenarioVesselRd.reliefDevices = new List<IReliefDevice>();
                        if (sc.Piping.ReliefDevice != null)
                            scenarioVesselRd.reliefDevices.Add(sc.Piping.ReliefDevice);
                        if (sc.Piping.InletRD != null)
                            scenarioVesselRd.reliefDevices.Add(sc.Piping.InletRD);
                        if (sc.Piping.OutletRD != null)
                            scenarioVesselRd.reliefDevices.Add(sc.Piping.OutletRD);
                        scenarioVesselRd.piping = sc.Piping;

                        scenarioVesselRdList.Add(scenarioVesselRd);
                    }

                    // Restarted so the generation phase reports its own progress from the first
                    // scenario.
                    vesselIndex = 1;
                    foreach (var scenarioVesselRd in scenarioVesselRdList)
                    {
                        if (bkWorker.CancellationPending)
                        {
                            eventArgs.Cancel = true;
                            app.Quit(false);
                            return "cancelled";
                        }
                        // Example: the third of eight scenarios gives 3/8*100 = 37.5, which rounds
                        // to 38. The first of eight gives 12.5, which Math.Round's default
                        // half-to-even rule rounds down to 12.
                        percentage = vesselIndex * 1.0 / scenarioVesselRdList.Count;
                        percentage *= 100.0;
                        percentage = Math.Round(percentage);
                        bkWorker.ReportProgress((int)percentage, string.Format("Generating Scenario report ({0}%)", percentage));
                        // Advanced before the "default" check, so skipped vessels still count
                        // toward the progress.
                        vesselIndex++;
                        var vesselName = scenarioVesselRd.vessel.Name;


                        // Vessels named "default" in any letter case produce no document.
                        if (vesselName.ToLower() == "default")
                            continue;


                        // Set only while <-PRV and <-RD tags are being resolved below, so they
                        // stay false when the template holds no such tags, even if the scenario
                        // has devices. The table pruning after replacement depends on them.
                        bool prvOnScenario = false;
                        bool rdOnScenario = false;


                        // Open a document
                        // Missing is a variable of type Object
                        Object oMissing = System.Reflection.Missing.Value;
                        Document doc;
                        var templateFile = _templateFile;

                        // The template is reopened from disk for each scenario. CollectTags closed
                        // its copy without saving, so the file still holds the original tags.
                        doc = app.Documents.Open(templateFile);

                        oMissing = System.Reflection.Missing.Value;

                        var myRange = doc.Range(ref oMissing, ref oMissing);

                        // Resolution pass: computes replaceBy for every tag without touching the
                        // document. The list is sorted, so fixed tags (startLocation 0) come after
                        // scanned tags found later in the text. As a result, [Discharge_To] is
                        // read after the PRV and RD tags have had the chance to fill DischargeTo.
                        for (var i2 = 0; i2 < _tagsList.Count; i2++)
                        {
                            if (bkWorker.CancellationPending)
                            {
                                eventArgs.Cancel = true;
                                doc.Close(false);
                                app.Quit(false);
                                return "cancelled";
                            }
                            var ele = (tagValue)_tagsList[i2];

                            if (ele.fieldName.StartsWith("<-Vessel"))
                            {
                                // Example: "<-Vessel_Name.vessel.i.Desc.Text/>" becomes
                                // "Vessel_Name.vessel.i.Desc.Text". The header is "Vessel_Name",
                                // and searchFor becomes "vessel.i.Desc.Text". A tag with no dot
                                // makes IndexOf return -1, and the Substring call throws.
                                var searchFor = ele.fieldName.Replace("<-", "").Replace("/>", "");
                                var header = searchFor.Substring(0, searchFor.IndexOf("."));
                                // Must be set before any lookup in this branch, so the keys become
                                // "{vesselName}.{searchFor}".
                                _name = vesselName;
                                searchFor = searchFor.Replace(header + ".", "");

                                var str = "";
                                var val = 0.0;

                                // The suffix picks the formatting. The tests do not overlap,
                                // because ".Get.ToCelsius", ".GetPressure" and ".GetUnit" do not
                                // end with ".Get".
                                if (searchFor.EndsWith(".Get"))
                                {
                                    // Reduces the key to a property name by removing "vessel",
                                    // then ".i.", then any remaining dots. For example,
                                    // "vessel.i.Temp.Get" gives "Temp", which is read through
                                    // GetPropValue as a Quantity and printed with its own
                                    // ToString.
                                    searchFor = searchFor.Substring(0, searchFor.Length - ".Get".Length).Replace("vessel", "").Replace(".i.", "").Replace(".", "");
                                    str = ((Quantity)scenarioVesselRd.vessel.GetPropValue(searchFor)).ToString();
                                }
                                else if (searchFor.EndsWith(".Get.ToCelsius"))
                                {
                                    searchFor = searchFor.Substring(0, searchFor.Length - ".Get.ToCelsius".Length).Replace("vessel", "").Replace(".i.", "").Replace(".", "");
                                    // Uses SiVal and converts it from kelvin to Celsius, so 373.15
                                    // prints as 100.
                                    val = ((Quantity)scenarioVesselRd.vessel.GetPropValue(searchFor)).SiVal;
                                    UnitConverter.Convert(UnitConverter.TEMP, UnitConverter.DEGK, UnitConverter.DEGC, ref val);
                                    str = val.ToString();
                                }
                                else if (searchFor.EndsWith(".GetPressure"))
                                {
                                    searchFor = searchFor.Substring(0, searchFor.Length - ".GetPressure".Length).Replace("vessel", "").Replace(".i.", "").Replace(".", "");
                                    // Uses Val rather than SiVal, converts it from PSIA to PSIG,
                                    // and rounds it to six decimals before adding the " PSIG"
                                    // label.
                                    val = ((Quantity)scenarioVesselRd.vessel.GetPropValue(searchFor)).Val;
                                    UnitConverter.Convert(UnitConverter.PRES, UnitConverter.PSIA, UnitConverter.PSIG, ref val);
                                    val = Math.Round(val, 6);
                                    str = val.ToString() + " PSIG";
                                }
                                else if (searchFor.EndsWith(".GetUnit") || searchFor.EndsWith(".GetUnit.ToInch"))
                                {
                                    // Placeholder Quantity that each matching unit branch
                                    // replaces. If no unit branch matches, str stays empty and the
                                    // tag is replaced with nothing.
                                    var qt = new Quantity(UnitConverter.LENGTH, 0.0);
                                    if (searchFor.Contains(".Mass.GetUnit"))
                                    {
                                        searchFor = searchFor.Replace(".Mass.GetUnit", "");
                                        // The ".o." test is passed as isOutput, but GetFullEntry
                                        // does not use it, so the key is "{_name}.{searchFor}"
                                        // either way.
                                        val = GetVal(searchFor, searchFor.Contains(".o."));
                                        qt = new Quantity(UnitConverter.MASS, val);
                                        str = qt.ToString("0");
                                    }
                                    else if (searchFor.Contains(".Length.GetUnit"))
                                    {
                                        // Checked before the suffix is stripped. The longer suffix
                                        // is removed first so ".ToInch" is not left behind.
                                        // Example: "vessel.i.Dia.Length.GetUnit.ToInch" is read as
                                        // "vessel.i.Dia", converted from metres to inches and
                                        // rounded to two places with " in". Without ".ToInch", the
                                        // Quantity is formatted as "0.00".
                                        var hasInches = searchFor.Contains(".ToInch");
                                        searchFor = searchFor.Replace(".Length.GetUnit.ToInch", "")
                                                             .Replace(".Length.GetUnit", "");
                                        val = GetVal(searchFor, searchFor.Contains(".o."));
                                        qt = new Quantity(UnitConverter.LENGTH, val);
                                        val = qt.Val;
                                        if (hasInches)
                                        {
                                            UnitConverter.Convert(UnitConverter.LENGTH, UnitConverter.METERS, UnitConverter.INCHES, ref val);
                                            val = Math.Round(val, 2);
                                            str = val.ToString() + " in";
                                        }
                                        else
                                            str = qt.ToString("0.00");
                                    }
                                    else if (searchFor.Contains(".Pressure.GetUnit"))
                                    {
                                        searchFor = searchFor.Replace(".Pressure.GetUnit", "");
                                        val = GetVal(searchFor, searchFor.Contains(".o."));
                                        qt = new Quantity(UnitConverter.PRES, val);
                                        str = qt.ToString();
                                    }
                                    else if (searchFor.Contains(".Area.GetUnit"))
                                    {
                                        searchFor = searchFor.Replace(".Area.GetUnit", "");
                                        val = GetVal(searchFor, searchFor.Contains(".o."));
                                        // The area value is converted from metres to feet under
                                        // the AREA category and printed without a unit label.
                                        UnitConverter.Convert(UnitConverter.AREA, UnitConverter.METERS, UnitConverter.FEET, ref val);
                                        str = val.ToString();

                                    }
                                    else if (searchFor.Contains(".Volume.GetUnit"))
                                    {
                                        searchFor = searchFor.Replace(".Volume.GetUnit", "");
                                        val = GetVal(searchFor, searchFor.Contains(".o."));
                                        qt = new Quantity(UnitConverter.VOLUME, val);
                                        str = qt.ToString("0");
                                    }
                                }
                                else if (searchFor.EndsWith(".Value"))
                                {
                                    if (searchFor.Length > 3)
                                        searchFor = searchFor.Substring(0, searchFor.Length - ".Value".Length);
                                    // GetVal returns NaN when the entry is missing, and NaN prints
                                    // as the text "NaN".
                                    val = GetVal(searchFor, searchFor.Contains(".o."));
                                    str = val.ToString();
                                }
                                else
                                {
                                    // Any tag not matched above is handled as a ".Text" tag: its
                                    // last five characters are removed, whatever they are, and
                                    // GetDesc returns the stored text or "" when it is missing.
                                    if (searchFor.Length > 3)
                                        searchFor = searchFor.Substring(0, searchFor.Length - ".Text".Length);
                                    str = GetDesc(searchFor, searchFor.Contains(".o."));
                                }

                                ele.replaceBy = str;
                            }
                            else if (ele.fieldName.StartsWith("<-PRV"))
                            {
                                // Every PRV on the scenario is visited and each one overwrites
                                // replaceBy, so with several PRVs the last one in reliefDevices
                                // supplies the value. _name switches to that PRV for its lookups.
                                foreach (var rd in scenarioVesselRd.reliefDevices)
                                {
                                    if (rd is PRV)
                                    {
                                        prvOnScenario = true;
                                        var prv = (PRV)rd;
                                        _name = prv.Name;

                                        var searchFor = ele.fieldName.Replace("<-", "").Replace("/>", "");
                                        var header = searchFor.Substring(0, searchFor.IndexOf("."));
                                        searchFor = searchFor.Replace(header + ".", "");

                                        var str = "";
                                        var val = 0.0;

                                        // Filled by the first device lookup that returns non-empty
                                        // text, then kept for the rest of the scenario. It is read
                                        // by the [Discharge_To] tag.
                                        if (string.IsNullOrEmpty(scenarioVesselRd.DischargeTo))
                                            scenarioVesselRd.DischargeTo = GetDesc("prv.i.spec.disto");

                                        if (searchFor.EndsWith(".Get"))
                                        {
                                            // Same property-name reduction as the vessel branch,
                                            // with "prv" removed instead of "vessel". The value is
                                            // printed with three decimals plus its unit label.
                                            searchFor = searchFor.Substring(0, searchFor.Length - ".Get".Length).Replace("prv", "").Replace(".i.", "").Replace(".", "");
                                            var tmpVal = ((Quantity)prv.GetPropValue(searchFor));
                                            val = tmpVal.Val;
                                            str = val.ToString("0.000") + " " + tmpVal.UnitDisplay;
                                        }
                                        else if (searchFor.EndsWith(".GetPressure"))
                                        {
                                            searchFor = searchFor.Replace(".GetPressure", "");
                                            val = GetVal(searchFor, searchFor.Contains(".o."));
                                            // Unlike the vessel branch, this takes the stored
                                            // database value as BARG and converts it to PSIG.
                                            UnitConverter.Convert(UnitConverter.PRES, UnitConverter.BARG, UnitConverter.PSIG, ref val);
                                            str = val.ToString("0.000") + " PSIG";
                                        }
                                        else if (searchFor.EndsWith(".GetUnit"))
                                        {
                                            // This PRV branch has no pressure case, so a PRV
                                            // ".Pressure.GetUnit" tag resolves to empty text.
                                            var qt = new Quantity(UnitConverter.LENGTH, 0.0);
                                            if (searchFor.Contains(".Mass.GetUnit"))
                                            {
                                                searchFor = searchFor.Replace(".Mass.GetUnit", "");
                                                val = GetVal(searchFor, searchFor.Contains(".o."));
                                                qt = new Quantity(UnitConverter.MASS, val);
                                                var tmpVal = qt.Val;
                                                str = tmpVal.ToString("0.000") + " " + qt.UnitDisplay;
                                            }
                                            else if (searchFor.Contains(".Length.GetUnit"))
                                            {
                                                searchFor = searchFor.Replace(".Length.GetUnit", "");
                                                val = GetVal(searchFor, searchFor.Contains(".o."));
                                                qt = new Quantity(UnitConverter.LENGTH, val);
                                                var tmpVal = qt.Val;
                                                str = tmpVal.ToString("0.000") + " " + qt.UnitDisplay;
                                            }
                                            else if (searchFor.Contains(".Area.GetUnit"))
                                            {
                                                searchFor = searchFor.Replace(".Area.GetUnit", "");
                                                val = GetVal(searchFor, searchFor.Contains(".o."));
                                                UnitConverter.Convert(UnitConverter.AREA, UnitConverter.METERS, UnitConverter.FEET, ref val);
                                                str = val.ToString("0.000");
                                            }
                                            else if (searchFor.Contains(".Volume.GetUnit"))
                                            {
                                                searchFor = searchFor.Replace(".Volume.GetUnit", "");
                                                val = GetVal(searchFor, searchFor.Contains(".o."));
                                                qt = new Quantity(UnitConverter.VOLUME, val);
                                                var tmpVal = qt.Val;
                                                str = tmpVal.ToString("0.000") + " " + qt.UnitDisplay;
                                            }
                                        }
                                        else if (searchFor.EndsWith(".Value"))
                                        {
                                            if (searchFor.Length > 3)
                                                searchFor = searchFor.Substring(0, searchFor.Length - ".Value".Length);
                                            val = GetVal(searchFor, searchFor.Contains(".o."));
                                            str = val.ToString("0.000");
                                        }
                                        else
                                        {
                                            if (searchFor.Length > 3)
                                                searchFor = searchFor.Substring(0, searchFor.Length - ".Text".Length);
                                            str = GetDesc(searchFor, searchFor.Contains(".o."));
                                        }

                                        ele.replaceBy = str;
                                    }
                                }
                            }
                            else if (ele.fieldName.StartsWith("<-RD"))
                            {
                                // Same structure as the PRV branch, but for RD devices. It has no
                                // ".Get" case, so an RD tag ending in ".Get" falls through to the
                                // ".Text" handling.
                                foreach (var rd in scenarioVesselRd.reliefDevices)
                                {
                                    if (rd is RD)
                                    {
                                        rdOnScenario = true;
                                        var r = (RD)rd;
                                        _name = r.Name;

                                        var searchFor = ele.fieldName.Replace("<-", "").Replace("/>", "");
                                        var header = searchFor.Substring(0, searchFor.IndexOf("."));
                                        searchFor = searchFor.Replace(header + ".", "");

                                        var str = "";
                                        var val = 0.0;

                                        if (string.IsNullOrEmpty(scenarioVesselRd.DischargeTo))
                                            scenarioVesselRd.DischargeTo = GetDesc("rd.i.spec.disto");


                                        if (searchFor.EndsWith(".GetPressure"))
                                        {
                                            searchFor = searchFor.Replace(".GetPressure", "");
                                            val = GetVal(searchFor, searchFor.Contains(".o."));
                                            UnitConverter.Convert(UnitConverter.PRES, UnitConverter.BARG, UnitConverter.PSIG, ref val);
                                            str = val.ToString("0.000") + " PSIG";
                                        }
                                        else if (searchFor.EndsWith(".GetUnit"))
                                        {
                                            var qt = new Quantity(UnitConverter.LENGTH, 0.0);
                                            if (searchFor.Contains(".Mass.GetUnit"))
                                            {
                                                searchFor = searchFor.Replace(".Mass.GetUnit", "");
                                                val = GetVal(searchFor, searchFor.Contains(".o."));
                                                qt = new Quantity(UnitConverter.MASS, val);
                                                var tmpVal = qt.Val;
                                                str = tmpVal.ToString("0.000") + " " + qt.UnitDisplay;
                                            }
                                            else if (searchFor.Contains(".Length.GetUnit"))
                                            {
                                                searchFor = searchFor.Replace(".Length.GetUnit", "");
                                                val = GetVal(searchFor, searchFor.Contains(".o."));
                                                qt = new Quantity(UnitConverter.LENGTH, val);
                                                var tmpVal = qt.Val;
                                                str = tmpVal.ToString("0.000") + " " + qt.UnitDisplay;
                                            }
                                            else if (searchFor.Contains(".Pressure.GetUnit"))
                                            {
                                                searchFor = searchFor.Replace(".Pressure.GetUnit", "");
                                                val = GetVal(searchFor, searchFor.Contains(".o."));
                                                qt = new Quantity(UnitConverter.PRES, val);
                                                var tmpVal = qt.Val;
                                                str = tmpVal.ToString("0.000") + " " + qt.UnitDisplay;
                                            }
                                            else if (searchFor.Contains(".Area.GetUnit"))
                                            {
                                                searchFor = searchFor.Replace(".Area.GetUnit", "");
                                                val = GetVal(searchFor, searchFor.Contains(".o."));
                                                UnitConverter.Convert(UnitConverter.AREA, UnitConverter.METERS, UnitConverter.FEET, ref val);
                                                str = val.ToString("0.000");
                                            }
                                            else if (searchFor.Contains(".Volume.GetUnit"))
                                            {
                                                searchFor = searchFor.Replace(".Volume.GetUnit", "");
                                                val = GetVal(searchFor, searchFor.Contains(".o."));
                                                qt = new Quantity(UnitConverter.VOLUME, val);
                                                var tmpVal = qt.Val;
                                                str = tmpVal.ToString("0.000") + " " + qt.UnitDisplay;
                                            }
                                        }
                                        else if (searchFor.EndsWith(".Value"))
                                        {
                                            if (searchFor.Length > 3)
                                                searchFor = searchFor.Substring(0, searchFor.Length - ".Value".Length);
                                            val = GetVal(searchFor, searchFor.Contains(".o."));
                                            str = val.ToString("0.000");
                                        }
                                        else
                                        {
                                            if (searchFor.Length > 3)
                                                searchFor = searchFor.Substring(0, searchFor.Length - ".Text".Length);
                                            str = GetDesc(searchFor, searchFor.Contains(".o."));
                                        }

                                        ele.replaceBy = str;
                                    }
                                }
                            }
                            else if (ele.fieldName.StartsWith("<-Piping"))
                            {
                                // Piping tags are resolved only when they end in ".Calculate". Any
                                // such tag gets the first piping element's IDi, printed with three
                                // decimals and " in", whatever the rest of the tag says.
                                var searchFor = ele.fieldName.Replace("<-", "").Replace("/>", "");
                                if (searchFor.EndsWith(".Calculate"))
                                {
                                    // A scenario without piping skips the tag, so its replaceBy
                                    // keeps the value from an earlier scenario.
                                    if (scenarioVesselRd.piping == null)
                                        continue;

                                    var header = searchFor.Substring(0, searchFor.IndexOf("."));
                                    var str = "";
                                    var val = 0.0;
                                    // Needs at least one element in PipingElmList.
                                    val = scenarioVesselRd.piping.PipingElmList[0].IDi;
                                    searchFor = searchFor.Replace(header + ".", "");
                                    str = val.ToString("0.000") + " in";

                                    ele.replaceBy = str;
                                }
                            }
                            else if (ele.fieldName.StartsWith("["))
                            {
                                // Fixed bracket tags map straight to ScenarioVesselRD fields.
                                // [Current_Date] has no case here and keeps the date text set in
                                // CollectTags.
                                if (ele.fieldName == "[Scenario_Connectivity]")
                                    ele.replaceBy = scenarioVesselRd.Scenario;
                                else if (ele.fieldName == "[Author]")
                                    ele.replaceBy = scenarioVesselRd.author;
                                else if (ele.fieldName == "[Discharge_To]")
                                    ele.replaceBy = scenarioVesselRd.DischargeTo ?? "";
                                else if (ele.fieldName == "[Vessel_Notes]")
                                    ele.replaceBy = scenarioVesselRd.VesselNotes;
                            }

                            _tagsList[i2] = ele;
                        }

                        // Replacement pass over the same list, writing each resolved value into
                        // the open copy.
                        foreach (tagValue ele in _tagsList)
                        {
                            if (bkWorker.CancellationPending)
                            {
                                eventArgs.Cancel = true;
                                doc.Close(false);
                                app.Quit(false);
                                return "cancelled";
                            }

                            oMissing = System.Reflection.Missing.Value;
                            // Each tag starts from the whole main text again, because a successful
                            // Find shrinks the range to the match.
                            myRange = doc.Range(ref oMissing, ref oMissing);

                            // Word's Find limits the length of replacement text. Values of 253
                            // characters or more are therefore written by finding the first
                            // occurrence, deleting it and setting the range text, so only that
                            // first occurrence is replaced.
                            if (ele.replaceBy.Length < 253)
                            {
                                myRange.Find.Execute(ele.tagName, null, null, null,
                                    null, null, null, null, null,
                                    ele.replaceBy, WdReplace.wdReplaceAll,
                                    Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                            }
                            else
                            {
                                if (myRange.Find.Execute(ele.tagName, Type.Missing, Type.Missing, Type.Missing,
                                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                    Type.Missing))
                                {
                                    // After a successful Execute the range covers just the found
                                    // tag, so Delete and the Text assignment replace exactly that
                                    // span.
                                    myRange.Delete();
                                    myRange.Text = ele.replaceBy;
                                }
                            }

                            // Headers and footers use the "<-...-/>" spelling, so "[Author]"
                            // becomes "<-Author/>". Scanned tags already have that form and pass
                            // through unchanged.
                            var tagInHeaderAndFooter = ele.tagName.Replace("[", "<-").Replace("]", "/>");
                            // Only section 1's first-page and primary headers are searched; other
                            // sections and even-page headers are not.
                            if (ele.inHeader)
                            {
                                myRange = doc.Sections[1].Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range;
                                myRange.Find.Execute(tagInHeaderAndFooter, null, null, null,
                                    null, null, null, null, null,
                                    ele.replaceBy, WdReplace.wdReplaceAll,
                                    Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                                myRange = doc.Sections[1].Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range;
                                myRange.Find.Execute(tagInHeaderAndFooter, null, null, null,
                                    null, null, null, null, null,
                                    ele.replaceBy, WdReplace.wdReplaceAll,
                                    Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                            }
                            if (ele.inFooter)
                            {
                                myRange = doc.Sections[1].Footers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range;
                                myRange.Find.Execute(tagInHeaderAndFooter, null, null, null,
                                    null, null, null, null, null,
                                    ele.replaceBy, WdReplace.wdReplaceAll,
                                    Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                                myRange = doc.Sections[1].Footers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range;
                                myRange.Find.Execute(tagInHeaderAndFooter, null, null, null,
                                    null, null, null, null, null,
                                    ele.replaceBy, WdReplace.wdReplaceAll,
                                    Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                            }
                        }

                        // ToList takes a snapshot of the tables, so deleting one does not disturb
                        // the loop over Word's live Tables collection.
                        foreach (Table table in doc.Tables.Cast<Table>().ToList())
                        {
                            if (bkWorker.CancellationPending)
                            {
                                eventArgs.Cancel = true;
                                doc.Close(false);
                                app.Quit(false);
                                return "cancelled";
                            }

                            // Word ends every cell's text with "\r" followed by the end-of-cell
                            // character 7, so each comparison includes both. A table is identified
                            // by its first cell alone.
                            var cellText = table.Rows[1].Cells[1].Range.Text;
                            if (cellText == "PSV\r" + Convert.ToChar(7).ToString()) // PSV, \r and \u0007
                            {
                                if (!prvOnScenario)
                                    table.Delete();
                            }
                            else if (cellText == "RUPTURE DISK\r" + Convert.ToChar(7).ToString())  // RUPTURE DISK
                            {
                                if (!rdOnScenario)
                                    table.Delete();
                            }
                            else if (cellText == "RELIEF DEVICES:\r" + Convert.ToChar(7).ToString())  //  RELIEF DEVICES:
                            {
                                // A two-row RELIEF DEVICES table is removed when a device exists
                                // but its second row reads "N/A" or "NA". A table with any other
                                // row count is removed only when the scenario has neither a PRV
                                // nor an RD.
                                if (table.Rows.Count == 2)
                                {
                                    if (rdOnScenario || prvOnScenario)
                                    {
                                        var cellContentText = table.Rows[2].Cells[1].Range.Text;
                                        if (cellContentText == "N/A\r" + Convert.ToChar(7).ToString() ||
                                            cellContentText == "NA\r" + Convert.ToChar(7).ToString())
                                            table.Delete();
                                    }
                                }
                                else
                                {
                                    if (!rdOnScenario && !prvOnScenario)
                                        table.Delete();
                                }
                            }
                        }


                        // Save the document
                        object filename = Path.Combine(outputDir, scenarioVesselRd.Scenario + ".docx");
                        // Saves to the output path, so the template file on disk keeps its tags
                        // for the next scenario.
                        doc.SaveAs2(ref filename);
                        doc.Close(false);
                    }
                }
                catch (Exception ex)
                {
                    // The error goes out as progress text rather than being rethrown, and
                    // processing continues with the next database file.
                    bkWorker.ReportProgress(0, ex.Message);
                }
            }

            // Quits without saving any document still open.
            app.Quit(false);
            return "OK";
        }


        /// <summary>
        /// Joins the lines with line breaks, giving the first line a leading space and the last no
        /// trailing break. ["a","b","c"] yields " a", "b", "c" on three lines. A single item gets a
        /// space and a trailing break, because the first-item test wins. An empty list gives "".
        /// </summary>
        static string Concat(List<string> source)
        {
            var sb = new System.Text.StringBuilder();
            var index = 1;
            foreach (var str in source)
            {
                // The builder is empty only before the first item, since AppendLine(" " + str)
                // always adds characters.
                if (string.IsNullOrEmpty(sb.ToString()))
                    sb.AppendLine(" " + str);
                else if (index == source.Count)
                    sb.Append(str);
                else
                    sb.AppendLine(str);
                index++;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Opens the template and adds seven fixed tags. It then scans the main text for each
        /// "&lt;-...-/&gt;" placeholder and records every distinct one once. Finally it sorts the
        /// list and closes the template without saving.
        /// </summary>
        private void CollectTags(Microsoft.Office.Interop.Word.Application app, System.ComponentModel.BackgroundWorker bkWorker)
        {
            bkWorker.ReportProgress(0, "Loading template...");
            Documents docs = app.Documents;

            // Open a document
            // Missing is a variable of type Object
            Object oMissing = System.Reflection.Missing.Value;

            var templateFile = _templateFile;
            Document doc = docs.Open(templateFile);

            Range myRange = doc.Range(ref oMissing, ref oMissing);

            bkWorker.ReportProgress(0, "Reading template...");
            var startTag = "<-";
            var endTag = "/>";

            myRange.Find.ClearFormatting();

            // Fixed tags keep startLocation 0, so after the descending sort they follow tags found
            // at later positions.
            var tagValue2 = new tagValue();
            tagValue2.fieldName = "[Scenario_Connectivity]";
            tagValue2.tagName = "[Scenario_Connectivity]";
            tagValue2.replaceBy = "";
            _tagsList.Add(tagValue2);

            var tagValue3 = new tagValue();
            tagValue3.fieldName = "<-Vessel_Name.V.Text/>";
            tagValue3.tagName = "<-Vessel_Name.V.Text/>";
            tagValue3.inHeader = true;
            tagValue3.replaceBy = "";
            _tagsList.Add(tagValue3);

            var tagValue4 = new tagValue();
            tagValue4.fieldName = "[Author]";
            tagValue4.tagName = "[Author]";
            tagValue4.inHeader = false;
            tagValue4.replaceBy = "";
            _tagsList.Add(tagValue4);

            var tagValue5 = new tagValue();
            tagValue5.fieldName = "[Discharge_To]";
            tagValue5.tagName = "[Discharge_To]";
            tagValue5.inHeader = false;
            tagValue5.replaceBy = "";
            _tagsList.Add(tagValue5);

            var tagValue6 = new tagValue();
            tagValue6.fieldName = "[Vessel_Notes]";
            tagValue6.tagName = "[Vessel_Notes]";
            tagValue6.inHeader = false;
            tagValue6.replaceBy = "";
            _tagsList.Add(tagValue6);

            var tagValue7 = new tagValue();
            tagValue7.fieldName = "<-Vessel_Name.vessel.i.Desc.Text/>";
            tagValue7.tagName = "<-Vessel_Name.vessel.i.Desc.Text/>";
            tagValue7.inHeader = true;
            tagValue7.replaceBy = "";
            _tagsList.Add(tagValue7);

            var tagValue8 = new tagValue();
            tagValue8.fieldName = "[Current_Date]";
            tagValue8.tagName = "[Current_Date]";
            // Computed once here, so all documents from one run share the same date text.
            tagValue8.replaceBy = DateTime.Now.ToShortDateString();
            _tagsList.Add(tagValue8);


            // Each tag found is rewritten in this open copy to the "[...]" form, which contains no
            // "<-", so the next Find moves on to a new tag. Because all copies of a tag are
            // rewritten at once, each distinct tag is added only once.
            while (myRange.Find.Execute(startTag, null, null, null, null, null, null, null, null, null, null, null, null, null, null))
            {
                int start = myRange.Start;
                myRange = doc.Range(ref oMissing, ref oMissing);
                // Reads a 150-character window from the tag start and cuts it after the first
                // "/>". For example, "<-PRV_Name.prv.i.Set.GetPressure/> more" yields the tag
                // alone. If no "/>" falls within the window, IndexOf gives -1, the cut keeps one
                // character, and the header Substring below throws.
                myRange = doc.Range(start, start + 150);
                var nonPrefix = myRange.Text.Substring(0, myRange.Text.IndexOf(endTag) + endTag.Length);
                myRange = doc.Range(start, start + nonPrefix.Length);

                var ele = new tagValue();
                ele.startLocation = myRange.Start;
                ele.endLocation = myRange.End;
                ele.fieldName = nonPrefix;
                var search = nonPrefix.Replace(startTag, "").Replace(endTag, "");
                var header = search.Substring(0, search.IndexOf("."));
                ele.tagName = nonPrefix;

                myRange = doc.Range(ref oMissing, ref oMissing);
                myRange.Find.Execute(nonPrefix, null, null, null,
                                     null, null, null, null, null,
                                     nonPrefix.Replace(startTag, "[").Replace(endTag, "]"), WdReplace.wdReplaceAll,
                                     Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                myRange.Find.ClearFormatting();

                _tagsList.Add(ele);
            }

            // Puts later tags first; the fixed tags and any tag at position 0 end up last.
            _tagsList.Sort(new DescendingStartLocationComparer());

            // Closed without saving, so the bracket rewrites made during the scan never reach the
            // template file.
            doc.Close(false);
        }


        /// <summary>
        /// Reads the text stored under "{_name}.{entry}", returning "" when it is missing.
        /// </summary>
        protected string GetDesc(string entry, bool isOutput = false)
        {
            var str = SuperHelper.Db.GetDesc(GetFullEntry(entry, isOutput), "");
            return str;
        }

        /// <summary>
        /// Reads the number stored under "{_name}.{entry}", returning NaN when it is missing.
        /// </summary>
        protected double GetVal(string entry, bool isOutput = false)
        {
            return SuperHelper.Db.GetVal(GetFullEntry(entry, isOutput), double.NaN);
        }

        /// <summary>
        /// Reads the two-dimensional array stored under a key built the same way.
        /// </summary>
        protected double[,] GetArray(string entry, bool isOutput = false)
        {
            return SuperHelper.Db.GetArray2(GetFullEntry(entry, false));
        }

        /// <summary>
        /// Builds the key from the current _name; isOutput does not affect it. Example: _name
        /// "Tank1" with entry "vessel.i.Desc" gives "Tank1.vessel.i.Desc".
        /// </summary>
        private string GetFullEntry(string entry, bool isOutput = false)
        {
            return string.Format("{0}.{1}", _name, entry);
        }

        /// <summary>
        /// Data for one scenario, gathered before any document is opened. DischargeTo starts null
        /// and is filled during tag resolution by the PRV and RD branches.
        /// </summary>
        private class ScenarioVesselRD
        {
            public string Scenario { get; set; }
            public Vessel vessel { get; set; }
            public List<IReliefDevice> reliefDevices { get; set; }
            public Piping piping { get; set; }
            public string author { get; set; }

            public string DischargeTo { get; set; }
            public string VesselNotes { get; set; }
        }
    }
}
