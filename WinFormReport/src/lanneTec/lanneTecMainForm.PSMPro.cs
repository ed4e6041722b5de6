/*
 * Collects PSMPro report settings from the form's controls into the shared static
 * PHAGlobal.Reporter.options object, then drives PDF generation from it. The generate button first
 * gathers the checked node names and runs ValidData. It then calls SavePSMReportConfig, which
 * copies every setting and ends by building the ordered section list in SetReporterSections. Last
 * come CreateReportPDF and, unless cancelled, EncryptPDF. The CheckedChanged handlers add or
 * remove ReportRoot children keyed by each checkbox caption, and that tree's order later sets
 * section order; the static Cancel flag links the generate and cancel buttons.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using calnoVio.Report.Tools;
using System.IO;
using System.Drawing.Printing;
using DevExpress.XtraEditors;
using calnoVio.PHAGlobal;
using WinFormReport.Helpers;
using calnoVio.PHAGlobal.HelperClasses;
using static calnoVio.PHAGlobal.HelperClasses.Enumerations;
using calnoVio.PHAGlobal.Classes;
using System.Xml.Linq;
using System.Xml.Serialization;
using PHAGlobal = calnoVio.PHAGlobal;

namespace WinFormReport.lanneTec
{
	public partial class lanneTecMainForm : XtraForm
	{
		#region PSMPro™
		/// <summary>
		/// Save PSMPro™ reporting options
		/// </summary>
		private void SavePSMReportConfig()
		{
			// Copies all report settings from the controls into the shared options object,
			// replacing earlier values. The generate handler calls it after ValidData. Parse
			// failures in the risk matrix font size or in custom paper dimensions reach that
			// handler's error message box through the rethrow below.
			try
			{
				// The options object is static and shared, so it is created here only on first use
				// and reused by later runs.
				if (PHAGlobal.Reporter.options == null)
					PHAGlobal.Reporter.options = new PHAGlobal.Reporter.ReportOptions();

				// Clearing first stops node names from building up as duplicates over repeated
				// saves. Only the tree's top-level nodes are read, by their display text.
				PHAGlobal.Reporter.options.nodes.Clear();
				foreach (TreeNode node in trePSMProNodes.Nodes)
				{
					if (node.Checked)
						PHAGlobal.Reporter.options.nodes.Add(node.Text);
				}


				PHAGlobal.Reporter.options.AllColumns = rdPrintAllColumns.Checked;
				PHAGlobal.Reporter.options.ColumnUpToRecommendation = rdUptoRecommendations.Checked;
				PHAGlobal.Reporter.options.CustomColumns = rdCustomColumns.Checked;
				PHAGlobal.Reporter.options.CustomColumnsForSumRec = chkColumnsforRecommendationSummary.Checked;
				PHAGlobal.Reporter.options.ShowHiddenColumns = chkShowHiddenCols.Checked;
				PHAGlobal.Reporter.options.RepeatHeaders = chkRepeatHeaders.Checked;
				// Header orientation is stored as two separate booleans, one per radio button, not
				// as a single choice value.
				PHAGlobal.Reporter.options.VertHeaders = optVerticalHeaders.Checked;
				PHAGlobal.Reporter.options.HorizHeaders = optHorizontalHeaders.Checked;

				PHAGlobal.Reporter.options.outputFilename = txtReportfilename.Text;

				PHAGlobal.Reporter.options.MOCReview = chkMOC.Checked;
				PHAGlobal.Reporter.options.PIReview = chkPI.Checked;
				PHAGlobal.Reporter.options.RM = chkRM.Checked;
				PHAGlobal.Reporter.options.ProjectDescription = chkProjectDescription.Checked;

				//Cover page
				PHAGlobal.Reporter.options.CoverPage = chkCoverpage.Checked;
				PHAGlobal.Reporter.options.TeamAttendance = chkTeamAttendance.Checked;
				PHAGlobal.Reporter.options.NodeSummary = chkPSMProNodeSummary.Checked;
				PHAGlobal.Reporter.options.RecommendationsSummary = chkRecommendationsSummary.Checked;
				PHAGlobal.Reporter.options.ItemsWithRecommendations = chkItemswithRecommendations.Checked;

				PHAGlobal.Reporter.options.PageNumberTOC = chkPageNumberTOC.Checked;
				PHAGlobal.Reporter.options.PageNumberEachPage= chkPageNumberEveryPage.Checked;
				PHAGlobal.Reporter.options.VerticalNumbering = optVerticalNumbering.Checked;
				PHAGlobal.Reporter.options.HorizontalNumbering = optHorizontalNumbering.Checked;

				PHAGlobal.Reporter.options.AuditTeamByMember = chkAuditTeamByMember.Checked;
				PHAGlobal.Reporter.options.AuditTeamByProtocol = chkAuditTeamByProtocol.Checked;
				PHAGlobal.Reporter.options.FindingSummary = chkFindingSummary.Checked;
                PHAGlobal.Reporter.options.DetailedFindings = chkDetailedFinding.Checked;

				// Cover page text fields are copied only when the cover page is chosen; otherwise
				// Coverpageoptions is not touched by this save.
				if (chkCoverpage.Checked)
				{
					PHAGlobal.Reporter.options.Coverpageoptions.IncludeDisclaimer = chkPSMProIncludeDisclaimer.Checked;

					PHAGlobal.Reporter.options.Coverpageoptions.clientName = txtPSMProClientname.Text;
					PHAGlobal.Reporter.options.Coverpageoptions.description = txtPSMProCoverpage.Text;
					PHAGlobal.Reporter.options.Coverpageoptions.customLogoPath = txtPSMProCustomLogo.Text;
					PHAGlobal.Reporter.options.Coverpageoptions.preparedBy = txtPSMProPreparedBy.Text;
				}

				PHAGlobal.Reporter.options.ExecutiveSummary = chkExecutiveSummary.Checked;
				PHAGlobal.Reporter.options.RM = chkRM.Checked;
				
				//Risk Matrix
				if (PHAGlobal.Reporter.options.RM)
				{
					// Risk matrix text and font settings are read only when the risk matrix flag
					// just set is true.
					PHAGlobal.Reporter.options.RiskMatrixoptions.Title = txtRMTitle.Text;
					PHAGlobal.Reporter.options.RiskMatrixoptions.Description = txtRMDescription.Text;
					PHAGlobal.Reporter.options.RiskMatrixoptions.Font = ddFont.Text;
					// Convert.ToInt32 throws FormatException on non-numeric text, which the
					// rethrow passes to the generate handler.
					PHAGlobal.Reporter.options.RiskMatrixoptions.FontSize = Convert.ToInt32(ddFontSize.Text);
				}

				PHAGlobal.Reporter.options.Appendices = chkAppendices.Checked;
				// AppendicesList is replaced with an empty list on every save; nothing in this
				// method fills it.
				PHAGlobal.Reporter.options.AppendicesList = new List<calnoVio.PHAGlobal.Reporter.Appendix>();
				// SectionTree is given a reference to the treSections control itself, so it sees
				// the live tree rather than a snapshot of it.
				PHAGlobal.Reporter.options.SectionTree = treSections;

				Reporter.PaperOptions paperOptions = new Reporter.PaperOptions();
				// If nothing is selected, SelectedValue is null and ToString throws, ending the
				// save through the rethrow.
				string paperSizeToUse = ddPapersize.SelectedValue.ToString();


				paperOptions.IsLandscapeLayout = optLandscape.Checked;

				// The custom choice is recognised by comparing with the translated caption, so the
				// dropdown's value must match that localized string exactly.
				if (paperSizeToUse == Translation.GetString("CustomPaperSize"))
				{
					paperOptions.IsCustomPaperSize = true;
					// int.Parse throws FormatException on blank or decimal text, so custom
					// dimensions must be whole numbers.
					paperOptions.PaperHeight = int.Parse(nbrPaperHeight.Text.ToString());
					paperOptions.PaperWidth = int.Parse(nbrPaperWidth.Text.ToString());
				}
				else
				{
					// PaperSize keeps the dropdown's selected value, but the dimensions are looked
					// up by the dropdown's display text.
					paperOptions.PaperSize = paperSizeToUse;
					paperOptions.IsCustomPaperSize = false;

					PrinterHelper.PHAGlobalPaperSize PaperSizeToTranslate = PrinterHelper.AvailablePaperSizes.Where(p => p.DisplayName == ddPapersize.Text).FirstOrDefault();
					// Portrait uses the looked-up width and height as they are; landscape swaps
					// them, so a size listed as 850 wide and 1100 high is saved as PaperWidth 1100
					// and PaperHeight 850.
					if (!paperOptions.IsLandscapeLayout)
					{
						paperOptions.PaperWidth = PaperSizeToTranslate.Width;
						paperOptions.PaperHeight = PaperSizeToTranslate.Height;
					}
					else
					{
						paperOptions.PaperHeight = PaperSizeToTranslate.Width;
						paperOptions.PaperWidth = PaperSizeToTranslate.Height;
					}

				}


				paperOptions.UseNodeFont = chkUseNodeFont.Checked;
				// The custom font is written only when the node font is off; an empty selection is
				// stored as "".
				if (!chkUseNodeFont.Checked)
				{
					paperOptions.CustomFont = ddlCustomFont.SelectedItem != null ? ddlCustomFont.SelectedItem.ToString() : "" ;
				}
				paperOptions.UseNodeFontSize = chkUseNodeFontSize.Checked;
				if (!chkUseNodeFontSize.Checked)
				{
					// The custom size is written only when the node font size is off, falling back
					// to "10" when nothing is selected; sizes are kept as strings.
					paperOptions.CustomFontSize = ddlCustomFontSize.SelectedItem != null ? ddlCustomFontSize.SelectedItem.ToString() : "10";
				}

				// The TOC and cover page sizes are always written, each with the same "10"
				// fallback.
				paperOptions.TOCFontSize = ddlTOCFontSize.SelectedItem != null ? ddlTOCFontSize.SelectedItem.ToString() : "10";
				paperOptions.CoverPageFontSize = ddlCoverPageFontSize.SelectedItem != null ? ddlCoverPageFontSize.SelectedItem.ToString() : "10";


				// A new PaperOptions object replaces the previous one on each save, so no paper
				// setting carries over from an earlier run.
				PHAGlobal.Reporter.options.Paperoptions = paperOptions;

				// Sections are built last, once options exists. SetReporterSections reads the
				// checkboxes and the ReportRoot tree directly, not the flags set above.
				SetReporterSections();
			}
			catch (Exception)
			{
				throw;
            }
		}

		/// <summary>
		/// Setup list of sections to be included in final output
		/// </summary>
		private void SetReporterSections()
		{
			// Rebuilds options.Sections from the ticked checkboxes and the order of ReportRoot's
			// children. Node entries are expanded where the nodes group sits, and sections after
			// the group are shifted past them. Any exception is swallowed, leaving Sections
			// holding whatever was added before the failure, unsorted.
			try
			{
				// rootIndex is the nodes group's position among ReportRoot's children, or -1 if
				// the field's node is not a child there.
				int rootIndex = ReportRoot.Nodes.IndexOf(ReportNodesRoot);
				int sectionOrder = 0;

				PHAGlobal.Reporter.options.Sections = new List<calnoVio.PHAGlobal.Reporter.ReportSection>();
				if (chkCoverpage.Checked)
				{
					Reporter.ReportSection oSection = new Reporter.ReportSection();
					oSection.Section = chkCoverpage.Text;
					// IndexOfKey returns -1 when no child has this key, and that -1 becomes the
					// order. The cover page shift adds only rootIndex + 1, without the node count
					// used by every other section.
					sectionOrder = ReportRoot.Nodes.IndexOfKey(chkCoverpage.Text);
					if (sectionOrder > rootIndex)
						sectionOrder = sectionOrder + rootIndex + 1;

					oSection.Order = sectionOrder;
					oSection.SectionType = ReportSectionType.CoverPage;
					PHAGlobal.Reporter.options.Sections.Add(oSection);
					
					//Add disclaimer
					oSection = new Reporter.ReportSection();
					oSection.Section = "Disclaimer";
					// The disclaimer entry is added whenever the cover page is, one place after
					// it, whatever IncludeDisclaimer says.
					oSection.Order = sectionOrder+1;
					oSection.SectionType = ReportSectionType.Disclaimer;
					PHAGlobal.Reporter.options.Sections.Add(oSection);
				}

				
				if (chkRM.Checked)
				{
					Reporter.ReportSection oSection = new Reporter.ReportSection();
					oSection.Section = chkRM.Text;
					// Example: children Cover Page (0), nodes group (1), Risk Matrix (2), with
					// three nodes. rootIndex is 1, and Risk Matrix has 2 > 1, so its order is 2 +
					// 1 + 1 + 3 = 7, after the node orders 1, 2 and 3. Sections placed before the
					// group keep their raw index.
					sectionOrder = ReportRoot.Nodes.IndexOfKey(chkRM.Text);
					if (sectionOrder > rootIndex)
						sectionOrder = sectionOrder + rootIndex + 1 + ReportNodesRoot.Nodes.Count;

					oSection.Order = sectionOrder;
					oSection.SectionType = ReportSectionType.RiskMatrix;

					PHAGlobal.Reporter.options.Sections.Add(oSection);
				}

				if (chkPI.Checked)
				{
					Reporter.ReportSection oSection = new Reporter.ReportSection();
					oSection.Section = chkPI.Text;
					sectionOrder = ReportRoot.Nodes.IndexOfKey(chkPI.Text);
					if (sectionOrder > rootIndex)
						sectionOrder = sectionOrder + rootIndex + 1 + ReportNodesRoot.Nodes.Count;

					oSection.Order = sectionOrder;
					oSection.SectionType = ReportSectionType.RiskMatrix;

					PHAGlobal.Reporter.options.Sections.Add(oSection);
				}

				if (chkMOC.Checked)
				{
					Reporter.ReportSection oSection = new Reporter.ReportSection();
					oSection.Section = chkMOC.Text;
					sectionOrder = ReportRoot.Nodes.IndexOfKey(chkMOC.Text);
					if (sectionOrder > rootIndex)
						sectionOrder = sectionOrder + rootIndex + 1 + ReportNodesRoot.Nodes.Count;

					oSection.Order = sectionOrder;
					oSection.SectionType = ReportSectionType.RiskMatrix;

					PHAGlobal.Reporter.options.Sections.Add(oSection);
				}

				if (chkProjectDescription.Checked)
				{
					Reporter.ReportSection oSection = new Reporter.ReportSection();
					oSection.Section = chkProjectDescription.Text;
					sectionOrder = ReportRoot.Nodes.IndexOfKey(chkProjectDescription.Text);
					if (sectionOrder > rootIndex)
						sectionOrder = sectionOrder + rootIndex + 1 + ReportNodesRoot.Nodes.Count;

					oSection.Order = sectionOrder;
					oSection.SectionType = ReportSectionType.ProjectInfo;

					PHAGlobal.Reporter.options.Sections.Add(oSection);
				}

				if (chkExecutiveSummary.Checked)
				{
					Reporter.ReportSection oSection = new Reporter.ReportSection();
					oSection.Section = chkExecutiveSummary.Text;
					sectionOrder = ReportRoot.Nodes.IndexOfKey(chkExecutiveSummary.Text);
					if (sectionOrder > rootIndex)
						sectionOrder = sectionOrder + rootIndex + 1 + ReportNodesRoot.Nodes.Count;

					oSection.Order = sectionOrder;
					oSection.SectionType = ReportSectionType.RiskMatrix;

					PHAGlobal.Reporter.options.Sections.Add(oSection);
				}

				if (chkPSMProNodeSummary.Checked)
				{
					Reporter.ReportSection oSection = new Reporter.ReportSection();
					oSection.Section = chkPSMProNodeSummary.Text;
					sectionOrder = ReportRoot.Nodes.IndexOfKey(chkPSMProNodeSummary.Text);
					if (sectionOrder > rootIndex)
						sectionOrder = sectionOrder + rootIndex + 1 + ReportNodesRoot.Nodes.Count;

					oSection.Order = sectionOrder;
					// Unlike its neighbours, the node summary entry gets no SectionType assignment
					// here.
					PHAGlobal.Reporter.options.Sections.Add(oSection);
				}

				if (chkRecommendationsSummary.Checked)
				{
					Reporter.ReportSection oSection = new Reporter.ReportSection();
					oSection.Section = chkRecommendationsSummary.Text;
					sectionOrder = ReportRoot.Nodes.IndexOfKey(chkRecommendationsSummary.Text);
					if (sectionOrder > rootIndex)
						sectionOrder = sectionOrder + rootIndex + 1 + ReportNodesRoot.Nodes.Count;

					oSection.Order = sectionOrder;
					oSection.SectionType = ReportSectionType.RiskMatrix;

					PHAGlobal.Reporter.options.Sections.Add(oSection);
				}



				if (chkAuditTeamByMember.Checked)
				{
					Reporter.ReportSection oSection = new Reporter.ReportSection();
					oSection.Section = chkAuditTeamByMember.Text;
					sectionOrder = ReportRoot.Nodes.IndexOfKey(chkAuditTeamByMember.Text);
					if (sectionOrder > rootIndex)
						sectionOrder = sectionOrder + rootIndex + 1 + ReportNodesRoot.Nodes.Count;

					oSection.Order = sectionOrder;
					oSection.SectionType = ReportSectionType.RiskMatrix;

					PHAGlobal.Reporter.options.Sections.Add(oSection);
				}

				if (chkAuditTeamByProtocol.Checked)
				{
					Reporter.ReportSection oSection = new Reporter.ReportSection();
					oSection.Section = chkAuditTeamByProtocol.Text;
					sectionOrder = ReportRoot.Nodes.IndexOfKey(chkAuditTeamByProtocol.Text);
					if (sectionOrder > rootIndex)
						sectionOrder = sectionOrder + rootIndex + 1 + ReportNodesRoot.Nodes.Count;

					oSection.Order = sectionOrder;
					oSection.SectionType = ReportSectionType.RiskMatrix;
					PHAGlobal.Reporter.options.Sections.Add(oSection);
				}

				if (chkFindingSummary.Checked)
				{
					// The order is computed before either entry is created because the cover and
					// the section share it.
					sectionOrder = ReportRoot.Nodes.IndexOfKey(chkFindingSummary.Text);
					if (sectionOrder > rootIndex)
						sectionOrder = sectionOrder + rootIndex + 1 + ReportNodesRoot.Nodes.Count;

					//Add cover page for Finding Summary section
					Reporter.ReportSection oSection = new Reporter.ReportSection();
					oSection.Section = "Finding Summary Cover";
					// The cover and the section share the section's own order. OrderBy is stable,
					// so the cover prints first because it is added first.
					oSection.Order = sectionOrder;
					oSection.SectionType = ReportSectionType.CoverPageFindingSummary;
					PHAGlobal.Reporter.options.Sections.Add(oSection);

					//Add section
					oSection = new Reporter.ReportSection();
					oSection.Section = chkFindingSummary.Text;
					oSection.Order = sectionOrder;
					oSection.SectionType = ReportSectionType.RiskMatrix;
					PHAGlobal.Reporter.options.Sections.Add(oSection);
				}

				if (chkDetailedFinding.Checked)
				{
					sectionOrder = ReportRoot.Nodes.IndexOfKey(chkDetailedFinding.Text);
					if (sectionOrder > rootIndex)
						sectionOrder = sectionOrder + rootIndex + 1 + ReportNodesRoot.Nodes.Count;
					
					//Add cover page for Detailed Finding section
					Reporter.ReportSection oSection = new Reporter.ReportSection();
					// Same cover-then-section pairing as the finding summary, and this cover is
					// also typed CoverPageFindingSummary.
					oSection.Section = "Detailed Findings Cover";
					oSection.Order = sectionOrder;
					oSection.SectionType = ReportSectionType.CoverPageFindingSummary;
					PHAGlobal.Reporter.options.Sections.Add(oSection);
					
					//Add section
					oSection = new Reporter.ReportSection();
					oSection.Section = chkDetailedFinding.Text;
					oSection.Order = sectionOrder ;
					oSection.SectionType = ReportSectionType.RiskMatrix;
					PHAGlobal.Reporter.options.Sections.Add(oSection);
				}

				if (chkAppendices.Checked)
				{
					Reporter.ReportSection oSection = new Reporter.ReportSection();
					oSection.Section = chkAppendices.Text;
					
					//Set to highest
					oSection.Order = Int32.MaxValue;
					// Appendices ignore their tree position; Int32.MaxValue puts them after every
					// other section once sorted.
					oSection.SectionType = ReportSectionType.Appendix;
					PHAGlobal.Reporter.options.Sections.Add(oSection);
				}

				// The group node is looked up again by grpNodes' caption in treSections and stored
				// back in the field. The offsets above used the field's value on entry. If the
				// lookup yields null, the loop throws and the catch ends the method before
				// sorting.
				ReportNodesRoot = GetTreeNodeByText(treSections, grpNodes.Text);

				foreach (TreeNode oNode in ReportNodesRoot.Nodes)
				{
					Reporter.ReportSection oSection = new Reporter.ReportSection();
					oSection.Section = oNode.Text;
					// Node orders start at rootIndex, so the first node shares the group's own
					// index. For example, it ties with a disclaimer at order 1. The stable LINQ
					// OrderBy then keeps tied entries in insertion order, so earlier-added
					// sections come first.
					oSection.Order = ReportNodesRoot.Nodes.IndexOf(oNode) + rootIndex;
					oSection.SectionType = ReportSectionType.Node;
					PHAGlobal.Reporter.options.Sections.Add(oSection);
				}

				//Sort by Order
				PHAGlobal.Reporter.options.Sections = PHAGlobal.Reporter.options.Sections.OrderBy(s => s.Order).ToList();
			}
			catch (Exception)
			{
            }
		}

		/// <summary>
		/// Make sure data is valid before saving options and running report
		/// </summary>
		private bool ValidData()
		{
			// Returns true only when every check passes. Each failed check shows a message,
			// focuses the related control and returns false. It expects the caller to have filled
			// options.nodes already. Any exception, such as from a malformed path or a null
			// options object, returns false without a message.
			try
			{
				//Check filename
				if (string.IsNullOrEmpty(txtReportfilename.Text))
				{
					calnoVio.Report.Tools.Messenger.Show("Please specify Report name and location", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false, true);
					txtReportfilename.Focus();
					return false;
				}
				else
				{
					string folderPath = Path.GetDirectoryName(txtReportfilename.Text);
					if (!Directory.Exists(folderPath))
					{
						calnoVio.Report.Tools.Messenger.Show(String.Format("Folder {0} does not exist", folderPath), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false, true);
						txtReportfilename.Focus();
						return false;
					}
				}

				//Check for nodes
				if (PHAGlobal.Reporter.options.nodes.Count == 0)
				{
					// The count comes from the names the generate handler collected from checked
					// top-level nodes just before this call.
					calnoVio.Report.Tools.Messenger.Show("Please select at least one Node", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false, true);
					treNodes.Focus();
					return false;
				}

				// An existing report file is removed during validation so the new PDF can take its
				// path. If it still exists after SafeDelete, validation fails.
				if (System.IO.File.Exists(txtReportfilename.Text))
				{
					//Make sure file can be deleted
					SafeDelete(txtReportfilename.Text);
					//Check if still exists
					if (System.IO.File.Exists(txtReportfilename.Text))
					{
						calnoVio.Report.Tools.Messenger.Show("Report file cannot be deleted, it might be open in another application", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false, true);
						txtReportfilename.Focus();
						return false;
					}
				}

				// The old file is already deleted by this point, even if the checks below fail.
				// Client name and preparer are required only when both the cover page and the
				// disclaimer are on. Selecting the cover page tab brings the empty field into view
				// before focusing it.
				if (chkCoverpage.Checked && chkPSMProIncludeDisclaimer.Checked)
				{
					//Make sure client name and prepared by are filled
					if (string.IsNullOrEmpty(txtPSMProClientname.Text))
					{
						calnoVio.Report.Tools.Messenger.Show("Field missing", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false, true);
						pgPSMProReportOptions.SelectedTabPage = pgPSMProCoverpage;
						txtPSMProClientname.Focus();
						return false;
					}
					if (string.IsNullOrEmpty(txtPSMProPreparedBy.Text))
					{
						calnoVio.Report.Tools.Messenger.Show("Field missing", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false, true);
						pgPSMProReportOptions.SelectedTabPage = pgPSMProCoverpage;
						txtPSMProPreparedBy.Focus();
						return false;
					}
				}

				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Start generation of PDF report
		/// </summary>
		private void btnGeneratePSMProReport_Click(object sender, EventArgs e)
		{
			// Runs the whole report: gather nodes, validate, save settings, generate, time and
			// encrypt. Exceptions from any step, including parse errors rethrown by
			// SavePSMReportConfig, are shown in the error message box, and the button is
			// re-enabled.
			try
			{
				if (PHAGlobal.Reporter.options == null)
					PHAGlobal.Reporter.options = new PHAGlobal.Reporter.ReportOptions();

				// Resetting the flag stops a cancel from a previous run from skipping this run's
				// encryption.
				calnoVio.PHAGlobal.Reporter.Cancel = false;

				// The node list is filled here as well as in SavePSMReportConfig because ValidData
				// checks it before the save runs.
				PHAGlobal.Reporter.options.nodes.Clear();
				foreach (TreeNode node in trePSMProNodes.Nodes)
				{
					if (node.Checked)
						PHAGlobal.Reporter.options.nodes.Add(node.Text);
				}

				//Make sure data to run report is valid
				if (!ValidData())
				{
					//Enable generate report button
					btnGeneratePSMProReport.Enabled = true;
					return;
				}
				
				SavePSMReportConfig();

				txtPSMProOutput.Text = "Generating report";
				pgPSMProTabs.SelectedTabPage = pgPSMProOutput;

				Stopwatch stopWatch = new Stopwatch();
				stopWatch.Start();

				//Create PDF report
				PHAGlobal.Reporter.CreateReportPDF(ref txtPSMProOutput);

				stopWatch.Stop();
				// Whole seconds by integer division, truncated: 999 ms shows "<1" and 2500 ms
				// shows "2".
				string elapsedTime = stopWatch.ElapsedMilliseconds/1000 == 0 ? "<1" : (stopWatch.ElapsedMilliseconds / 1000).ToString();
				txtPSMProOutput.Text += Environment.NewLine + elapsedTime + " seconds elapsed";

				//Encrypt unless cancelled
				if (!calnoVio.PHAGlobal.Reporter.Cancel)
				{
					// Encryption runs only if Cancel is still false after generation;
					// btnCancelPSMPro_Click is what sets it.
					var adsXML = GetResourceTextFile("report_ads.xml");
					PHAGlobal.Reporter.EncryptPDF(txtReportfilename.Text, adsXML);
				}
				
				//Enable generate report button
				btnGeneratePSMProReport.Enabled = true;

				// Moving the caret to the end scrolls the output box to its last line.
				txtPSMProOutput.SelectionStart = txtPSMProOutput.TextLength;
				txtPSMProOutput.ScrollToCaret();
			}
			catch (Exception ex)
			{
				//Enable generate report button
				btnGeneratePSMProReport.Enabled = true;
				calnoVio.Report.Tools.Messenger.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error, false, true);
			}
		}

		/// <summary>
		/// Add or remove Node Summary from reporting tree
		/// </summary>
		private void chkPSMProNodeSummary_CheckedChanged(object sender, EventArgs e)
		{
			// Keeps a ReportRoot child for the node summary. Its key and text are both the
			// checkbox caption, which is what SetReporterSections finds with IndexOfKey.
			// RemoveByKey does nothing when no such key exists, and any exception is ignored.
			try
			{
				if (chkPSMProNodeSummary.Checked)
				{
					if (!ReportRoot.Nodes.ContainsKey(chkNodeSummary.Text))
						ReportRoot.Nodes.Add(chkPSMProNodeSummary.Text, chkPSMProNodeSummary.Text);

					CheckDefaultSectionLocations();
					ReportRoot.Expand();
				}
				else
				{
					ReportRoot.Nodes.RemoveByKey(chkPSMProNodeSummary.Text);
				}
			}
			catch (Exception)
			{
            }
		}

		/// <summary>
		/// Add or remove MOC Summary from reporting tree
		/// </summary>
		private void chkMOC_CheckedChanged(object sender, EventArgs e)
		{
			// Same add-or-remove pattern for the MOC section, keyed by chkMOC's caption; the
			// ContainsKey test prevents a duplicate child.
			try
			{
				if (chkMOC.Checked)
				{
					if (!ReportRoot.Nodes.ContainsKey(chkMOC.Text))
						ReportRoot.Nodes.Add(chkMOC.Text, chkMOC.Text);

					CheckDefaultSectionLocations();
					ReportRoot.Expand();
				}
				else
				{
					ReportRoot.Nodes.RemoveByKey(chkMOC.Text);
				}
			}
			catch (Exception)
			{
            }
		}

		/// <summary>
		/// Add or remove Process Information Summary from reporting tree
		/// </summary>
		private void chkPI_CheckedChanged(object sender, EventArgs e)
		{
			// Same pattern for the process information section, keyed by chkPI's caption.
			try
			{
				if (chkPI.Checked)
				{
					if (!ReportRoot.Nodes.ContainsKey(chkPI.Text))
						ReportRoot.Nodes.Add(chkPI.Text, chkPI.Text);

					CheckDefaultSectionLocations();
					ReportRoot.Expand();
				}
				else
				{
					ReportRoot.Nodes.RemoveByKey(chkPI.Text);
				}
			}
			catch (Exception)
			{
            }
		}

		/// <summary>
		/// Open PDF report in viewer
		/// </summary>
		private void btnViewPSMProReport_Click(object sender, EventArgs e)
		{
			//Nothing to print
            if (lstPSMPro.Items.Count == 0)
            {
                // Stops with a warning when the project list has no entries. Otherwise the report
                // opens only if its file exists, and nothing happens when it does not.
                Helpers.Messenger.Warning(this, "Please select a PSMPro™ project.", false, false);
                return;
            }

			if (System.IO.File.Exists(txtReportfilename.Text))
				System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(txtReportfilename.Text));
		}

		/// <summary>
		/// cancel PDF report generation
		/// </summary>
		private void btnCancelPSMPro_Click(object sender, EventArgs e)
		{
			// Only a Yes answer sets the static flag that the generate handler checks before
			// encrypting. The notice is appended without a leading line break.
			if (calnoVio.Report.Tools.Messenger.Show("Are you sure you want to cancel?", "Confirm",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, false, false) == DialogResult.Yes)
			{
				calnoVio.PHAGlobal.Reporter.Cancel = true;
				txtPSMProOutput.Text += "Report generation cancelled.";
			}
		}
		/// <summary>
		/// Add or remove Detailed Finding Summary from reporting tree
		/// </summary>
		private void chkDetailedFinding_CheckedChanged(object sender, EventArgs e)
		{
			// Same add-or-remove pattern for the detailed findings section. SetReporterSections
			// later turns it into a cover entry plus a section entry.
			try
			{
				if (chkDetailedFinding.Checked)
				{
					if (!ReportRoot.Nodes.ContainsKey(chkDetailedFinding.Text))
						ReportRoot.Nodes.Add(chkDetailedFinding.Text, chkDetailedFinding.Text);

					CheckDefaultSectionLocations();
					ReportRoot.Expand();
				}
				else
				{
					ReportRoot.Nodes.RemoveByKey(chkDetailedFinding.Text);
				}
			}
			catch (Exception)
			{
            }
		}
		#endregion

		#region Audit Team Attendance
		/// <summary>
		/// Add or remove Audit Team Attendance by Member from reporting tree
		/// </summary>
		private void chkAuditTeamByMember_CheckedChanged(object sender, EventArgs e)
		{
			// Same pattern for attendance by member, keyed by the checkbox caption so its tree
			// position sets its report order.
			try
			{
				if (chkAuditTeamByMember.Checked)
				{
					if (!ReportRoot.Nodes.ContainsKey(chkAuditTeamByMember.Text))
						ReportRoot.Nodes.Add(chkAuditTeamByMember.Text, chkAuditTeamByMember.Text);

					CheckDefaultSectionLocations();
					ReportRoot.Expand();
				}
				else
				{
					ReportRoot.Nodes.RemoveByKey(chkAuditTeamByMember.Text);
				}
			}
			catch (Exception)
			{
            }
		}

		/// <summary>
		/// Add or remove Audit Team Attendance by Protocol from reporting tree
		/// </summary>
		private void chkAuditTeamByProtocol_CheckedChanged(object sender, EventArgs e)
		{
			// Same pattern for attendance by protocol, keyed by the checkbox caption.
			try
			{
				if (chkAuditTeamByProtocol.Checked)
				{
					if (!ReportRoot.Nodes.ContainsKey(chkAuditTeamByProtocol.Text))
						ReportRoot.Nodes.Add(chkAuditTeamByProtocol.Text, chkAuditTeamByProtocol.Text);

					CheckDefaultSectionLocations();
					ReportRoot.Expand();
				}
				else
				{
					ReportRoot.Nodes.RemoveByKey(chkAuditTeamByProtocol.Text);
				}
			}
			catch (Exception)
			{
            }
		}

		/// <summary>
		/// Add or remove Finding Summary from reporting tree
		/// </summary>
		private void chkFindingSummary_CheckedChanged(object sender, EventArgs e)
		{
			// Same pattern for the finding summary. Its tree position supplies the order shared by
			// its cover and section entries.
			try
			{
				if (chkFindingSummary.Checked)
				{
					if (!ReportRoot.Nodes.ContainsKey(chkFindingSummary.Text))
						ReportRoot.Nodes.Add(chkFindingSummary.Text, chkFindingSummary.Text);

					CheckDefaultSectionLocations();
					ReportRoot.Expand();
				}
				else
				{
					ReportRoot.Nodes.RemoveByKey(chkFindingSummary.Text);
				}
			}
			catch (Exception)
			{
            }
		}
		#endregion
	}
}
