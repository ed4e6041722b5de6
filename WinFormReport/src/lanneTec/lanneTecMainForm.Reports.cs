/*
 * Builds the report behind each tab. SC runs go through RunScKeyBased or RunObjectBased. Both fill
 * one shared ReportArgs, first with run-wide values (FillScArgs) and then per project
 * (SetScInput). Each engine run goes through Global.RunWorker, and its message goes to
 * FinishScReport, which makes the PDF and ends the loop on cancel or error. The PHAGlobal,
 * ioAuditor and ioLogic methods get a workerParameters, read the tab's controls into options and
 * call their generator. They report back only by setting Cancel or the Result "error" on its Args.
 * Because ReportArgs is reused, every field a run depends on must be set again before each call to
 * the worker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using calnoVio.Report;
using calnoVio.ReportCommon;
using PdfSharp.Xps;
using PHAReportGenerator;
using ioAuditorReportGenerator;
using Global = WinFormReport.Helpers.Global;
using Path = System.IO.Path;

namespace WinFormReport.lanneTec
{
    /// <summary>
    /// The work at the end of each report tab: the SC report through the report engine, and the
    /// PHAGlobal, ioAuditor and ioLogic reports. Each runs on the STA thread its worker starts.
    /// </summary>
    public partial class lanneTecMainForm
    {
        #region SC

        /// <summary>Report kinds of a scenario-key run, each its own file "name - kind".</summary>
        private static readonly KeyValuePair<ReportTypeEnum, string>[] ScReportKinds =
        {
            new KeyValuePair<ReportTypeEnum, string>(ReportTypeEnum.FullReport, "Full"),
            new KeyValuePair<ReportTypeEnum, string>(ReportTypeEnum.OverpressureReport, "Overpressure"),
            new KeyValuePair<ReportTypeEnum, string>(ReportTypeEnum.SpecSheet, "SpecSheet"),
            new KeyValuePair<ReportTypeEnum, string>(ReportTypeEnum.VisioPIDReport, "VisioPID"),
            new KeyValuePair<ReportTypeEnum, string>(ReportTypeEnum.PSODiagram, "PSODiagram")
        };

        /// <summary>
        /// One engine run per project and chosen report kind; the other chosen types (diagrams,
        /// spec sheets in the full report) go with the full report. In an audit each project is
        /// only checked, and its verdict goes to Global.auditList.
        /// </summary>
        private void RunScKeyBased(BackgroundWorker bgWorker, DoWorkEventArgs e, UISettings uiSettings, ReportArgs args)
        {
            // These values hold for the whole run, so they are set once before the loop; only the
            // input fields change per project.
            FillScArgs(args);
            args.SpecInFull = uiSettings.ReportTypes.HasFlag(ReportTypeEnum.FullWithSpecSheets);
            var kinds = ScReportKinds.Aggregate(ReportTypeEnum.None, (all, kind) => all | kind.Key);
            foreach (string file in uiSettings.InputFiles)
            {
                SetScInput(args, file);
                // An audit writes no report. It runs the engine once per project with the whole
                // selection and only records the verdict.
                if (args.isAudit)
                {
                    args.ReportTypes = uiSettings.ReportTypes;
                    string verdict = WinFormReport.Helpers.Global.RunWorker(() => new Worker(args, bgWorker, e).DoWork(args, bgWorker, e));
                    // An empty verdict or exactly "ok" passes; any other text is stored as the
                    // failing result for that file.
                    bool ok = string.IsNullOrEmpty(verdict) || verdict == "ok";
                    Global.auditList.Add(new Global.auditResult { filename = file, result = verdict, isOK = ok });
                    // A failing project marks the whole run "prepare", but the loop still audits
                    // the remaining files, and no later pass clears the mark.
                    if (!ok)
                        e.Result = "prepare";
                    continue;
                }
                // Kinds run in the array's order, so for one project the Full file is written
                // before Overpressure, SpecSheet, VisioPID and PSODiagram.
                foreach (var kind in ScReportKinds.Where(k => uiSettings.ReportTypes.HasFlag(k.Key)))
                {
                    // & binds tighter than |, so the full run gets (selection & ~kinds) |
                    // FullReport. Example: a selection of FullReport | SpecSheet | X, with X not a
                    // kind, gives FullReport | X for the full run and SpecSheet alone for the
                    // SpecSheet run.
                    args.ReportTypes = kind.Key == ReportTypeEnum.FullReport ? uiSettings.ReportTypes & ~kinds | kind.Key : kind.Key;
                    // Example: input "C:\in\Unit1.abc" with kind "Full" gives "<OutDir>\Unit1 -
                    // Full.xps"; the PDF later takes the same name with ".pdf".
                    args.OutputFull = Path.Combine(uiSettings.OutDir, Path.GetFileNameWithoutExtension(file) + " - " + kind.Value + ".xps");
                    string msg = WinFormReport.Helpers.Global.RunWorker(() => new Worker(args, bgWorker, e).DoWork(args, bgWorker, e));
                    // A false result ends the whole method, so the remaining kinds and projects
                    // are not run.
                    if (!FinishScReport(bgWorker, e, uiSettings, args.OutputFull, msg))
                        return;
                }
            }
        }

        /// <summary>
        /// The scenario-, equipment- or model-based report of the one project, from the objects
        /// chosen in the filter dialog, into "name - ScenarioBased|EquipmentBased|ModelBased".
        /// </summary>
        private void RunObjectBased(BackgroundWorker bgWorker, DoWorkEventArgs e, UISettings uiSettings, ReportArgs args)
        {
            FillScArgs(args);
            args.ReportTypes = uiSettings.ReportTypes;
            // ScenarioBased wins over EquipmentBased when both flags are set; with neither, the
            // name is "ModelBased".
            string kind = uiSettings.ReportMethod.HasFlag(ReportMethodEnum.ScenarioBased) ? "ScenarioBased"
                : uiSettings.ReportMethod.HasFlag(ReportMethodEnum.EquipmentBased) ? "EquipmentBased" : "ModelBased";
            foreach (string file in uiSettings.InputFiles)
            {
                SetScInput(args, file);
                args.OutputFull = Path.Combine(uiSettings.OutDir, Path.GetFileNameWithoutExtension(file) + " - " + kind + ".xps");
                // The same engine and finishing step as the key-based run, but through
                // DoObjectBasedWork with the full selection of report types.
                string msg = WinFormReport.Helpers.Global.RunWorker(() => new Worker(args, bgWorker, e).DoObjectBasedWork(args, bgWorker, e));
                if (!FinishScReport(bgWorker, e, uiSettings, args.OutputFull, msg))
                    return;
            }
        }

        /// <summary>The run settings that come from the start (service, banks, logo) and the cover selection.</summary>
        private void FillScArgs(ReportArgs args)
        {
            args.isService = Global.isService;
            args.projectLogo = Global.projectLogo;
            args.IBankFullPath = Global.iBankPath;
            args.TBankFullPath = Global.tBankPath;
            args.continueForUnprepared = Global.continueforUnPrepared;
            args.NeedCreateStreams = true;
            // Section 0 of the content selection is the cover page.
            args.ShowReportCover = args.HasSection(0, args.ReportMethod.HasFlag(ReportMethodEnum.ScKeyBased));
        }

        /// <summary>
        /// Only the three input fields are overwritten; everything else in args carries over from
        /// the previous project.
        /// </summary>
        private static void SetScInput(ReportArgs args, string file)
        {
            args.InputFull = file;
            args.FileName = Path.GetFileName(file);
            args.FileNameDir = Path.GetDirectoryName(file);
        }

        /// <summary>
        /// After one engine run: an error message stops the run with "error"; otherwise the XPS and
        /// its outline ("xps.xml") become the PDF with bookmarks, with the user sections around it,
        /// and the XPS stays only when XPS output was chosen. False when the run must stop.
        /// </summary>
        private bool FinishScReport(BackgroundWorker bgWorker, DoWorkEventArgs e, UISettings uiSettings, string xps, string msg)
        {
            // The worker also sets Cancel when it fails; only the user's request cancels the run.
            e.Cancel = bgWorker.CancellationPending;
            // A cancel returns false without setting a Result, so the completion sees the cancel
            // and not an error.
            if (e.Cancel)
                return false;
            // Any text from the engine counts as failure; it is shown as progress and the run is
            // marked "error".
            if (!string.IsNullOrEmpty(msg))
            {
                bgWorker.ReportProgress(0, msg);
                e.Result = "error";
                return false;
            }
            // The outline sits next to the XPS with ".xml" appended, e.g. "Unit1 - Full.xps.xml".
            string outline = xps + ".xml";
            if (uiSettings.FixedOptions.Has(OptionEnum.Pdf))
            {
                bgWorker.ReportProgress(0, "Creating PDF file...");
                // The raw conversion goes to a GUID-named file in the temp folder. The final PDF
                // takes the XPS path with its extension changed, e.g. "Unit1 - Full.pdf".
                string converted = Path.Combine(TempDir, Guid.NewGuid() + ".pdf");
                string pdf = Path.ChangeExtension(xps, ".pdf");
                try
                {
                    XpsConverter.Convert(xps, converted, 0);
                    // With an outline, CreateFinalReport adds bookmarks and user sections; its
                    // last argument is true only when SectionList has more entries than
                    // Fixed_SectionList. Without an outline, the plain conversion is copied over
                    // any existing PDF.
                    if (File.Exists(outline))
                        msg = PdfHelper.CreateFinalReport(converted, pdf, outline, Helper.SectionList.Count > Helper.Fixed_SectionList.Count);
                    else
                        File.Copy(converted, pdf, true);
                }
                catch (Exception ex)
                {
                    // A thrown error is handled like a returned message, so both end the run with
                    // "error".
                    msg = ex.Message;
                }
                // Runs after the try on both success and failure, so the temporary conversion
                // never outlives this call.
                Global.SafeDelete(converted);
                if (!string.IsNullOrEmpty(msg))
                {
                    bgWorker.ReportProgress(0, msg);
                    e.Result = "error";
                    return false;
                }
            }
            // When XPS output is not chosen, the XPS and its outline are removed; with neither PDF
            // nor XPS chosen, nothing is left.
            if (!uiSettings.FixedOptions.Has(OptionEnum.Xps))
            {
                Global.SafeDelete(xps);
                Global.SafeDelete(outline);
            }
            return true;
        }

        #endregion

        #region PHAGlobal

        /// <summary>
        /// The PHAGlobal report of the study from the tab's options: nodes, sections in the order
        /// of the report tree, cover, risk matrix, watermark and user files, into the work folder
        /// as "study.pdf". A study that gives no report sets the result "error".
        /// </summary>
        private void DoRealPHAWork(object data)
        {
            // Sender is the BackgroundWorker that reports progress; Args carries Cancel and Result
            // back to its completion.
            var param = (workerParameters)data;
            var worker = (BackgroundWorker)param.Sender;
            // Risk-summary columns are matched by the text shown in the list, so renaming a list
            // entry turns its column off.
            var columns = lstColumns.Nodes.Cast<TreeNode>().Where(n => n.Checked).Select(n => n.Text).ToList();
            // In NodesToPrint, && binds before ||. With all sheets chosen, every node is printed
            // whether checked or not; otherwise only checked nodes are.
            var options = new PHAReportOptions
            {
                NodesToPrint = new ArrayList(treNodes.Nodes.Cast<TreeNode>()
                    .Where(n => n.Checked && optOnlySelectedSheets.Checked || optAllSheetsAtOnce.Checked).Select(n => n.Text).ToList()),
                IncludeCoverPage = chkIncludeCoverPage.Checked,
                IncludeProjectScope = chkProjectScope.Checked,
                IncludePastIncidentReview = chkPastIncidentReview.Checked,
                IncludeMocReview = chkMOCReview.Checked,
                IncludeRiskMatrix = chkIncludeRiskMatrix.Checked,
                IncludeAttendance = chkIncludeAttendance.Checked,
                IncludeTeamExperience = chkIncludeTeamExperience.Checked,
                IncludeOverallAttendance = chkOverAllAttendance.Checked,
                IncludeNodeSummary = chkNodeSummary.Checked,
                RiskSummaryColumns = new RiskSummaryReportOptions
                {
                    ShowDescription = columns.Contains("Description"),
                    ShowDrawing = columns.Contains("Drawing Numbers"),
                    ShowUnit = columns.Contains("System"),
                    ShowEquipment = columns.Contains("Equipment/Lines"),
                    ShowDesign = columns.Contains("Design Intent")
                },
                RiskMatrix = new RiskMatrixOptions { Title = txtRiskMatrixTitle.Text, Description = txtRiskMatrixDescription.Text },
                CoverPage = new CoverPageOptions
                {
                    Description = txtDescription.Text,
                    CustomLogo = txtCustomLogo.Text,
                    IncludeDisclaimer = chkIncludeDisclaimer.Checked,
                    ClientName = txtClientName.Text,
                    PreparedBy = txtPreparedBy.Text
                },
                // The section nodes are tagged "title|tag|pdf" (AddOrRemoveNode).
                ReportOrder = new ArrayList(_rptProjectInfoRoot.Nodes.Cast<TreeNode>().Select(n => n.Tag.ToString().Split('|'))
                    .Where(tag => tag.Length > 2).Select(tag => new PageCorrespondance { Title = tag[0], Tag = tag[1], FileName = tag[2] }).ToList()),
                psiCheckListPdf = psiCheckListPdf,
                phaQAQCPdf = phaQAQCPdf,
                pastIncidentPdf = pastIncidentPdf,
                mocReviewPdf = mocReviewPdf,
                attendanceExperiencePdf = attendanceExperiencePdf,
                overallAttendancePdf = overallAttendancePdf,
                nodeSummaryPdf = nodeSummaryPdf,
                recommendationSummaryPdf = recommendationSummaryPdf,
                riskMatrixPdf = riskMatrixPdf,
                dustCalculatorPdf = dustCalculatorPdf,
                projectScopePdf = projectScopePdf,
                IncludeWatermark = chkIncludeWatermark.Checked,
                WaterMark = txtWatermark.Text,
                IncludeUserDefinedFile = chkIncludeFile.Checked,
                dtUserFiles = UserFiles(grdUserFiles, "UserFile", "Title", "SubTitle", "FitImage")
            };
            // The report stays null if the generator throws, which leads to the "error" result
            // below unless the user cancelled.
            string report = null;
            try
            {
                // Only the first study in the list is reported.
                report = new PhaReportGenerator().GenerateReport(lstPHAGlobal.Items[0].ToString(), options, worker);
            }
            catch (Exception ex)
            {
                // The exception is shown as progress instead of being rethrown, so the worker
                // completes normally and the result is judged below.
                worker.ReportProgress(0, ex.Message);
            }
            // A cancel request outranks a missing report, so a cancelled run is never also marked
            // "error".
            if (worker.CancellationPending)
                param.Args.Cancel = true;
            else if (report == null)
                param.Args.Result = "error";
        }

        /// <summary>The rows of a user-files grid that name a file, as the generators read them.</summary>
        private static DataTable UserFiles(DataGridView grid, string file, string title, string subtitle, string fitImage)
        {
            // The table's column names are fixed whichever grid columns are read, so both
            // generators see the same layout.
            var table = new DataTable();
            table.Columns.Add("FileName");
            table.Columns.Add("Title");
            table.Columns.Add("Subtitle");
            table.Columns.Add("FitImage", typeof(bool));
            foreach (DataGridViewRow row in grid.Rows)
            {
                // A row is kept only when its file cell, passed through GetValueIfNull with an
                // empty default, is non-empty. FitImage goes through GetValueIfNull with false as
                // its default.
                if (GetValueIfNull(row.Cells[file].Value, "").ToString() != "")
                    table.Rows.Add(row.Cells[file].Value, row.Cells[title].Value, row.Cells[subtitle].Value, GetValueIfNull(row.Cells[fitImage].Value, false));
            }
            return table;
        }

        #endregion

        #region ioAuditor

        /// <summary>
        /// The ioAuditor report of the audit workbook from the tab's options, into the work folder
        /// as "audit.pdf", which the completion handler post-processes and opens.
        /// </summary>
        private void DoRealioAuditorWork(object data)
        {
            var param = (workerParameters)data;
            var worker = (BackgroundWorker)param.Sender;
            // Only the first workbook in the list is used.
            string audit = lstioAuditor.Items[0].ToString();
            var options = new ioAuditorReportOptions
            {
                NodesToPrint = new ArrayList(treioAuditornodes.Nodes.Cast<TreeNode>()
                    .Where(n => n.Checked && optioAuditorOnlySelectedSheets.Checked || optioAuditorAllSheetsAtOnce.Checked).Select(n => n.Text).ToList()),
                Columns = new ioAuditorReportColumns(),
                IsAuditTeamByMember = chkioAuditorAuditTeamByMember.Checked,
                IsAuditTeamByProtocol = chkioAuditorAuditTeamByProtocol.Checked,
                IncludeProjectDescriptionAndScope = chkioAuditorProcessDescription.Checked,
                IsSummaryReport = chkioAuditorFindingsSymmary.Checked,
                IsDetailedFindingsReport = chkioAuditorFindingsDetails.Checked,
                IncludeCoverPage = chkioAuditorCoverPage.Checked,
                CoverPage = new ioAuditorCoverPageOptions { Description = txtioAuditorCoverPageDescription.Text, CustomLogo = txtioAuditorCustomLogo.Text },
                IncludeUserDefinedFile = chkioAuditorUserFiles.Checked,
                dtUserFiles = UserFiles(grdioAuditorUserFiles, "ioAuditorUserFile", "ioAuditorTitle", "ioAuditorSubTitle", "ioAuditorFitImage")
            };
            // Each checked category passes its checkbox text, so the text shown is the value the
            // generator filters on.
            foreach (var category in new[] { chkioAuditorCategoryComplaint, chkioAuditorCategoryLocalAttention, chkioAuditorCategoryRAGAGEP, chkioAuditorCategoryRegulatory })
            {
                if (category.Checked)
                    options.SelectedCategoryList.Add(category.Text);
            }
            // Example: "C:\a\Plant.xlsx" gives "<work folder>\Plant.pdf".
            string pdf = Path.Combine(calnoVio.Base.Path.GetFolder(), Path.GetFileNameWithoutExtension(audit) + ".pdf");
            // The generator returns null on success; any text is shown and marks the run "error".
            string msg = new ioAuditorReportGenerator.ioAuditorReportGenerator().GenerateReport(audit, options, pdf, worker);
            // Cancellation is checked first, so a cancelled run is not also reported as an error.
            if (worker.CancellationPending)
                param.Args.Cancel = true;
            else if (msg != null)
            {
                worker.ReportProgress(0, msg);
                param.Args.Result = "error";
            }
        }

        #endregion

        #region ioLogic

        /// <summary>
        /// An ioLogic project is a Visio drawing of fault-tree pages. VisioConverter exports its
        /// pages as "n_width_height.png"; each becomes a page after a cover, bookmarked, in the work
        /// folder as "project.pdf", which View opens.
        /// </summary>
        private void DoRealioLogicWork(object data)
        {
            var param = (workerParameters)data;
            var worker = (BackgroundWorker)param.Sender;
            // The list is copied to strings first, so the loop does not read the control while
            // iterating.
            foreach (string file in lstioLogic.Items.Cast<object>().Select(item => item.ToString()).ToList())
            {
                string name = Path.GetFileNameWithoutExtension(file);
                worker.ReportProgress(0, "Exporting the pages of " + Path.GetFileName(file) + "...");
                // Each drawing gets its own GUID-named folder under the work folder, deleted at
                // the end of its pass.
                string dir = Path.Combine(calnoVio.Base.Path.GetFolder(), Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(dir);
                // The exporter is started from the application folder with the quoted drawing, the
                // output folder and "iologic", with no window.
                var info = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VisioConverter.exe"),
                    string.Format("\"{0}\" \"{1}\" iologic", file, dir)) { UseShellExecute = false, CreateNoWindow = true };
                try
                {
                    // The method blocks until the exporter exits; success is judged only by the
                    // PNGs it leaves.
                    using (var process = Process.Start(info))
                        process.WaitForExit();
                }
                catch (Exception ex)
                {
                    // A start failure is reported, then falls through to the PNG check, which
                    // finds none and marks the drawing "error".
                    worker.ReportProgress(0, ex.Message);
                }
                // Pages are ordered by the integer before the first '_', so "10_…" follows "2_…"
                // instead of preceding it as text would. Each name must start with such an
                // integer.
                var pictures = Directory.GetFiles(dir, "*.png").OrderBy(f => int.Parse(Path.GetFileName(f).Split('_')[0])).ToList();
                // A drawing without pages sets "error" and removes its folder, but the next
                // drawing is still processed.
                if (pictures.Count == 0)
                {
                    worker.ReportProgress(0, "No page could be read from " + file + "!");
                    param.Args.Result = "error";
                    Directory.Delete(dir, true);
                    continue;
                }

                // Bookmarks are one-page children in merge order: the cover titled with the
                // drawing's name, then "Page 1", "Page 2" and so on.
                var outline = new OutlineNode();
                var parts = new List<EmbeddedFileAttachment>
                {
                    PdfHelper.CreateCoverPage(Path.Combine(dir, "cover.pdf"), name, "ioLogic™ Report")
                };
                outline.Children.Add(new OutlineNode { Title = name, PageCount = 1 });
                for (int i = 0; i < pictures.Count; i++)
                {
                    // Checked before each page; the break leaves parts incomplete, and the merge
                    // below is skipped.
                    if (worker.CancellationPending)
                    {
                        param.Args.Cancel = true;
                        break;
                    }
                    worker.ReportProgress(0, string.Format("({0}/{1})", i + 1, pictures.Count));
                    // Each PNG is added as the PDF that convertImagetoPDF gives for it, and all
                    // its pages are taken.
                    parts.Add(new EmbeddedFileAttachment { FilePath = convertImagetoPDF(pictures[i]), SelectionMode = PageSelectionMode.All });
                    outline.Children.Add(new OutlineNode { Title = "Page " + (i + 1), PageCount = 1 });
                }
                string merged = Path.Combine(dir, "merged.pdf");
                // When not cancelled, MergePdf runs first; if it returns null, CreateOutline turns
                // the merge into "<work folder>\<name>.pdf" and its return becomes msg. A message
                // from MergePdf skips the outline step.
                string msg = param.Args.Cancel ? null : PdfHelper.MergePdf(merged, parts)
                    ?? PdfHelper.CreateOutline(outline, merged, Path.Combine(calnoVio.Base.Path.GetFolder(), name + ".pdf"));
                // Skip(1) passes over the cover, which lies in dir and goes with it; each page PDF
                // is deleted by path.
                foreach (var part in parts.Skip(1))
                    Global.SafeDelete(part.FilePath);
                Directory.Delete(dir, true);
                // Cleanup runs before this check, so a cancel leaves no temporary files and skips
                // the remaining drawings.
                if (param.Args.Cancel)
                    break;
                // A failed drawing marks the run "error" but does not stop the drawings after it.
                if (msg != null)
                {
                    worker.ReportProgress(0, msg);
                    param.Args.Result = "error";
                }
                else
                    worker.ReportProgress(0, "Report created: " + Path.Combine(calnoVio.Base.Path.GetFolder(), name + ".pdf"));
            }
        }

        #endregion
    }
}
