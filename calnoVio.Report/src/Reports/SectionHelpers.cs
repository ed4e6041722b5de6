/*
 * Builds WPF FlowDocument content for calculation reports: a page-sized document shell, note
 * sections, a calculation header table, stream composition tables, and capacity-scenario sections
 * with optional charts. Most builders load a named XAML template and serialize one template row
 * with XamlWriter. They then clear the row group and re-parse that row text once per data item
 * after replacing @-placeholders, so every generated row keeps the template's formatting. Values
 * come from the shared SuperHelper.Db store through string keys built from scenario and model
 * names, and pass through UnitTool conversions before being formatted. Failures are mostly logged
 * or swallowed and show up as a null or partly filled section.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Markup;
using calnoVio.Report.Common;
using calnoVio.Report.Model;
using calnoVio.Report.Model.Methods;
using calnoVio.Report.Reports.Charts;
using calnoVio.ReportCommon;
using calnoVio.ScObj;
using calnoVio.DBObj;
using calnoVio.Report.Tools;
using Helpers;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;

namespace calnoVio.Report.Reports
{
    /// <summary>
    /// Stateless static helpers. Each method works only from its arguments, the loaded XAML
    /// templates and SuperHelper.Db, so no call order is needed between them.
    /// </summary>
    public static class SectionHelpers
    {
        #region Common

        /// <summary>
        /// The page is 816 x 1056 device-independent units at 96 per inch, which is 8.5 x 11
        /// inches, with a 96-unit (one-inch) padding on every side.
        /// </summary>
        public static FlowDocument GetA4Doc()
        {
            // An infinite ColumnWidth keeps the FlowDocument in one column spanning the page
            // width, instead of letting WPF split the text into several columns.
            var doc = new FlowDocument()
            {
                ColumnWidth = double.PositiveInfinity,
                PageWidth = 816.0,
				PageHeight = 1056.0,
                PagePadding = new Thickness(96.0),
                FontFamily = new FontFamily("Times New Roman")
            };

            return doc;
        }

        /// <summary>
        /// Walks a fixed template shape: the section's first block must be a Table whose first row,
        /// first cell, first paragraph and first inline are a Paragraph and a Run. Any other shape
        /// makes an as-cast yield null, and the following access throws NullReferenceException.
        /// </summary>
        public static void SetSectionTitle(Section sec, string text)
        {
            var tbl = sec.Blocks.FirstBlock as Table;
            var row = tbl.RowGroups[0].Rows[0];
            var cell = row.Cells[0];
            var para = cell.Blocks.FirstBlock as Paragraph;
            var run = para.Inlines.FirstInline as Run;

            run.Text = text;
        }

        /// <summary>
        /// Extension form of the same walk, starting at a row group. Only the first row's first
        /// cell's first Run is changed; other rows and inlines keep their template text.
        /// </summary>
        public static void SetRowGroupText(this TableRowGroup trg, string text)
        {
            var row = trg.Rows[0];
            var cell = row.Cells[0];
            var para = cell.Blocks.FirstBlock as Paragraph;
            var run = para.Inlines.FirstInline as Run;

            run.Text = text;
        }

        /// <summary>
        /// Same walk starting from a single row; the text replaces the first Run of the row's first
        /// cell.
        /// </summary>
        public static void SetRowText(TableRow tr, string text)
        {
            var cell = tr.Cells[0];
            var para = cell.Blocks.FirstBlock as Paragraph;
            var run = para.Inlines.FirstInline as Run;

            run.Text = text;
        }

        /// <summary>
        /// Placeholders are replaced in the raw XAML text before parsing. The title and note
        /// therefore become part of the markup that XamlReader.Parse reads, rather than being set
        /// on objects afterwards.
        /// </summary>
        public static Section GetNoteSection(string title, string note)
        {
            string xaml = XamlHelper.LoadString("Sections.NoteSection");
            var dict = new Dictionary<string, string>()
            {
                { "@Title", title },
                { "@Note", note },
            };
            string str = StringHelper.WireDict(xaml, dict, true);

            return XamlReader.Parse(str) as Section;
        }

        /// <summary>
        /// Row group 0 of the template holds the title. Row group 1 holds one template row, which
        /// is cloned once per note. With a scenario and a title containing "APPLICABILITY",
        /// rate-dependent scenarios get a pressure note and a mass-flow note ahead of the caller's
        /// notes. The caller's list is changed only while the rows are built.
        /// </summary>
        public static Section GetNoteListSection(string title, List<string> noteList, Scenario strScenario = null)
        {
            bool rateDependent = false;
            var sec = XamlHelper.Load<Section>("Sections.NoteListSection");
            var tbl = sec.Blocks.FirstBlock as Table;
            var row = tbl.RowGroups[0].Rows[0];
            var cell = row.Cells[0];
            var para = cell.Blocks.FirstBlock as Paragraph;
            var run = para.Inlines.FirstInline as Run;

            run.Text = title;

            // The first row of row group 1 is the pattern for every note row; the row group ends
            // up holding exactly one row per note.
            var trg = tbl.RowGroups[1];
            var tr = trg.Rows[0];
            // A WPF element can belong to only one parent, so the row is saved as XAML text and
            // re-parsed for each note to get independent copies with the same formatting.
            string str = XamlWriter.Save(tr);
            trg.Rows.Clear();

            try
            {
                // The Scenario is passed on through string interpolation, i.e. its ToString(),
                // which becomes the key prefix for the database lookups.
                if ((strScenario != null) && (title.Contains("APPLICABILITY")))
                {
                    rateDependent = SectionHelpers.CheckIsRateDependant($"{strScenario}");
                }

                List<string> massFlowPres;

                // GetMassFlowAndPressure returns the pressure note first and the flow note second.
                // Example: notes ["A","B"] become [Pressure, Flow, "A", "B"] before the rows are
                // generated.
                if (rateDependent) 
                {
                    massFlowPres = GetMassFlowAndPressure($"{strScenario}");

                    noteList.Insert(0, massFlowPres[0]); // Insert at position 0
                    noteList.Insert(1, massFlowPres[1]); // Insert at position 1   
                }

                foreach (var note in noteList)
                {
                    var tr2 = XamlReader.Parse(str) as TableRow;
                    trg.Rows.Add(tr2);

                    var cell2 = tr2.Cells[0];
                    var para2 = cell2.Blocks.FirstBlock as Paragraph;
                    var run2 = para2.Inlines.FirstInline as Run;
                    run2.Text = note;
                }

                // Index 1 is removed before index 0 so that the second removal still hits the
                // first inserted note. With [P, F, A, B], RemoveAt(1) gives [P, A, B] and
                // RemoveAt(0) gives [A, B]; the reverse order would drop "A" instead of F.
                if (rateDependent)
                {
                    noteList.RemoveAt(1);
                    noteList.RemoveAt(0);
                }

            }
            catch (Exception ex)
            {
                // The exception is logged, and the section is still returned with whatever rows
                // were added before the failure.
                Global.writeLog(ex.Message, true, ex);
            }

            return sec;
        }

        /// <summary>
        /// Returns exactly two strings, pressure first and then mass flow. GetNoteListSection
        /// relies on both the count and the order when it inserts and later removes them. Both
        /// values are formatted with StringHelper.ToRateString and followed by the unit
        /// abbreviations currently selected for display.
        /// </summary>
        public static List<string> GetMassFlowAndPressure (string strScenario)
        {

            double massFlow = 0;
            double presRate = 0;
            string units = string.Empty;
            string theNote = string.Empty;
            var massCom = new List<string>();


            // for rateDependent == true, pressure and mass flow are calculated
            // independently at each rate (for relief loads they are not
            // constant values). Therefore, we need to use the constant
            // system pressure to enter the note to the report.

            // get system pressure
            presRate = GetRateDepVal(strScenario, "Pres");

            // get display unit for pressure
            string pUnitAbbrev = UnitHelper.GetCurrentUnitDisplay("P");

            // set up note to be entered
            theNote = string.Format("The System Pressure is {0} {1}", StringHelper.ToRateString(presRate), pUnitAbbrev);
            massCom.Clear();
            massCom.Add(theNote);

            // get system mass flow
            massFlow = GetRateDepVal(strScenario, "Flow");

            // get display units for mass flow
            string massUnitAbbrev = UnitHelper.GetCurrentUnitDisplay("Mass");
            // The flow unit is built from two separate settings, the mass abbreviation and the
            // time abbreviation, joined as mass/time in the note text.
            string timeUnitAbbrev = UnitHelper.GetCurrentUnitDisplay("Time");

            // set up note to be entered
            theNote = string.Format("The System Mass Flow is {0} {1}/{2}", StringHelper.ToRateString(massFlow), massUnitAbbrev, timeUnitAbbrev);
            massCom.Add(theNote);

            return massCom;

        }

        /// <summary>
        /// Reads the key "{scenario}.scenario.i.isRate.{func}"; for scenario "S1" and func "Pres"
        /// that is "S1.scenario.i.isRate.Pres". A missing value defaults to NaN. Names containing
        /// "Flow" go through ToMassPerTime, names containing "Pres" go through ToP, and any other
        /// name is returned unconverted.
        /// </summary>
        public static double GetRateDepVal(string strScenario, string strRateDepFunc)
        {
            double val = 0;
            string key = string.Format("{0}.scenario.i.isRate.{1}", strScenario, strRateDepFunc);
            val = SuperHelper.Db.GetVal(key, double.NaN);

            // The checks use substring matching, so a name containing both "Flow" and "Pres" would
            // be converted twice; the callers here pass exactly "Flow" or "Pres".
            if(strRateDepFunc.Contains("Flow"))
            {
                val = UnitTool.ToMassPerTime(val);
            }

            if(strRateDepFunc.Contains("Pres"))
            {
                val = UnitTool.ToP(val);
            }

            return val;
        }

        /// <summary>
        /// Reads the flag at "{scenario}.scenario.i.isRate". It defaults to false when absent, so
        /// scenarios without the flag never receive the rate notes.
        /// </summary>
        public static bool CheckIsRateDependant(string strScenario)
        {
            string units = string.Empty;
            bool rateDependent;

            string key = string.Format("{0}.scenario.i.isRate", strScenario);
            rateDependent = SuperHelper.Db.GetBool(key, false);

            return rateDependent;

        }

        /// <summary>
        /// Fills the calculation header: a comma-separated device list, the scenario name and a
        /// semicolon-separated list of method names. The template has two alternative row groups,
        /// trg_governingScenario and trg_Scenario, and exactly one is removed depending on whether
        /// this group is the system's governing scenario. The logo is added last.
        /// </summary>
        public static Table GetCalcHeaderTable(ScenarioGroup group, ScSystem system)
        {
            var tbl = XamlHelper.Load<Table>("Sections.CalcHeaderTable");
			TableRowGroup trgtemp = tbl.GetElementByName<TableRowGroup>("trg_governingScenario");
			TableRowGroup trgtemp1 = tbl.GetElementByName<TableRowGroup>("trg_Scenario");

            // The name is null when the system has no governing scenario, so the comparison below
            // then selects the non-governing layout for any group with a non-null ScName.
            string govScObjName = (system.GoverningScenario == null) ? null : system.GoverningScenario.Name;

            var sb = new StringBuilder();

            // The separator is written before every entry after the first, and the counter also
            // advances for null entries. Example: [P1, null, P2 spare] gives "P1, , P2[SPARE]".
            int iPrd = 0;
            foreach (var prd in system.PrimaryDeviceList)
            {
                if (iPrd++ != 0) sb.Append(", ");
                if (prd != null)
                {
                    if (prd.IsSpare)
                    {
                        string strTmp = String.Format("{0}[SPARE]", prd.Name);
                        sb.Append(strTmp);
                    }
                    else
                        sb.Append(prd.Name);
                }
            }

            // These are parallel lists. modelKeys holds each model key once, and modelNames[i]
            // holds the name of the scenario where key i first appeared. Sources are scanned in
            // order: required scenarios, CapList, SpareCapList, StabilityList, then other
            // scenarios, so an earlier source's name wins for a shared key.
            var modelKeys = new List<string>();
            var modelNames = new List<string>();

            foreach (var sc in group.GetRequiredScenarios())
            {
                foreach (var model in sc.ModelList)
                {
                    if (!modelKeys.Contains(model.ModelKey))
                    {
                        modelKeys.Add(model.ModelKey);
                        modelNames.Add(sc.Name);
                    }
                }
            }

            // Capacity entries contribute their PipeModel as the key and their own name, using the
            // same first-occurrence rule as the scenario models.
            foreach (var capSc in group.CapList)
            {
                if (!modelKeys.Contains(capSc.PipeModel))
                {
                    modelKeys.Add(capSc.PipeModel);
					modelNames.Add(capSc.Name);
                }
            }

            foreach (var capSc in group.SpareCapList)
            {
                if (!modelKeys.Contains(capSc.PipeModel))
                {
                    modelKeys.Add(capSc.PipeModel);
					modelNames.Add(capSc.Name);
                }
            }

            foreach (var capSc in group.StabilityList)
            {
                if (!modelKeys.Contains(capSc.PipeModel))
                {
                    modelKeys.Add(capSc.PipeModel);
					modelNames.Add(capSc.Name);
                }
            }
            foreach (var sc in group.GetOtherScenarios())
            {
                foreach (var model in sc.ModelList)
                {
                    if (!modelKeys.Contains(model.ModelKey))
                    {
                        modelKeys.Add(model.ModelKey);
                        modelNames.Add(sc.Name);
                    }
                }
            }

            var sbMn = new StringBuilder();
            // Example: keys [k1, k2] with names [S1, S2] give "method(S1,k1); method(S2,k2)",
            // where each part comes from Constants.GetMethodName.
            for (int i = 0; i < modelKeys.Count; i++)
            {
                string mKey = modelKeys[i];
                string mdName = modelNames[i];
                string mText = Constants.GetMethodName(mdName, mKey);
                if (sbMn.Length != 0) sbMn.Append("; ");
                sbMn.Append(mText);
            }

            var dict = new Dictionary<string, string>()
            {
                { "@PrdName", sb.ToString() },
                { "@ScName", group.ScName },
                { "@MethodName", sbMn.ToString() }
            };
            // The row group is removed before WireDict runs, so only the surviving layout is
            // present in the table that receives the placeholder values.
            if (govScObjName == group.ScName)
            {
				tbl.RowGroups.Remove(trgtemp1);
                ObjectHelper.WireDict<Table>(tbl, dict);
            }
            else
            {
				tbl.RowGroups.Remove(trgtemp);
                ObjectHelper.WireDict<Table>(tbl, dict);
            }
            
            // The logo goes into the cell named "logoCell"; that name must exist in the template.
            ImageHelper.AddMainLogoToCell(tbl.GetElementByName<TableCell>("logoCell"));
            return tbl;
        }

        /// <summary>
        /// The title is the method name plus " (SUPPORT)" and/or " (CAPACITY)", in that order when
        /// both flags are set, followed by " COMMENTS". Model key "pb1" returns null, so no comment
        /// section is built for it. Passing the scenario lets GetNoteListSection add rate notes
        /// only when the title contains "APPLICABILITY".
        /// </summary>
        public static Section GetCalcModelNotesSection(Scenario scenario, ScModel model)
        {
            string mt = Constants.GetMethodName(scenario.Name, model.ModelKey);
            if (model.IsSupport)
                mt += " (SUPPORT)";

            if (model.IsCapacity)
                mt += " (CAPACITY)";

			if (model.ModelKey == "pb1") return null;
            

            // GetNoteListSection catches its own errors, so this catch covers failures while
            // evaluating the arguments, such as reading model.CalcObj.NoteList. It logs and
            // returns null.
            try
            {
                return GetNoteListSection(string.Format("{0} COMMENTS", mt), model.CalcObj.NoteList, scenario);
            }
            catch (Exception ex)
            {
                Global.writeLog(ex.Message, true, ex);
                return null;
            }
        }

        /// <summary>
        /// Capacity counterpart of GetCalcModelNotesSection. Only the Support property adds a
        /// suffix, and "pb1" again yields null. No scenario is passed, so rate notes are never
        /// added.
        /// </summary>
        public static Section GetCapCalcModelNotesSection(Scenario scenario, CapacityScenario model)
        {
            string mt = Constants.GetMethodName(scenario.Name, model.PipeModel);
            if (model.ModelProperty == ModelPropertyEnum.Support)
                mt += " (SUPPORT)";

            if (model.PipeModel == "pb1") return null;
            

            try
            {
                return GetNoteListSection(string.Format("{0} COMMENTS", mt), model.NoteList);
            }
            catch (Exception ex)
            {
                string m = ex.Message;
                return null;
            }
        }
        #endregion

        #region Stream Section

        /// <summary>
        /// Replaces the rows of the section's "trg_mix" group with one row per mixture component,
        /// holding the name and mole fraction. The mixture name comes from
        /// "{scenario}.scenario.i.Mixture" and the component count from "{mixture}.chem.i.n", which
        /// defaults to 0. If the group is not found, the section is left untouched.
        /// </summary>
        public static void WireMixture(Section section, string scName, string modelKey, List<double> moleFracList = null)
        {
            DBManager db = SuperHelper.Db;

            var trg = section.FindName("trg_mix") as TableRowGroup;
            if (trg != null)
            {
                // The first existing row is the pattern; it is saved before the clear so the group
                // can be rebuilt from it.
                string xam = XamlWriter.Save(trg.Rows.First());
                trg.Rows.Clear();
                string mixure = db.GetDesc(scName + ".scenario.i.Mixture", "");
                int nCount = db.GetInt(mixure + ".chem.i.n", 0);
                // Without supplied fractions, they are read from
                // "{scenario}.scenario.{modelKey}.i.mfrac". The list must have at least nCount
                // entries, because every index up to nCount-1 is read.
                if (moleFracList == null)
                    moleFracList = db.GetList(string.Format("{0}.scenario.{1}.i.mfrac", scName, modelKey));
                for (int i = 0; i < nCount; i++)
                {
                    string strMixName = db.GetDesc(mixure + ".chem.o.name."
                                    + i, "");

                    var tr = XamlReader.Parse(xam) as TableRow;

                    var dict = new Dictionary<string, string>();
                    dict.Add("@Mix", strMixName);
                    // "#0.0000" gives four decimals without group separators; 0.12345 is shown as
                    // "0.1235".
                    dict.Add("@Frac", moleFracList[i].ToString("#0.0000"));

                    ObjectHelper.WireDict(tr, dict);
                    trg.Rows.Add(tr);
                }
            }
        }

        /// <summary>
        /// Produces a composition table in one of two modes. For a dynamic model with a usable
        /// maximum-pressure index, per-component flows at that time point are read and converted to
        /// mole and mass fractions. Otherwise the supplied mole fractions are weighted by molecular
        /// weight. Rows are written only when the total mass is positive; otherwise the heading
        /// rows are removed and null is returned.
        /// </summary>
        public static Section GetStreamSection(Mixture mix, List<double> moleFracList, string strTitle = "",
            string strScenario = "", string strModel = "")
        {
            var massFracList = new List<double>();
            var massList = new List<double>();

            var mwList = new List<double>();

			var massProp = new List<double>();


            Section sec = null;
            try
            {
                sec = XamlHelper.Load<Section>("Sections.StreamSection");

                // get group zero with fixed name "trg_StreamDataName" 
                var trg1 = sec.GetElementByName<TableRowGroup>("trg_StreamDataName");
                // get row group one with fixed name "trg_stream"
                var trg = sec.GetElementByName<TableRowGroup>("trg_stream");

                // first row of row group one with fixed name "tr_stream" that contains border thickness 
                string xam = XamlWriter.Save(trg.Rows[0]);
                // clear the row group one rows in defined section
                trg.Rows.Clear();

                // first row of group zero
                var dict = new Dictionary<string, string>()
                    {
                        { "@StreamData", strTitle }
                    };
                ObjectHelper.WireDict(trg1, dict);
                #region inserted
                // The -1 values mark "not found". GetMaxPresTime leaves them at -1 when no maximum
                // can be used, and the index test below then selects the static mode.
                double totalMassFlowRate = 0;
                double totalMolesFlowRate = 0;
                double dblMaxPres = -1;
                double dblMaxTime = -1;
                int nTimeIndex = -1;

                Dictionary<string, string> dictMix = new Dictionary<string, string>();

                GetMaxPresTime(strScenario, strModel, out dblMaxPres, out dblMaxTime, out nTimeIndex);

                string strMwID = string.Format("{0}.chem.o.Mw", mix.Name);
                double mixMW = SuperHelper.Db.GetVal(strMwID, double.NaN);

                // This is the dynamic mode. It needs a scenario, a non-empty model other than
                // "qszfirev" that Constants reports as dynamic, and a maximum-pressure index above
                // 0. A maximum at the first sample (index 0) therefore falls back to the static
                // mode.
                if (strScenario != string.Empty && strModel != "qszfirev" && strModel != string.Empty
                    && Constants.IsDynamicModel(strModel) && nTimeIndex > 0)
                {
                    // The test is true only for an empty, non-null title. A null title leaves the
                    // template heading alone, while an empty one is replaced by the default
                    // heading for this mode.
                    if (strTitle != null && string.IsNullOrEmpty(strTitle))
                    {
                        var para = sec.Blocks.FirstBlock as Table;
                        var row = para.RowGroups[0].Rows[0];
                        var cell = row.Cells[0];
                        var para1 = cell.Blocks.FirstBlock as Paragraph;
                        var txt = para1.Inlines.FirstInline as Run;

                        if (string.IsNullOrEmpty(strTitle))
                        {
                            strTitle = "RELIEF STREAM DATA AT MAXIMUM PRESSURE";
                        }
                        txt.Text = strTitle;
                    }

                    // getting the mass flow rate at maximum pressure
                    massList = GetMaxPresMassFlowRate(strScenario, mix, nTimeIndex);
                    // GetMaxPresMassFlowRate skips components whose series are missing or fail. A
                    // shorter list therefore leaves all fraction lists empty and the total at 0,
                    // which leads to the null-return branch below.
                    if (nTimeIndex > -1 && massList.Count == mix.Count)
                    {

                        for (int i = 0; i < massList.Count(); ++i)
                        {
                            // massFracList receives molar flows (mass flow divided by molecular
                            // weight). Example: masses [10, 20] and Mw [2, 4] give molar flows [5,
                            // 5], a molar total of 10 and a mass total of 30.
                            massFracList.Add(massList[i] / mix.MwList[i]);
                            totalMolesFlowRate += massFracList[i];

                            totalMassFlowRate += massList[i];
                        }

                        // compute mole fraction
                        for (int i = 0; i < massList.Count; ++i)
                        {
                            // Continuing the example, the mole fractions are [5/10, 5/10] = [0.5,
                            // 0.5].
                            mwList.Add(massFracList[i] / totalMolesFlowRate);
                        }

                        // compute mass fraction
                        for (int i = 0; i < massList.Count; ++i)
                        {
                            // Continuing the example, the mass fractions are [10/30, 20/30] =
                            // [0.3333, 0.6667].
                            massProp.Add(massList[i] / totalMassFlowRate);
                        }
                    }
                }
                else
                {
                    if (strTitle != null && string.IsNullOrEmpty(strTitle))
                    {
                        var para = sec.Blocks.FirstBlock as Table;
                        var row = para.RowGroups[0].Rows[0];
                        var cell = row.Cells[0];
                        var para1 = cell.Blocks.FirstBlock as Paragraph;
                        var txt = para1.Inlines.FirstInline as Run;
                        if (string.IsNullOrEmpty(strTitle))
                        {
                            // The default heading is used in the static mode when the caller
                            // passed an empty title.
                            strTitle = "RELIEF STREAM DATA";
                        }
                        txt.Text = strTitle;
                    }

                    // moleFracList needs at least mix.Count entries. Example: fractions [0.5, 0.5]
                    // with Mw [2, 4] give mass terms [1, 2] and a total of 3.
                    for (int i = 0; i < mix.Count; ++i)
                    {
                        double molWt = moleFracList[i] * mix.MwList[i];
                        massList.Add(molWt);
                        totalMassFlowRate += molWt;
                    }
                    mwList.Clear();
                    massProp.Clear();
                    // calculate massLiq/TotalLiqMass;
                    for (int i = 0; i < mix.Count; ++i)
                    {
                        mwList.Add(moleFracList[i]);
                        // The mole fractions are shown as supplied, not renormalised, while the
                        // mass fractions are normalised: the example gives [1/3, 2/3] = [0.3333,
                        // 0.6667].
                        massProp.Add(massList[i] / totalMassFlowRate);
                    }

                }
                // A positive total is required both for output and because it was the divisor for
                // the mass fractions; a zero total leads to the else branch and a null section.
                if (totalMassFlowRate > 0.0)
                {

                    for (int i = 0; i < mix.Count; ++i)
                    {
                        dictMix.Add("@Name", mix.Names[i]);
                        dictMix.Add("@Formula", mix.Formulas[i]);
                        // "#,0.0000" adds group separators and four decimals, so 1234.5 is shown
                        // as "1,234.5000".
                        dictMix.Add("@Mass", massProp[i].ToString("#,0.0000"));
                        dictMix.Add("@Mole", mwList[i].ToString("#,0.0000"));
                        dictMix.Add("@Mw", mix.MwList[i].ToString("#,0.0000"));
                        string str = StringHelper.WireDict(xam, dictMix, true);
                        trg.Rows.Add(XamlReader.Parse(str) as TableRow);

                        // The dictionary is reused for every row and must be cleared, because
                        // Dictionary.Add throws on a key that is already present.
                        dictMix.Clear();
                    }
                }
                #endregion inserted

                else
                {
                    // This else pairs with the totalMassFlowRate test; the #endregion directive
                    // between them does not affect the pairing. The heading, caption and line rows
                    // are removed, and the method then returns null so the caller adds no stream
                    // section at all.
                    trg1 = sec.GetElementByName<TableRowGroup>("trg_StreamDataName");
                    var tr = sec.GetElementByName<TableRow>("tr_StreamDataName");
                    trg1.Rows.Remove(tr);

                    var trg2 = sec.GetElementByName<TableRowGroup>("trg_StreamDataCaption");
                    tr = sec.GetElementByName<TableRow>("tr_StreamDataCaption");
                    trg2.Rows.Remove(tr);

                    var trg3 = sec.GetElementByName<TableRowGroup>("trg_line");
                    tr = sec.GetElementByName<TableRow>("tr_line");
                    trg3.Rows.Remove(tr);

                    sec = null;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and the section is returned in whatever state it
                // reached: possibly partly filled, or null if the template failed to load.
                Global.writeLog("Error in GetStreamSection", false, ex);
            }
            return sec;
        }
        /// <summary>
        /// Composition table for the unbalanced-heat-load case. Per component it shows Mw, Yr as
        /// vapor mole, Xr as liquid mole, and K = Yr/Xr. The mixture object is taken from
        /// ObjectCache by the scenario's mixture name.
        /// </summary>
        public static Section GetUbhlStreamSection(DBManager db, Scenario sc)
        {
            var mix = ObjectCache.Get<Mixture>(db.GetDesc(sc.Name + ".scenario.i.Mixture", ""));
            var Xr = db.GetList(sc.Name + ".scenario.ubhl.i.Xr");
            var Yr = db.GetList(sc.Name + ".scenario.ubhl.i.Yr");
            var K = new List<double>();
            // K is computed only when both lists exist, and it is aligned index by index with Xr.
            // Example: Xr 0.2 and Yr 0.5 give K 2.5, while Xr 0 gives K 0 to avoid dividing by
            // zero.
            if (Xr != null && Yr != null)
            {
                for (int i = 0; i < Xr.Count; ++i)
                {
                    if (Xr[i] == 0)
                        K.Add(0.0);
                    else
                        K.Add(Yr[i] / Xr[i]);
                }
            }

            Section sec = null;
            try
            {
                sec = XamlHelper.Load<Section>("Sections.UbhlStreamSection");

                var trg1 = sec.GetElementByName<TableRowGroup>("trg_StreamDataName");
                var trg = sec.GetElementByName<TableRowGroup>("trg_stream");
                string xam = XamlWriter.Save(trg.Rows[0]);
                trg.Rows.Clear();

                var dict = new Dictionary<string, string>()
                    {
                        { "@StreamData", "VAPOR RELIEF USING UNBALANCED HEAT LOAD STREAM DATA" }
                    };
                ObjectHelper.WireDict(trg1, dict);

                var dictMix = new Dictionary<string, string>();
                // Either list with a positive sum is enough to emit rows. Rows run over mix.Count,
                // so Xr, Yr and K must each have at least that many entries.
                if (Xr.Sum() > 0 || Yr.Sum() > 0)
                {
                    for (int i = 0; i < mix.Count; ++i)
                    {
                        dictMix.Add("@Name", mix.Names[i]);
                        dictMix.Add("@Formula", mix.Formulas[i]);
                        dictMix.Add("@Mw", mix.MwList[i].ToString("#,0.0000"));
                        // A component with both values zero gets blank cells. If only Xr is zero,
                        // the numbers are still shown, with K printed as 0.0000.
                        if (Yr[i] == 0 && Xr[i] == 0)
                        {
                            dictMix.Add("@VapMole", "");
                            dictMix.Add("@LiqMole", "");
                            dictMix.Add("@K", "");
                        }
                        else
                        {
                            dictMix.Add("@VapMole", Yr[i].ToString("#,0.0000"));
                            dictMix.Add("@LiqMole", Xr[i].ToString("#,0.0000"));
                            dictMix.Add("@K", K[i].ToString("#,0.0000"));
                        }
                        string str = StringHelper.WireDict(xam, dictMix, true);
                        trg.Rows.Add(XamlReader.Parse(str) as TableRow);

                        dictMix.Clear();
                    }
                }
                else
                {
                    // With no positive fractions in either list, the heading rows are removed and
                    // null is returned, as in GetStreamSection.
                    trg1 = sec.GetElementByName<TableRowGroup>("trg_StreamDataName");
                    var tr = sec.GetElementByName<TableRow>("tr_StreamDataName");
                    trg1.Rows.Remove(tr);

                    var trg2 = sec.GetElementByName<TableRowGroup>("trg_StreamDataCaption");
                    tr = sec.GetElementByName<TableRow>("tr_StreamDataCaption");
                    trg2.Rows.Remove(tr);

                    var trg3 = sec.GetElementByName<TableRowGroup>("trg_line");
                    tr = sec.GetElementByName<TableRow>("tr_line");
                    trg3.Rows.Remove(tr);

                    sec = null;
                }
            }
            catch (Exception ex)
            {
                // This logs with the same message text as GetStreamSection, so entries from the
                // two builders read alike in the log.
                Global.writeLog("Error in GetStreamSection", false, ex);
            }
            return sec;
        }


        /// <summary>
        /// Uses the StreamSection template. A non-blank title overwrites the first Run of the first
        /// table; a null, empty or whitespace title keeps the template text. The rows are then
        /// built by GetInitialStreamSection2 from database fractions.
        /// </summary>
        public static Section GetInitialStreamSection(Mixture mix, List<double> moleFracList, string title = "",
            string strScenario = null, string strModel = null)
        {
            Section sec = null;
            var mwList = new List<double>();
            // mwList now refers to the mixture's own Mw list, not a copy, so the helper reads
            // molecular weights directly from the mixture.
            mwList = mix.MwList;

            sec = XamlHelper.Load<Section>("Sections.StreamSection");
            if (!string.IsNullOrWhiteSpace(title))
            {
                var para = sec.Blocks.FirstBlock as Table;
                var row = para.RowGroups[0].Rows[0];
                var cell = row.Cells[0];
                var para1 = cell.Blocks.FirstBlock as Paragraph;
                var txt = para1.Inlines.FirstInline as Run;
                txt.Text = title;
            }

            sec = GetInitialStreamSection2(mix, moleFracList, mwList, sec, strScenario, strModel);

            return sec;
        }

        /// <summary>
        /// Reads the fractions at "{scenario}.scenario.{model}.i.mfrac", shows them in the mole
        /// column, and derives mass fractions by weighting with Mw and normalising. The heading is
        /// always set to "INITIAL COMPOSITION". Any exception is swallowed and the section is
        /// returned as far as it was built.
        /// </summary>
        private static Section GetInitialStreamSection2(Mixture mix, List<double> moleFracList, List<double> mwList, Section sec, string strScenario, string strModel)
        {
            DBManager db = SuperHelper.Db;

            var massList = new List<double>();
            var massFracList = new List<double>();
            double[] temp = new double[mix.Count];

            try
            {
                massFracList = db.GetList(string.Format("{0}.scenario.{1}.i.mfrac", strScenario, strModel));

                massList = new List<double>();
                for (int i = 0; i < massFracList.Count; i++)
                {
                    // mwList must have at least as many entries as the fraction list. Example:
                    // fractions [0.5, 0.5] and Mw [2, 4] give mass terms [1, 2].
                    massList.Add(massFracList[i] * mwList[i]);
                }

                var totLiqFrac = massList.Sum();
                // Normalisation runs only for a positive sum, which avoids a division by zero. The
                // example gives sum 3 and mass fractions [0.3333, 0.6667]; a zero sum leaves the
                // terms as computed.
                if (totLiqFrac > 0.0)
                {
                    for (int i = 0; i < massList.Count; ++i)
                    {
                        massList[i] = massList[i] / totLiqFrac;
                    }
                }

                var dict = new Dictionary<string, string>();

                // get group zero with fixed name "trg_StreamDataName" 
                var trg1 = sec.GetElementByName<TableRowGroup>("trg_StreamDataName");
                // first row of group zero
                var dict1 = new Dictionary<string, string>()
                    {
                        { "@StreamData", "INITIAL COMPOSITION" }
                    };
                ObjectHelper.WireDict(trg1, dict1);
                // get row group one with fixed name "trg_stream"
                var trg = sec.GetElementByName<TableRowGroup>("trg_stream");
                // first row of row group one with fixed name "tr_stream" that contains border thickness 
                string xam = XamlWriter.Save(trg.Rows[0]);
                // clear the row group one rows in defined section
                trg.Rows.Clear();

                // Rows are written only when a scenario name was given. With a null scenario, the
                // template row has already been cleared, so the table has a heading but no data
                // rows.
                if (strScenario != null)
                {
                    for (int i = 0; i < mix.Count; ++i)
                    {

                        dict.Add("@Name", mix.Names[i]);
                        dict.Add("@Formula", mix.Formulas[i]);

                        if (massList != null)
                        {
                            dict.Add("@Mass", massList[i].ToString("#,0.0000"));
                        }
                        else
                        {
                            dict.Add("@Mass", string.Empty);
                        }

                        if (massFracList != null )
                        {
                            dict.Add("@Mole", massFracList[i].ToString("#,0.0000"));
                        }
                        else
                        {
                            dict.Add("@Mole", string.Empty);
                        }

                        // Mw is shown with two decimals here, while the mass and mole columns use
                        // four.
                        dict.Add("@Mw", mwList[i].ToString("#,0.00"));
                        string str = StringHelper.WireDict(xam, dict, true);
                        trg.Rows.Add(XamlReader.Parse(str) as TableRow);

                        dict.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                string m = ex.Message;
            }

            return sec;
        }

        /// <summary>
        /// Compares element by element with exact double equality and stops at the first
        /// difference. It iterates over the first list, so the second must be at least as long;
        /// extra trailing entries in it are ignored, and an empty first list returns true.
        /// </summary>
        public static bool CompareMoleLists(List<double> moleFracList, List<double> initialMoleFracList)
        {

            bool isSame = true;
            int i = 0;
            foreach (var t in moleFracList)
            {
                if (t != initialMoleFracList[i++])
                {
                    isSame = false;
                    break;
                }
            }
            return isSame;
        }
        /// <summary>
        /// For each component i, reads the liquid series "{scenario}.scenario.m2p.o.PCliq.{i}" and
        /// the vapor series PCvap.{i}; the model segment is always m2p. It returns one liquid+vapor
        /// sum per component that has both series. The result can therefore be shorter than
        /// mix.Count, which GetStreamSection checks.
        /// </summary>
        public static List<double> GetMaxPresMassFlowRate(string strScenario, Mixture mix, int iIndex)
        {
            DBManager db = SuperHelper.Db;

            List<double> massList = new List<double>();
            List<double> massVap = null;
            List<double> massLiq = null;

            string strName = null;

            for (int i = 0; i < mix.Count; i++)
            {

                strName = string.Format("{0}.scenario.m2p.o.PCliq.{1}", strScenario, i.ToString());

                massLiq = db.GetList(strName);

                string strName1 = string.Format("{0}.scenario.m2p.o.PCvap.{1}", strScenario, i.ToString());
                massVap = db.GetList(strName1);

                // Each component starts again from the caller's index, so the forward skip below
                // is independent per component.
                int index = iIndex;
                if (massLiq != null && massVap != null)
                {
                    try
                    {
                        // The search moves forward past samples where both phases are zero,
                        // stopping at the last index. Example: starting at 3 with liq[3]=vap[3]=0
                        // and vap[4]=1.5, it stops at 4 and adds 1.5. The element access comes
                        // before the bound test, so the starting index must already be inside the
                        // list.
                        while ((massLiq[index] == 0 && massVap[index] == 0) && index < massLiq.Count - 1)
                        {
                            ++index;
                        }
                        massList.Add(massLiq[index] + massVap[index]);
                    }
                    catch (Exception e)
                    {
                        // An out-of-range index or a shorter vapor list is logged, and that
                        // component contributes no value.
                        Global.writeLog(String.Format("Error in SectionHelper.cs / GetMaxPresMassFlowRate") + "\nMessage = " + e.Message, true, e);
                    }
                }
            }
            return massList;
        }

        public static int GetTimeIndex(string strScenario, string strModel, double dblMaxTime)
        {
            int iTimeIndex = -1;

            string strTime = string.Format("{0}.scenario.{1}.o.Time", strScenario, strModel);
            var timeList = SuperHelper.Db.GetList(strTime);

            return iTimeIndex;
        }
        /// <summary>
        /// Finds the largest value in "{scenario}.scenario.{model}.o.Pres" and the time at that
        /// sample in the matching ".o.Time" series. All three outputs stay -1 unless both series
        /// exist and the maximum is not the last sample. An empty pressure list makes Max throw
        /// InvalidOperationException, which is not caught here.
        /// </summary>
        public static void GetMaxPresTime(string strScenario, string strModel,
            out double dblMaxPres, out double dblMaxTime, out int iIndex)
        {
            var timeList = new List<double>();
            var presList = new List<double>();

            string strTime = string.Empty;
            string strPres = string.Empty;
            double dblTime = -1;
            double dblCurrPres = -1;
            int index = -1;
            dblMaxTime = -1;
            dblMaxPres = -1;

            iIndex = -1;

            strTime = string.Format("{0}.scenario.{1}.o.Time", strScenario, strModel);
            timeList = SuperHelper.Db.GetList(strTime);

            if (timeList != null)
            {
                strPres = string.Format("{0}.scenario.{1}.o.Pres", strScenario, strModel);
                presList = SuperHelper.Db.GetList(strPres);

                if (presList != null)
                {
                    var maxPres = presList.Max();
                    var minPres = presList.Min();

                    var maxTime = presList.Max();
                    var minTime = presList.Min();

                    // Pres
                    index = presList.IndexOf(presList.Max());
                    dblCurrPres = presList.Max();

                    // time when Pres max occurs
                    dblTime = timeList[index];

                    // the last time point indicates the pressure is above the max ets, therefore
                    // drop the point, next iteration, we need to increase the ets
                    // the last point has pressure = 0 so can't use it
                    if ((index + 1) < presList.Count())
                    {
                        // Example: pressures [1, 5, 3] give index 1, and 1+1 < 3, so the outputs
                        // are set. Pressures [1, 3, 5] give index 2, and 3 < 3 fails, so all
                        // outputs remain -1.
                        dblMaxTime = UnitTool.ToTime(dblTime);
                        dblMaxPres = UnitTool.ToPressure(dblCurrPres);
                        iIndex = index;
                    }
                }
            }
        }

        #endregion Stream Section

        #region CapacityScenario Sections

        /// <summary>
        /// Returns the sections for every capacity entry in a fixed order: CapList, SpareCapList,
        /// CapSupportList, StabilityList, then StabilitySupportList. Each entry adds its notes, its
        /// calculation section and, optionally, a stability section. Entries from the first two
        /// lists also get the charts that the report options enable for their pipe model key.
        /// </summary>
        public static List<Section> GetCapacityScenarioSections(ScenarioGroup group, FixedReportOptions args)
        {
            List<Section> list = new List<Section>();

            foreach (var capSc in group.CapList)
            {
                GetCapacityScenarioSection_Inner(list, capSc);

                var strNm = capSc.Name;
                var strMdKey = capSc.PipeModel;
                var pipe = capSc.Piping;


                // Each model key uses its own index for args.HasGraph: 0 for pipeg, 2 for pipe2p,
                // 1 for pipel, 41 for m2p and 37 for mugf. Charts are appended in the order of the
                // checks, so the report order differs between model keys.
                if (strMdKey == "pipeg")
                {
                    try
                    {
                        // A sound selection adds two entries, a section and then a chart, both
                        // built from the same scenario, model key and piping.
                        if (args.HasGraph(0, GraphType.SOUND)) 
                        {
                            list.Add(ChartHelper.GetSoundPowerLevelSection(strNm, strMdKey, pipe));
                            list.Add(ChartHelper.GetSoundPowerLevelChart(strNm, strMdKey, pipe));
                        }
                        if (args.HasGraph(0, GraphType.MACHPROF))
                        {
                            list.Add(ChartHelper.GetMachNumberProfileChart(strNm, strMdKey, pipe));
                        }
                        if (args.HasGraph(0, GraphType.TEMPPROF))
                        {
                            list.Add(ChartHelper.GetTemperatureChart(strNm, strMdKey, pipe));
                        }

                        if (args.HasGraph(0, GraphType.VELOPROF))
                        {
                            list.Add(ChartHelper.GetVelocityChart(strNm, strMdKey, pipe));
                        }

                        if (args.HasGraph(0, GraphType.PRESPROF))
                        {
                            list.Add(ChartHelper.GetPressureProfileChart(strNm, strMdKey, pipe));
                        }

                        if (args.HasGraph(0, GraphType.TEMPRATE))
                        {
                            list.Add(ChartHelper.GetTemperatureRiseRateChart(strNm, strMdKey, pipe));
                        }

                        if (args.HasGraph(0, GraphType.DENPROF))
                        {
                            list.Add(ChartHelper.GetDensityChart(strNm, strMdKey, pipe));
                        }

                        if (args.HasGraph(0, GraphType.IMPULSE))
                        {
                            list.Add(ChartHelper.GetImpulseChart(strNm, strMdKey, pipe));
                        }

                    }
                    catch (Exception e)
                    {
                        // One try wraps every chart for this entry. The first chart that throws
                        // shows a warning and skips the remaining charts for this entry, while
                        // charts already added stay in the list.
                        Messenger.Show($"Unable to generate chart for {strNm}\n{e.Message}", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, true, true);
                    }
                }
                else if (strMdKey == "pipe2p")
                {
                    try
                    {
                        if (args.HasGraph(2, GraphType.PRESPROF))
                        {
                            list.Add(ChartHelper.GetPressureProfileChart(strNm, strMdKey, pipe));
                        }
                        if (args.HasGraph(2, GraphType.TEMPPROF))
                        {
                            list.Add(ChartHelper.GetTemperatureChart(strNm, strMdKey, pipe));
                        }

                        if (args.HasGraph(2, GraphType.VELOPROF))
                        {
                            list.Add(ChartHelper.GetVelocityChart(strNm, strMdKey, pipe));
                        }
                        if (args.HasGraph(2, GraphType.SOUND))
                        {
                            list.Add(ChartHelper.GetSoundPowerLevelSection(strNm, strMdKey, pipe));
                            list.Add(ChartHelper.GetSoundPowerLevelChart(strNm, strMdKey, pipe));
                        }

                        if (args.HasGraph(2, GraphType.TEMPRATE))
                        {
                            list.Add(ChartHelper.GetTemperatureRiseRateChart(strNm, strMdKey, pipe));
                        }

                        if (args.HasGraph(2, GraphType.DENPROF))
                        {
                            list.Add(ChartHelper.GetDensityChart(strNm, strMdKey, pipe));
                        }

                        if (args.HasGraph(2, GraphType.FRACT))
                        {
                            list.Add(ChartHelper.GetFractionChart(strNm, strMdKey, pipe));
                        }

                        if (args.HasGraph(2, GraphType.QUALITY))
                        {
                            list.Add(ChartHelper.GetQualityChart(strNm, strMdKey, pipe));
                        }

                        if (args.HasGraph(2, GraphType.IMPULSE))
                        {
                            list.Add(ChartHelper.GetImpulseChart(strNm, strMdKey, pipe));
                        }
                        if (args.HasGraph(2, GraphType.MACHPROF))
                        {
                            list.Add(ChartHelper.GetMachNumberProfileChart(strNm, strMdKey, pipe));
                        }
                    }
                    catch (Exception e)
                    {
                        Messenger.Show($"Unable to generate chart for {strNm}\n{e.Message}", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, true, true);
                    }
                }
                else if (strMdKey == "pipel")
                {
                    try
                    {
                        if (args.HasGraph(1, GraphType.PRESPROF))
                        {
                            list.Add(ChartHelper.GetPressureProfileChart(strNm, strMdKey, pipe));
                        }
                        if (args.HasGraph(1, GraphType.TEMPPROF))
                        {
                            list.Add(ChartHelper.GetTemperatureChart(strNm, strMdKey, pipe));
                        }

                        if (args.HasGraph(1, GraphType.VELOPROF))
                        {
                            list.Add(ChartHelper.GetVelocityChart(strNm, strMdKey, pipe));
                        }

                        // The pipel branch checks the PIPEL_SOUND, PIPEL_DENPROF and
                        // PIPEL_TEMPRATE options rather than the general SOUND, DENPROF and
                        // TEMPRATE options used by the other models.
                        if (args.HasGraph(1, GraphType.PIPEL_SOUND))
                        {
                            list.Add(ChartHelper.GetSoundPowerLevelSection(strNm, strMdKey, pipe));
                            list.Add(ChartHelper.GetSoundPowerLevelChart(strNm, strMdKey, pipe));
                        }

                        if (args.HasGraph(1, GraphType.PIPEL_DENPROF))
                        {
                            list.Add(ChartHelper.GetDensityChart(strNm, strMdKey, pipe));
                        }

                        if (args.HasGraph(1, GraphType.PIPEL_TEMPRATE))
                        {
                            list.Add(ChartHelper.GetTemperatureRiseRateChart(strNm, strMdKey, pipe));
                        }
                    }
                    catch (Exception e)
                    {
                        Messenger.Show($"Unable to generate chart for {strNm}\n{e.Message}", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, true, true);
                    }
                }
                else if (strMdKey == "m2p")
                {
                    try
                    {
                        if (args.HasGraph(41, GraphType.PRESPROF))
                        {
                            list.Add(ChartHelper.GetPressureProfileChart(strNm, strMdKey, pipe));
                        }
                        if (args.HasGraph(41, GraphType.TEMPPROF))
                        {
                            list.Add(ChartHelper.GetTemperatureChart(strNm, strMdKey, pipe));
                        }
                    }
                    catch (Exception e)
                    {
                        Messenger.Show($"Unable to generate chart for {strNm}\n{e.Message}", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, true, true);
                    }
                }
                else if (strMdKey == "mugf")
                {
                    try
                    {
                        if (args.HasGraph(37, GraphType.PRESPROF))
                        {
                            list.Add(ChartHelper.GetPressureProfileChart(strNm, strMdKey, pipe));
                        }
                        if (args.HasGraph(37, GraphType.TEMPPROF))
                        {
                            list.Add(ChartHelper.GetTemperatureChart(strNm, strMdKey, pipe));
                        }
                    }
                    catch (Exception e)
                    {
                        Messenger.Show($"Unable to generate chart for {strNm}\n{e.Message}", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, true, true);
                    }

                }
            }

            // Spare entries get the same notes, calculation and chart handling as CapList entries.
            // In the pipe2p branch, no Mach-number chart check is made.
            foreach (var capSc in group.SpareCapList)
            {
                GetCapacityScenarioSection_Inner(list, capSc);

                var strNm = capSc.Name;
                var strMdKey = capSc.PipeModel;
                var pipe = capSc.Piping;


                if (strMdKey == "pipeg")
                {
                    try
                    {
                        if (args.HasGraph(0, GraphType.SOUND))
                        {
                            list.Add(ChartHelper.GetSoundPowerLevelSection(strNm, strMdKey, pipe));
                            list.Add(ChartHelper.GetSoundPowerLevelChart(strNm, strMdKey, pipe));
                        }
                        if (args.HasGraph(0, GraphType.MACHPROF))
                        {
                            list.Add(ChartHelper.GetMachNumberProfileChart(strNm, strMdKey, pipe));
                        }
                        if (args.HasGraph(0, GraphType.TEMPPROF))
                        {
                            list.Add(ChartHelper.GetTemperatureChart(strNm, strMdKey, pipe));
                        }

                        if (args.HasGraph(0, GraphType.VELOPROF))
                        {
                            list.Add(ChartHelper.GetVelocityChart(strNm, strMdKey, pipe));
                        }

                        if (args.HasGraph(0, GraphType.PRESPROF))
                        {
                            list.Add(ChartHelper.GetPressureProfileChart(strNm, strMdKey, pipe));
                        }

                        if (args.HasGraph(0, GraphType.TEMPRATE))
                        {
                            list.Add(ChartHelper.GetTemperatureRiseRateChart(strNm, strMdKey, pipe));
                        }
                        if (args.HasGraph(0, GraphType.DENPROF))
                        {
                            list.Add(ChartHelper.GetDensityChart(strNm, strMdKey, pipe));
                        }

                        if (args.HasGraph(0, GraphType.IMPULSE))
                        {
                            list.Add(ChartHelper.GetImpulseChart(strNm, strMdKey, pipe));
                        }
                    }
                    catch (Exception e)
                    {
                        Messenger.Show($"Unable to generate chart for {strNm}\n{e.Message}", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, true, true);
                    }
                }
                else if (strMdKey == "pipe2p")
                {
                    try
                    {
                        if (args.HasGraph(2, GraphType.PRESPROF))
                        {
                            list.Add(ChartHelper.GetPressureProfileChart(strNm, strMdKey, pipe));
                        }
                        if (args.HasGraph(2, GraphType.TEMPPROF))
                        {
                            list.Add(ChartHelper.GetTemperatureChart(strNm, strMdKey, pipe));
                        }

                        if (args.HasGraph(2, GraphType.VELOPROF))
                        {
                            list.Add(ChartHelper.GetVelocityChart(strNm, strMdKey, pipe));
                        }
                        if (args.HasGraph(2, GraphType.SOUND))
                        {
                            list.Add(ChartHelper.GetSoundPowerLevelSection(strNm, strMdKey, pipe));
                            list.Add(ChartHelper.GetSoundPowerLevelChart(strNm, strMdKey, pipe));
                        }

                        if (args.HasGraph(2, GraphType.TEMPRATE))
                        {
                            list.Add(ChartHelper.GetTemperatureRiseRateChart(strNm, strMdKey, pipe));
                        }

                        if (args.HasGraph(2, GraphType.DENPROF))
                        {
                            list.Add(ChartHelper.GetDensityChart(strNm, strMdKey, pipe));
                        }

                        if (args.HasGraph(2, GraphType.FRACT))
                        {
                            list.Add(ChartHelper.GetFractionChart(strNm, strMdKey, pipe));
                        }

                        if (args.HasGraph(2, GraphType.QUALITY))
                        {
                            list.Add(ChartHelper.GetQualityChart(strNm, strMdKey, pipe));
                        }

                        if (args.HasGraph(2, GraphType.IMPULSE))
                        {
                            list.Add(ChartHelper.GetImpulseChart(strNm, strMdKey, pipe));
                        }
                    }
                    catch (Exception e)
                    {
                        Messenger.Show($"Unable to generate chart for {strNm}\n{e.Message}", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, true, true);
                    }
                }
                else if (strMdKey == "pipel")
                {
                    try
                    {
                        if (args.HasGraph(1, GraphType.PRESPROF))
                        {
                            list.Add(ChartHelper.GetPressureProfileChart(strNm, strMdKey, pipe));
                        }
                        if (args.HasGraph(1, GraphType.TEMPPROF))
                        {
                            list.Add(ChartHelper.GetTemperatureChart(strNm, strMdKey, pipe));
                        }

                        if (args.HasGraph(1, GraphType.VELOPROF))
                        {
                            list.Add(ChartHelper.GetVelocityChart(strNm, strMdKey, pipe));
                        }

                        if (args.HasGraph(1, GraphType.PIPEL_SOUND))
                        {
                            list.Add(ChartHelper.GetSoundPowerLevelSection(strNm, strMdKey, pipe));
                            list.Add(ChartHelper.GetSoundPowerLevelChart(strNm, strMdKey, pipe));
                        }

                        if (args.HasGraph(1, GraphType.PIPEL_DENPROF))
                        {
                            list.Add(ChartHelper.GetDensityChart(strNm, strMdKey, pipe));
                        }

                        if (args.HasGraph(1, GraphType.PIPEL_TEMPRATE))
                        {
                            list.Add(ChartHelper.GetTemperatureRiseRateChart(strNm, strMdKey, pipe));
                        }
                    }
                    catch (Exception e)
                    {
                        Messenger.Show($"Unable to generate chart for {strNm}\n{e.Message}", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, true, true);
                    }
                }
                else if (strMdKey == "m2p")
                {
                    try
                    {
                        if (args.HasGraph(41, GraphType.PRESPROF))
                        {
                            list.Add(ChartHelper.GetPressureProfileChart(strNm, strMdKey, pipe));
                        }
                        if (args.HasGraph(41, GraphType.TEMPPROF))
                        {
                            list.Add(ChartHelper.GetTemperatureChart(strNm, strMdKey, pipe));
                        }
                    }
                    catch (Exception e)
                    {
                        Messenger.Show($"Unable to generate chart for {strNm}\n{e.Message}", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, true, true);
                    }
                }
                else if (strMdKey == "mugf")
                {
                    try
                    {
                        if (args.HasGraph(37, GraphType.PRESPROF))
                        {
                            list.Add(ChartHelper.GetPressureProfileChart(strNm, strMdKey, pipe));
                        }
                        if (args.HasGraph(37, GraphType.TEMPPROF))
                        {
                            list.Add(ChartHelper.GetTemperatureChart(strNm, strMdKey, pipe));
                        }
                    }
                    catch (Exception e)
                    {
                        Messenger.Show($"Unable to generate chart for {strNm}\n{e.Message}", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, true, true);
                    }

                }

            }

            // Support entries get notes and calculation sections only, with no charts. An
            // exception here is not caught and ends the whole method.
            foreach (var capSc in group.CapSupportList)
            {
                GetCapacityScenarioSection_Inner(list, capSc);
            }

            foreach (var capSc in group.StabilityList)
            {
                // Each stability entry is wrapped on its own, so one failure does not stop the
                // others. Sections that GetCapacityScenarioSection_Inner added before the failure
                // remain in the list.
                try
                {
                    GetCapacityScenarioSection_Inner(list, capSc);
                }
                catch (Exception e)
                {
                    string m = e.Message;
                }
            }

            foreach (var capSc in group.StabilitySupportList)
            {
                try
                {
                    GetCapacityScenarioSection_Inner(list, capSc);
                }
                catch (Exception e)
                {
                    string m = e.Message;
                }
            }

            return list;
        }

        /// <summary>
        /// Appends up to three sections, in order: the notes, the calculation section loaded from
        /// "Calculations.{docName}" and wired by the capacity object, and a stability section when
        /// the object supports one and returns it. The notes call passes no scenario, so rate notes
        /// are never added here.
        /// </summary>
        private static void GetCapacityScenarioSection_Inner(List<Section> list, CapacityScenario capSc)
        {
            var notesTitle = capSc.CapObj.GetCommentsSectionTitle(capSc);
            list.Add(GetNoteListSection(notesTitle, capSc.NoteList));

            var docName = capSc.CapObj.GetDocName();
            var section = XamlHelper.Load<Section>(string.Format("Calculations.{0}", docName));
            capSc.CapObj.WireCapacitySection(section, capSc);
            list.Add(section);

            // Only CapacityObjBase instances expose stability support, and a null result from
            // WireStabilitySection adds nothing.
            if (capSc.CapObj is CapacityObjBase)
            {
                var capObj = capSc.CapObj as CapacityObjBase;
                if (capObj.HasStabilitySection)
                {
                    var stabSec = capObj.WireStabilitySection();
                    if (stabSec != null)
                    {
                        list.Add(stabSec);
                    }
                }
            }
        }

        #endregion CapacityScenario Sections

    }
}
