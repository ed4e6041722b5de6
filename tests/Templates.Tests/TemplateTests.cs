/*
 * Checks, without running WPF, that the XAML templates the report code loads exist and have the
 * shape that code expects. It scans the report project's C# sources with regular expressions to
 * collect every requested template name and its expected root type. Each template is then read as
 * plain XML from the templates folder. Further tests check root element types, the Name attributes
 * helpers look up, and the row counts and first children that code reaches by position. All paths
 * come from this source file's location at build time, so the source tree must exist where the
 * tests run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace Templates.Tests
{
    /// <summary>
    /// The report pages of calnoVio.Report start from XAML templates embedded as
    /// "calnoVio.Report.Reports.&lt;name&gt;.xaml". WPF does not run here, so the templates are
    /// read as XML from calnoVio.Report/templates, the folder the project embeds.
    /// </summary>
    public class TemplateTests
    {
        /// <summary>
        /// The WPF presentation namespace; every element comparison is made in it, so a root or row
        /// in any other namespace fails the check.
        /// </summary>
        static readonly XNamespace Wpf = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        /// <summary>
        /// CallerFilePath fills here with this file's path when the test is compiled, so callers
        /// never pass it.
        /// </summary>
        static string Root([System.Runtime.CompilerServices.CallerFilePath] string here = "")
        {
            // Two levels up from the folder of this file, tests/Templates.Tests, is the folder
            // that holds calnoVio.Report.
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "..", "..", "calnoVio.Report"));
        }

        static string Source()
        {
            // Every .cs file under calnoVio.Report/src, in any subfolder, joined into one string
            // so each regex pass below covers the whole project at once.
            return string.Join("\n", Directory.GetFiles(Path.Combine(Root(), "src"), "*.cs", SearchOption.AllDirectories).Select(File.ReadAllText));
        }

        /// <summary>Every template name the code loads, with the root type it casts to (null: read as text).</summary>
        static Dictionary<string, string> Requested()
        {
            // The source text is read once per call and shared by all four scans.
            string src = Source();
            // Keys are full template names such as CoverSheets.Cover. A later match for a name
            // overwrites an earlier one, so a name that is also passed to LoadString ends up null
            // and is not root-checked.
            var names = new Dictionary<string, string>();
            // Matches XamlHelper.Load("A.B") and XamlHelper.Load<T>("A.B" + "C"): group 1 is the
            // optional type argument, group 2 the literal name and group 3 an optional second
            // literal appended to it. For example, Load<Section>("Calculations." +
            // "CalcPipegSection") gives Calculations.CalcPipegSection mapped to Section.
            // Load("CoverSheets.Cover") has no type argument and is expected to be a FlowDocument.
            // Names built from variables are not matched.
            foreach (Match m in Regex.Matches(src, @"XamlHelper\.Load(?:<(\w+)>)?\(\s*""([\w\.]+)""(?:\s*\+\s*""(\w+)"")?\s*\)"))
                names[m.Groups[2].Value + m.Groups[3].Value] = m.Groups[1].Success ? m.Groups[1].Value : "FlowDocument";
            // Templates read as text map to null, which the root-type loop in the first test
            // skips.
            foreach (Match m in Regex.Matches(src, @"XamlHelper\.LoadString\(""([\w\.]+)""\)"))
                names[m.Groups[1].Value] = null;
            // Calculations.<GetDocName()> and Calculations.<StreamDocName> are loaded as a Section.
            foreach (Match m in Regex.Matches(src, @"(?:string GetDocName\(\)|string StreamDocName)\s*\{((?:[^{}]|\{[^{}]*\})*)\}"))
            {
                // The outer pattern captures the body of a GetDocName() method or a StreamDocName
                // property, allowing braces nested one level deep, such as a get accessor or an if
                // block. Deeper nesting stops the match. Every string literal returned inside that
                // body counts as a Section template under Calculations.
                foreach (Match r in Regex.Matches(m.Groups[1].Value, @"return\s+""(\w+)"""))
                    names["Calculations." + r.Groups[1].Value] = "Section";
            }
            // Any string constant whose value has the form CalcXxxSection is also taken as a
            // Section template under Calculations, wherever the constant is used.
            foreach (Match m in Regex.Matches(src, @"const string \w+ = ""(Calc\w+Section)"""))
                names["Calculations." + m.Groups[1].Value] = "Section";
            return names;
        }

        /// <summary>
        /// Reads the template file named as the code names it, with .xaml appended, straight from
        /// the templates folder.
        /// </summary>
        static XElement Load(string name)
        {
            // Returns only the root element. A missing file throws here, which is why the first
            // test lists missing files before loading any.
            return XDocument.Load(Path.Combine(Root(), "templates", name + ".xaml")).Root;
        }

        [Fact]
        public void EveryTemplateTheCodeLoadsIsEmbeddedUnderItsName()
        {
            var csproj = File.ReadAllText(Path.Combine(Root(), "calnoVio.Report.csproj"));
            // This exact EmbeddedResource line embeds each templates/X.xaml as
            // calnoVio.Report.Reports.X.xaml. That mapping is why a file name in the templates
            // folder equals the name the code loads.
            Assert.Contains(@"<EmbeddedResource Include=""templates/*.xaml"" LogicalName=""calnoVio.Report.Reports.%(Filename)%(Extension)"" />", csproj);
            var requested = Requested();
            // Guards the scan itself: if the regexes stopped matching, the checks below would pass
            // over an empty set.
            Assert.True(requested.Count > 100, "the scan found " + requested.Count + " template names");
            // Collected into a list so a failure names every missing template at once instead of
            // only the first.
            var missing = requested.Keys.Where(n => !File.Exists(Path.Combine(Root(), "templates", n + ".xaml"))).ToList();
            Assert.Empty(missing);
            // Only names with an expected type are loaded. Wpf + type is the qualified element
            // name, e.g. Section in the presentation namespace, and the message names the template
            // and the type it lacks.
            foreach (var pair in requested.Where(p => p.Value != null))
                Assert.True(Load(pair.Key).Name == Wpf + pair.Value, pair.Key + " is not a " + pair.Value);
        }

        [Fact]
        public void PagesReadAsTextAreTablesOrSectionsWithTheirKeys()
        {
            // PageHeader is read as text but must still have a Table root.
            Assert.Equal(Wpf + "Table", Load("Others.PageHeader").Name);
            // The footer text must contain the @Page key.
            Assert.Contains("@Page", Load("Others.PageFooter").ToString());
            Assert.Equal(Wpf + "Section", Load("ReliefDevices.DeviceSummaryI_RD_Section").Name);
            // The note section is compared as text, so @Title and @Note may appear anywhere, in
            // attributes or content.
            var note = Load("Sections.NoteSection").ToString();
            Assert.Contains("@Title", note);
            Assert.Contains("@Note", note);
        }

        [Fact]
        public void HelpersFindTheNamedElementsTheyLookUp()
        {
            // Each entry pairs a template with its expected root type and the Name values its
            // helper code looks up.
            foreach (var t in Named)
            {
                var root = Load(t.Item1);
                Assert.Equal(Wpf + t.Item2, root.Name);
                // Only unqualified Name attributes are collected, from the root and all
                // descendants. An x:Name attribute sits in the XAML namespace and would not be
                // found, and repeated names collapse into one set entry.
                var have = new HashSet<string>(root.DescendantsAndSelf().Select(e => (string)e.Attribute("Name")).Where(n => n != null));
                // An empty name list splits to nothing, so those entries check the root type only.
                foreach (var name in t.Item3.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    Assert.True(have.Contains(name), t.Item1 + " lacks " + name);
            }
        }

        /// <summary>
        /// Checks the templates whose rows or children are read by position, so an added or removed
        /// row would shift what the helpers read. Single throws unless exactly one group is named
        /// trg_data. The last loop requires the first child element of each listed section to be a
        /// Table.
        /// </summary>
        [Fact]
        public void RowTemplatesHoldTheRowsTheHelpersIndex()
        {
            // CoverSheetHelperII reads four rows of its data group, the fourth being a total row.
            var group = Load("CoverSheets.CoverSheetII").Descendants(Wpf + "TableRowGroup").Single(g => (string)g.Attribute("Name") == "trg_data");
            // Exactly four rows: the fourth is the total row CoverSheetHelperII reads.
            Assert.Equal(4, group.Elements(Wpf + "TableRow").Count());
            // CalcHeaderNodeSection's data group holds the first row of a node and its continuation row.
            var node = Load("Calculations.CalcHeaderNodeSection").Descendants(Wpf + "TableRowGroup").Single(g => (string)g.Attribute("Name") == "trg_data");
            // Two rows: the first row of a node and its continuation row.
            Assert.Equal(2, node.Elements(Wpf + "TableRow").Count());
            // Sections read by position start with a title table.
            foreach (var name in new[] { "Sections.NoteListSection", "Sections.StreamSection", "Calculations.CalcGasJetVapSection" })
                Assert.Equal(Wpf + "Table", Load(name).Elements().First().Name);
        }

        /// <summary>
        /// Each tuple is a template name, the local name of its expected root element and a
        /// space-separated list of Name values that must appear somewhere in it. An empty list
        /// checks only the root.
        /// </summary>
        static readonly List<Tuple<string, string, string>> Named = new List<Tuple<string, string, string>>
        {
            Tuple.Create("Calculations.ApiReliefLiqAreaSection", "Section", ""),
            Tuple.Create("Calculations.ApiReliefLiqRateSection", "Section", ""),
            Tuple.Create("Calculations.ApiReliefSteamAreaSection", "Section", "tr_temp"),
            Tuple.Create("Calculations.ApiReliefSteamRateSection", "Section", "tr_temp"),
            Tuple.Create("Calculations.ApiReliefVapAreaSection", "Section", ""),
            Tuple.Create("Calculations.ApiReliefVapRateSection", "Section", ""),
            Tuple.Create("Calculations.CalcBreathingSection", "Section", ""),
            Tuple.Create("Calculations.CalcCapacity2pSection", "Section", "trg_flexible trg_flexible2 run_mach run_pdrop run_pdrop_2 run_backp run_backp_2"),
            Tuple.Create("Calculations.CalcCapacityLiqSection", "Section", ""),
            Tuple.Create("Calculations.CalcCapacityVapSection", "Section", "trg_flexible trg_flexible2 run_mach run_pdrop run_pdrop_2 run_backp run_backp_2"),
            Tuple.Create("Calculations.CalcConfinedSection", "Section", "trg_input trg_output"),
            Tuple.Create("Calculations.CalcDiersSection", "Section", ""),
            Tuple.Create("Calculations.CalcDropletEvapTrajSection", "Section", ""),
            Tuple.Create("Calculations.CalcDustSection", "Section", "para_ddt_msg"),
            Tuple.Create("Calculations.CalcDynamic2pMultiFlowNoCapSection", "Section", "trg_max_flow trg_first_flow_name trg_first_flow"),
            Tuple.Create("Calculations.CalcDynamic2pMultiFlowSection", "Section", "trg_max_flow trg_first_flow_name trg_first_flow"),
            Tuple.Create("Calculations.CalcDynamic2pNoFlowSection", "Section", "trg_max_flow trg_first_flow_name trg_first_flow"),
            Tuple.Create("Calculations.CalcDynamic2pSection", "Section", "trg_max_flow trg_first_flow_name trg_first_flow"),
            Tuple.Create("Calculations.CalcDynamicLiqSection", "Section", "trg_max_flow trg_first_flow trg_first_flow_name"),
            Tuple.Create("Calculations.CalcDynamicVapMultiFlowNoCapSection", "Section", "trg_max_flow trg_first_flow trg_first_flow_name"),
            Tuple.Create("Calculations.CalcDynamicVapMultiFlowSection", "Section", "trg_max_flow trg_first_flow trg_first_flow_name"),
            Tuple.Create("Calculations.CalcDynamicVapNoFlowSection", "Section", "trg_max_flow trg_first_flow trg_first_flow_name"),
            Tuple.Create("Calculations.CalcDynamicVapSection", "Section", "trg_max_flow trg_first_flow trg_first_flow_name"),
            Tuple.Create("Calculations.CalcFGasHighSection", "Section", ""),
            Tuple.Create("Calculations.CalcFGasLowSection", "Section", ""),
            Tuple.Create("Calculations.CalcFireBallSection", "Section", "trg_Objects CalInteHeat trg_inteHeat CalCoordinates trg_coodinates CalProbit trg_probit"),
            Tuple.Create("Calculations.CalcFlame2PJetVapSection", "Section", "trg_Objects TPJRainout trg_TPJRainout trgRainHead trgRainItems trg_RainoutLine UserSpecFlux trg_UserFlux ProBalDownwindDistance trg_ProBal UserSpecCoor trg_UserCoor mixtureComp trg_mixtureComp"),
            Tuple.Create("Calculations.CalcFlameJetVapSection", "Section", "trg_Objects UserSpecFlux trg_UserFlux ProBalDownwindDistance trg_ProBal UserSpecCoor trg_UserCoor mixtureComp trg_mixtureComp"),
            Tuple.Create("Calculations.CalcGasJetVapSection", "Section", "trg_Objects mixtureComp trg_mixtureComp"),
            Tuple.Create("Calculations.CalcGaseousExpansionSection", "Section", "trg_CalExpRadProfVars"),
            Tuple.Create("Calculations.CalcGaussianFiniteSection", "Section", "trg_Objects CalUserDefined trg_userDefined mixtureComp trg_mixtureComp"),
            Tuple.Create("Calculations.CalcGaussianPuffSection", "Section", "trg_Objects trg_gaus_profile trg_concent CalDosage trg_dosage CalSpecFatality trg_specFatality CalOptFatality trg_optFatality table_conc table_dosage table_probit table_optimal"),
            Tuple.Create("Calculations.CalcHeader2pSection", "Section", "trg_header trg_stream trg_data trg_total"),
            Tuple.Create("Calculations.CalcHeader2pStreamSection", "Section", "trg_header trg_stream"),
            Tuple.Create("Calculations.CalcHeaderLiqSection", "Section", "trg_header trg_stream trg_data trg_total"),
            Tuple.Create("Calculations.CalcHeaderNodeSection", "Section", "trg_header trg_data trg_total"),
            Tuple.Create("Calculations.CalcHeaderStreamSection", "Section", "trg_header trg_stream"),
            Tuple.Create("Calculations.CalcHeaderVapSection", "Section", "trg_header trg_stream trg_data trg_total"),
            Tuple.Create("Calculations.CalcHeavyGasContinuSection", "Section", "trg_Objects mixtureComp trg_mixtureComp CalUserDefined trg_userDefined VFText"),
            Tuple.Create("Calculations.CalcHeavyGasInstantSection", "Section", "trg_Objects mixtureComp trg_mixtureComp VFText"),
            Tuple.Create("Calculations.CalcIIISection", "Section", "sec_info"),
            Tuple.Create("Calculations.CalcIISection", "Section", "trg_inputs tr_api"),
            Tuple.Create("Calculations.CalcISection", "Section", "trg_inputs"),
            Tuple.Create("Calculations.CalcIndoorSection", "Section", "trg_first_flow_data_header trg_first_flow_data trg_mixture_mass_time_header trg_mixture trg_mixture_total trg_indoor_dispersion trg_user_specified_flow_data trg_mixture_mass_time"),
            Tuple.Create("Calculations.CalcLiquidPoolsSection", "Section", ""),
            Tuple.Create("Calculations.CalcPipe2pSection", "Section", ""),
            Tuple.Create("Calculations.CalcPipegSection", "Section", ""),
            Tuple.Create("Calculations.CalcPipelSection", "Section", ""),
            Tuple.Create("Calculations.CalcPlumeRiseSection", "Section", "trg_inputs trg_input_plume trg_output_plume"),
            Tuple.Create("Calculations.CalcPoolFiresSection", "Section", "trg_Objects trg_immeDistance trg_immeEstimate trg_delayDistance trg_delayestimate trg_pool_shape trg_pool_rect trg_pool_circ table_ImmeDownwind table_ImmeUpwind table_DelayDownwind table_DelayUpwind table_pool"),
            Tuple.Create("Calculations.CalcStrehlowSection", "Section", "trg_Objects trg_overpressure"),
            Tuple.Create("Calculations.CalcTNOMultiSection", "Section", "trg_Objects trg_overpressure"),
            Tuple.Create("Calculations.CalcTNOShockSection", "Section", "trg_Objects trg_overpressure"),
            Tuple.Create("Calculations.CalcTNTSection", "Section", "trg_Objects trg_overpressure"),
            Tuple.Create("Calculations.CalcTwoPhaseExpansionSection", "Section", "trg_Objects mixtureComp trg_mixtureComp"),
            Tuple.Create("Calculations.CalcUserFlowSection", "Section", "trg_inputs trg_unit trg_rate"),
            Tuple.Create("Calculations.CalcVap2PJetSection", "Section", "trg_Objects mixtureComp trg_mixtureComp TPJRainout trg_TPJRainout trgRainHead trgRainItems trg_RainoutLine"),
            Tuple.Create("Calculations.CalcVaporCloudFireSection", "Section", "trg_Objects trg_source"),
            Tuple.Create("Calculations.CalcVesselBurst2PSection", "Section", "CalDistance trg_distance CalFenceOverpres trg_fenceOverpres CalRadialDistanceUser trg_radialDistanceUser CalRadialDistanceStru trg_radialDistanceStru1 trg_radialDistanceStru2 CalOverpresStru trg_overpresStru1 trg_overpresStru2 mixtureComp trg_mixtureComp TextGround TextSpherical TextMaxtPoint TextIrain"),
            Tuple.Create("Calculations.CalcVesselBurstVaporSection", "Section", "CalDistance trg_distance CalFenceOverpres trg_fenceOverpres CalRadialDistanceUser trg_radialDistanceUser CalRadialDistanceStru trg_radialDistanceStru1 trg_radialDistanceStru2 CalOverpresStru trg_overpresStru1 trg_overpresStru2 mixtureComp trg_mixtureComp"),
            Tuple.Create("Calculations.CalcVesselJacketSection", "Section", ""),
            Tuple.Create("Calculations.CalcVibrationRiskSection", "Section", "trg_header trg_data"),
            Tuple.Create("Calculations.CalcWaterSpraysSection", "Section", ""),
            Tuple.Create("Calculations.FragmentTrajectorySection", "Section", ""),
            Tuple.Create("Calculations.IFlowAreaSection", "Section", "trg_iflow_out trg_iflow_in"),
            Tuple.Create("Calculations.IFlowRateSection", "Section", "trg_iflow_out trg_iflow_in"),
            Tuple.Create("Calculations.UbhlSection", "Section", "trg_ubhl_inputs trg_ubhl_in_stream trg_ubhl_out_stream trg_ubhl_qdot tr_min_heat tr_user_heat"),
            Tuple.Create("CoverSheets.Author", "FlowDocument", "sec_author sec_client sec_project"),
            Tuple.Create("CoverSheets.Cover", "FlowDocument", "header logoCell tab_data author_string author_note client_string supervisor_string supervisor_note ioApproval_note chApproval_note para_pnote VesselVer footer"),
            Tuple.Create("CoverSheets.CoverExtraLarge", "FlowDocument", "header logoCell tab_data author_string author_note client_string supervisor_string supervisor_note ioApproval_note chApproval_note para_pnote VesselVer footer"),
            Tuple.Create("CoverSheets.CoverLarge", "FlowDocument", "header logoCell tab_data author_string author_note client_string supervisor_string supervisor_note ioApproval_note chApproval_note para_pnote VesselVer footer"),
            Tuple.Create("CoverSheets.CoverSheetI", "FlowDocument", "logoCell sec_msg trg_header trg_equip_head trg_equip trg_equip_line trg_device_head trg_device trg_device_line trg_sum_head trg_sum trg_sum_line"),
            Tuple.Create("CoverSheets.CoverSheetII", "FlowDocument", "trg_rel_sys_sum_header logoCell sec_comments trg_relief_comment_header trg_sysTitle trg_comments trg_comment_line sec_data trg_relief_calc_header trg_data_header trg_data trg_total trg_line sec_data_derated trg_relief_calc_header_derated trg_data_header_derated trg_data_derated trg_total_derated trg_line_derated sec_msg sec_stab trg_stab sec_warning_piping_scenario trg_warnPipingScenario"),
            Tuple.Create("CoverSheets.CoverSheetIIScBased", "FlowDocument", "header logoCell sec_comments trg_comments"),
            Tuple.Create("CoverSheets.CoverSmall", "FlowDocument", "header logoCell tab_data author_string author_note client_string supervisor_string supervisor_note ioApproval_note chApproval_note para_pnote VesselVer footer"),
            Tuple.Create("CoverSheets.SChemCover", "FlowDocument", "header logoCell tab_data author_string author_note client_string supervisor_string supervisor_note ioApproval_note chApproval_note para_pnote VesselVer footer"),
            Tuple.Create("CoverSheets.TableOfContents", "FlowDocument", ""),
            Tuple.Create("Equipments.EquipSummary", "FlowDocument", "logoCell sec_mech trg_mech_header trg_mech trg_tube_header trg_tube_data sec_fire trg_fire_head trg_fire row_api520 row_norm_fill row_blankno row_api2000 row_nfpa30 row_removal trg_fire_line sec_notes trg_notes_head trg_notes trg_notes_line sec_prd trg_prd_head trg_prd trg_prd_line"),
            Tuple.Create("Others.ControlValveDeviceSummary", "FlowDocument", "logoCell sec_cvInfo"),
            Tuple.Create("Others.JallevexReliefSystem", "FlowDocument", "trg_rel_sys_sum_header logoCell sec_comments trg_relief_comment_header trg_sysTitle trg_comments trg_comment_line sec_data trg_relief_calc_header trg_data_header trg_data trg_total trg_line sec_msg sec_stab trg_stab"),
            Tuple.Create("Others.MixtureCompound", "FlowDocument", "logoCell sec_scenario_list trg_mix_name sec_data trg_header trg_data"),
            Tuple.Create("Others.NoiseCriteria", "FlowDocument", "logoCell trg_data trg_noisedata"),
            Tuple.Create("Others.NoiseSummarySection", "Section", "trgNoiseSumUserHdr trgNoiseSumUser trgNoiseSumFenceHdr trgNoiseSumFence"),
            Tuple.Create("Others.Orifice", "FlowDocument", "logoCell sec_orificeInfo"),
            Tuple.Create("Others.OverpressureCriteria", "FlowDocument", "logoCell trg_data_header trg_data trg_options"),
            Tuple.Create("Others.PageFooter", "Table", ""),
            Tuple.Create("Others.PageHeader", "Table", ""),
            Tuple.Create("Others.PageSpecSheetFooter", "Table", ""),
            Tuple.Create("Others.Reaction", "FlowDocument", "logoCell trg_formula_title trg_formula trg_formula_forward tr_formula_forward trg_formula_reverse tr_formula_reverse trg_draw_sep tr_draw_sep"),
            Tuple.Create("Others.Site", "FlowDocument", "logoCell sec_fenceline trg_header_fenceLine trg_fenceLine"),
            Tuple.Create("Others.SpillSurface", "FlowDocument", "logoCell table_circle table_rect"),
            Tuple.Create("Others.Stream", "FlowDocument", "logoCell trg_mixtureComp"),
            Tuple.Create("Others.ThermalCriteria", "FlowDocument", "logoCell trg_data_header trg_data trg_options"),
            Tuple.Create("Others.ToxicCriteria", "FlowDocument", "logoCell trg_data trg_probit"),
            Tuple.Create("ReliefDevices.CompressorDeviceSummary_Section", "Section", ""),
            Tuple.Create("ReliefDevices.ControlValveDeviceSummary_Section", "Section", ""),
            Tuple.Create("ReliefDevices.DeviceSummaryI", "FlowDocument", "logoCell sec_equip trg_equip sec_valve trg_valve sec_material trg_material tr_matHeader sec_dynamics sec_access trg_access sec_pilot_valve"),
            Tuple.Create("ReliefDevices.DeviceSummaryII", "FlowDocument", "logoCell sec_data"),
            Tuple.Create("ReliefDevices.DeviceSummaryIII", "FlowDocument", "logoCell"),
            Tuple.Create("ReliefDevices.DeviceSummaryIII_NonDesignSection", "Section", ""),
            Tuple.Create("ReliefDevices.DeviceSummaryI_Orifice_Section", "Section", ""),
            Tuple.Create("ReliefDevices.DeviceSummaryI_RD_Section", "Section", ""),
            Tuple.Create("ReliefDevices.OverpressureScenario", "FlowDocument", "logoCell"),
            Tuple.Create("ReliefDevices.PumpDeviceSummary_Section", "Section", ""),
            Tuple.Create("ReliefDevices.RuptureDiskGenericSpecSheet", "FlowDocument", "logoCell"),
            Tuple.Create("ReliefDevices.SpecSheetIOGP", "FlowDocument", "sec_iogp Tbl_iogp_Main logoCell TblIOGPVapor TblIOGPLiquid TblIOGP2P TblSizing"),
            Tuple.Create("ReliefDevices.SpecSheetPilot", "FlowDocument", "logoCell"),
            Tuple.Create("ReliefDevices.SpecSheetSpring", "FlowDocument", "logoCell"),
            Tuple.Create("Sections.CalcHeaderObjectBasedTable", "Table", "logoCell run_scenario"),
            Tuple.Create("Sections.CalcHeaderTable", "Table", "logoCell trg_governingScenario trg_Scenario"),
            Tuple.Create("Sections.CalcPidSection", "Section", ""),
            Tuple.Create("Sections.NoteListSection", "Section", ""),
            Tuple.Create("Sections.NoteSection", "Section", ""),
            Tuple.Create("Sections.StabilityAnalysisSection", "Section", "row11 row12 row13 row14"),
            Tuple.Create("Sections.StreamSection", "Section", "trg_StreamDataName tr_StreamDataName trg_StreamDataCaption tr_StreamDataCaption trg_stream trg_line tr_line"),
            Tuple.Create("Sections.UbhlStreamSection", "Section", "trg_StreamDataName tr_StreamDataName trg_StreamDataCaption tr_StreamDataCaption trg_stream trg_line tr_line"),
        };
    }
}
