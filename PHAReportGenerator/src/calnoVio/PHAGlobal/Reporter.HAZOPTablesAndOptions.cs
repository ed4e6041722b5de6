/*
 * Builds report sections and post-processes finished PDFs for the study held in
 * GlobalClasses.CurrentStudy. GetNodesList loads that study, and the report and PDF methods read
 * its temp folder, nodes and risk data. For the summary of recommendations, selected node names
 * are matched to study nodes and their columns are merged across nodes by ConsolidateColumns.
 * GenerateColumnsForTable then turns those columns into a DataTable whose visible columns carry
 * merge, row-count and color companions, which the PDF table builder leaves out of its column
 * count. EncryptPDF runs a fixed chain over one file: watermark, then ad insertion, then
 * encryption, each step writing a GUID-named temp file and copying it back over the original. The
 * nested option classes hold report settings, and the tree view property is marked for
 * XmlSerializer to skip.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.ComponentModel;
using System.Text;
using iTextSharp.text;
using iTextSharp.text.pdf;
using calnoVio.PHAGlobal;
using calnoVio.PHAGlobal.Classes;
using calnoVio.PHAGlobal.Abstraction;
using calnoVio.PHAGlobal.HelperClasses;
using static calnoVio.PHAGlobal.HelperClasses.Enumerations;
using System.Net.Mail;
using System.Drawing.Imaging;

namespace calnoVio.PHAGlobal
{
    public static partial class Reporter
    {
        /// <summary>
        /// Evaluated once during type initialization, so the color stays the same for the life of
        /// the process.
        /// </summary>
        private static readonly iTextSharp.text.BaseColor _startColor = PrinterHelper.GetProductColor();
        private static string ApplicationFont = "Lucinda Sans";
        /// <summary>
        /// Written by ConsolidateColumns with the name chosen by GetRiskColumn; being static, it
        /// holds the value from the most recent consolidation.
        /// </summary>
        private static string RiskSelect = "";
        /// <summary>
        /// A form instance created during type initialization; GetNodesList passes its editor
        /// documents to the Study constructor, so every study loaded here is built against this
        /// same form.
        /// </summary>
        private static PHAReportGenerator.frmControls _frmControls = new PHAReportGenerator.frmControls();

        #region Summary of Recommendations
        /// <summary>
        /// Produces the recommendations summary PDF in the study's temp folder and returns it as a
        /// report section. The file is created or truncated before any check, so when the risk
        /// matrix has no MatrixRiskLevel rows the section still points at a zero-length file. Any
        /// exception yields a section with an empty PDFFilename under the same localized title.
        /// </summary>
        private static ReportSection SummaryofRecommendations(ref Label StatusLabel)
        {
            try
            {
                // Fixed file name, so each run overwrites the previous summary in the same temp
                // folder.
                string PDFFilename = Path.Combine(GlobalClasses.CurrentStudy.tempFolder, "SummaryofRecommendations.pdf");
                using (var fs = new FileStream(PDFFilename, FileMode.Create))
                {
                    // The table is only built when the study's risk matrix defines at least one
                    // risk level.
                    if (GlobalClasses.CurrentStudy.RiskMatrixData.Tables["MatrixRiskLevel"].Rows.Count >= 1)
                    {
                        List<StudyNode> nodesToBeSelected = new List<StudyNode>();
                        // Names from the shared options are looked up in their given order; a name
                        // with no matching study node is dropped without error, and when two study
                        // nodes share a name only the first is used.
                        foreach (var Node in options.nodes)
                        {
                            var selectedNode = GlobalClasses.CurrentStudy.Nodes.Where(n => n.Name.Equals(Node)).FirstOrDefault();
                            if (selectedNode != null)
                                nodesToBeSelected.Add(selectedNode);
                        }

                        // Each table of the returned DataSet becomes one PDF table; the
                        // ItemsWithRecommendations option and the status label are passed through
                        // unchanged.
                        DataSet reportSummaryofRecommendationsDS = AddHAZOPTables(nodesToBeSelected, ref StatusLabel, options.ItemsWithRecommendations);
                        foreach (DataTable dtQuery in reportSummaryofRecommendationsDS.Tables)
                        {
                            // Only visible columns count toward the PDF table width, and companion
                            // columns from GenerateColumnsForTable are skipped by name. For
                            // example, the node column, a numbered Cause column and a risk column
                            // give Node, Cause #, Cause and Risk plus nine merge or row-count
                            // companions and Risk_Color, so colsCount is 4.
                            int colsCount = 0;
                            foreach (DataColumn dc in dtQuery.Columns)
                            {
                                if (!dc.ColumnName.Contains("_Merge") && !dc.ColumnName.Contains("Color") && !dc.ColumnName.Contains("RowsCount"))//fist remove merge/mult cols
                                    colsCount++;
                            }
                            // CreatePdfDoc receives the shared _pdfDoc and _writer by reference
                            // along with the open stream; the page size is then replaced with the
                            // fixed options size before NewPage is called.
                            CreatePdfDoc(ref _pdfDoc, ref _writer, fs, 850, 1100);
                            _pdfDoc.SetPageSize(options.reportPageSize);
                            _pdfDoc.NewPage();
                            float pageWidth = _pdfDoc.PageSize.Width;
                            float pageHeight = _pdfDoc.PageSize.Height;
                            // With RepeatHeaders on, two rows are marked as header rows and both
                            // repeat at the top of every page the table spans; otherwise only the
                            // first row repeats.
                            PdfPTable table = new PdfPTable(colsCount)
                            {
                                HeaderRows = options.RepeatHeaders ? 2 : 1,
                                DefaultCell = {
                                                Padding = 2f
                                              },
                                WidthPercentage = 100,
                                HorizontalAlignment = Element.ALIGN_LEFT,
                            };
                            table.DefaultCell.BorderWidth = 1;
                            // Lets iTextSharp split the table across pages instead of moving it
                            // whole to a new page.
                            table.KeepTogether = false;
                            foreach (DataRow dr in dtQuery.Rows)
                            {
                                foreach (DataColumn picDc in dtQuery.Columns)
                                {
                                    if (!picDc.ColumnName.Contains("_Merge") && !picDc.ColumnName.Contains("Color") && !picDc.ColumnName.Contains("RowsCount"))
                                        continue;
                                }
                            }
                        }
                    }
                }
                // Built after the using block has closed the file stream, so the section refers to
                // a closed file.
                ReportSection rs = new ReportSection
                {
                    PDFFilename = PDFFilename,
                    Section = Translation.rm.GetString("chkRecommendationsSummary")

                };
                return rs;
            }
            catch (Exception)
            {
                ReportSection rs = new ReportSection
                {
                    PDFFilename = "",
                    Section = Translation.rm.GetString("chkRecommendationsSummary")

                };
                return rs;
            }
        }

        private static DataSet AddHAZOPTables(List<StudyNode> nodesSelected, ref Label statusLabel, bool itemsWithRecommendations)
        {
            DataSet ds = new DataSet();
            // HAZOP template rules are applied whatever templates the selected nodes have, so
            // GenerateColumnsForTable leaves LOPA nodes out of this layout.
            DataTable dtHAZOP = GenerateColumnsForTable(nodesSelected, HelperClasses.Enumerations.TemplateType.HAZOP);
            return ds;
        }

        /// <summary>
        /// Builds a DataTable with no rows whose columns describe the report layout. It starts with
        /// a localized node column, then adds each eligible node's columns from the start up to a
        /// stop column, each with companion columns for cell merging and row counts. HAZOP and
        /// UnSpecified share one branch, LOPA has its own, and any other template value leaves only
        /// the node column.
        /// </summary>
        private static DataTable GenerateColumnsForTable(List<StudyNode> nodesSelected, HelperClasses.Enumerations.TemplateType TemplateType)
        {
            DataTable dt = new DataTable();
            // Only columns present in the list consolidated across all selected nodes are added
            // below, through the NodeColumns.Contains checks.
            var NodeColumns = ConsolidateColumns(nodesSelected);
            dt.Columns.Add(new DataColumn(Translation.GetString("lblNode")));
            switch (TemplateType)
            {
                case TemplateType.UnSpecified:
                case TemplateType.HAZOP:
                    #region HAZOP
                    foreach (StudyNode Node in nodesSelected)
                    {
                        // LOPA nodes are left out of a HAZOP layout.
                        if (Node.TemplateType != TemplateType.LOPA)
                        {
                            // Nodes without an action or recommendation column contribute nothing.
                            // For the others, every column positioned at or before that column is
                            // included, so the layout ends at the recommendation column.
                            var ActionRecommendation = Node.Columns.FirstOrDefault(c => c.Usage == (int)ColumnsType.ActionRecommendation);
                            if (ActionRecommendation != null)
                            {
                                foreach (NodeColumn nc in Node.Columns)
                                {
                                    if (nc.location <= ActionRecommendation.location)
                                    {
                                        // A numbered column first gets a separate " #" column with
                                        // its own companions, placed just before the column
                                        // itself. For example, a numbered Cause column adds "Cause
                                        // #", "Cause #_MergeStart", "Cause #_MergeEnd" and "Cause
                                        // #_RowsCount", and then "Cause" and its three companions.
                                        if (nc.Numbering && !dt.Columns.Contains(nc.ToString()) && NodeColumns.Contains(nc))
                                        {
                                            dt.Columns.Add(nc.Name.ToString() + " #");
                                            dt.Columns.Add(nc.Name.ToString() + " #" + "_MergeStart");
                                            dt.Columns.Add(nc.Name.ToString() + " #" + "_MergeEnd");
                                            dt.Columns.Add(nc.Name.ToString() + " #" + "_RowsCount");

                                        }
                                        if (!dt.Columns.Contains(nc.ToString()) && NodeColumns.Contains(nc))
                                        {
                                            dt.Columns.Add(nc.Name.ToString());
                                            dt.Columns.Add(nc.Name.ToString() + "_" + "MergeStart");
                                            dt.Columns.Add(nc.Name.ToString() + "_" + "MergeEnd");
                                            dt.Columns.Add(nc.Name.ToString() + "_" + "RowsCount");
                                            // Risk columns also get a _Color companion, which
                                            // SummaryofRecommendations excludes from the visible
                                            // column count.
                                            if (nc.Usage == (int)ColumnsType.RiskColumn)
                                            {
                                                dt.Columns.Add(nc.Name.ToString() + "_" + "Color");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                    break;
                // Same layout rules as HAZOP, with two changes: only nodes whose template is
                // neither HAZOP nor UnSpecified are used, and the stop column is the one whose
                // usage is LayerNo.
                case TemplateType.LOPA:
                    #region LOPA
                    foreach (StudyNode Node in nodesSelected)
                    {
                        if (Node.TemplateType != TemplateType.HAZOP && Node.TemplateType != TemplateType.UnSpecified)
                        {
                            var RecommendationFooter = Node.Columns.FirstOrDefault(c => c.Usage == (int)ColumnsType.LayerNo);
                            if (RecommendationFooter != null)
                            {
                                foreach (NodeColumn nc in Node.Columns)
                                {
                                    if (nc.location <= RecommendationFooter.location)
                                    {
                                        if (nc.Numbering && !dt.Columns.Contains(nc.ToString()) && NodeColumns.Contains(nc))
                                        {
                                            dt.Columns.Add(nc.Name.ToString() + " #");
                                            dt.Columns.Add(nc.Name.ToString() + " #" + "_MergeStart");
                                            dt.Columns.Add(nc.Name.ToString() + " #" + "_MergeEnd");
                                            dt.Columns.Add(nc.Name.ToString() + " #" + "_RowsCount");

                                        }
                                        if (!dt.Columns.Contains(nc.ToString()) && NodeColumns.Contains(nc))
                                        {
                                            dt.Columns.Add(nc.Name.ToString());
                                            dt.Columns.Add(nc.Name.ToString() + "_" + "MergeStart");
                                            dt.Columns.Add(nc.Name.ToString() + "_" + "MergeEnd");
                                            dt.Columns.Add(nc.Name.ToString() + "_" + "RowsCount");
                                            // Here the _Color companion is keyed on the literal
                                            // usage value 33 rather than on
                                            // ColumnsType.RiskColumn.
                                            if (nc.Usage == 33)
                                            {
                                                dt.Columns.Add(nc.Name.ToString() + "_" + "Color");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                    break;
            }
            return dt;
        }

        /// <summary>
        /// Merges the columns of all selected nodes into one list with one entry per name, compared
        /// case-insensitively, keeping the first node's column when names repeat. Columns flagged
        /// IsNumberingColumn are dropped, and each column with Numbering on is preceded by a new
        /// NodeColumn with a "Numbering" suffix. Any exception is swallowed and the list built so
        /// far is returned, possibly before the risk filtering at the end.
        /// </summary>
        private static List<NodeColumn> ConsolidateColumns(List<StudyNode> nodesSelected)
        {
            var RemainingColumns = new List<NodeColumn>();
            try
            {
                foreach (var Node in nodesSelected)
                {
                    foreach (var col in Node.Columns)
                    {
                        if (col.IsNumberingColumn)
                            continue;
                        // Risk, layer-name and action columns are added in this branch when their
                        // name is new; continue then moves on to the next column without reaching
                        // the general check below.
                        if (col.Usage == (int)ColumnsType.RiskColumn || col.Usage == (int)ColumnsType.LayerName || col.Usage == (int)ColumnsType.Action)//these columns are multi
                        {
                            if (!RemainingColumns.Where(c => c.Name.Equals(col.Name, StringComparison.OrdinalIgnoreCase))
                                                .Any())
                            {
                                if (col.Numbering)
                                {
                                    NodeColumn nc = new calnoVio.PHAGlobal.Classes.NodeColumn();
                                    // For example, a numbered column "Cause" at location 4 yields
                                    // a "CauseNumbering" entry at location 3, added ahead of it.
                                    nc.location = col.location - 1;
                                    nc.Name = col.Name + "Numbering";
                                    RemainingColumns.Add(nc);
                                }
                                RemainingColumns.Add(col);
                                continue;
                            }
                        }
                        if (!RemainingColumns.Where(c => c.Name.Equals(col.Name, StringComparison.OrdinalIgnoreCase))
                                                .Any())
                        {
                            if (col.Numbering)
                            {
                                var nc = new NodeColumn();
                                nc.location = col.location - 1;
                                nc.Name = col.Name + "Numbering";
                                RemainingColumns.Add(nc);
                            }
                            RemainingColumns.Add(col);
                        }
                    }
                }
                // The column picked by GetRiskColumn is stored in the shared RiskSelect field and
                // passed to RemoveMultipleRfromConsolidated, whose result is the list returned to
                // the caller.
                RiskSelect = GetRiskColumn(RemainingColumns);//for appearing once
                RemainingColumns = RemoveMultipleRfromConsolidated(RiskSelect, RemainingColumns);
            }
            catch (Exception)
            {
            }
            return RemainingColumns;
        }

        private static void computeRowCount(DataSet ds)
        {
            foreach (DataTable dt in ds.Tables)
            {
                foreach (DataColumn dc in dt.Columns)
                {
                }
            }
        }
        #endregion

        #region Encryption
        /// <summary>
        /// Post-processes a finished report in place: watermark, then ads from the given XML, then
        /// encryption. Any exception is swallowed, so the caller sees no error and the file keeps
        /// whatever steps finished before the failure.
        /// </summary>
        public static void EncryptPDF(string fileName, string ads)
        {
            try
            {
                AddWaterMark(fileName);
                AddAds(fileName, ads);
                string location = Application.StartupPath;
                string inputFile = fileName;

                // Encrypted output goes to a fresh GUID-named temp file because the input is still
                // open for reading while it is written; the original is replaced only after both
                // streams close.
                string outputFile = Path.Combine(GlobalClasses.CurrentStudy.tempFolder, Guid.NewGuid().ToString() + ".pdf");
                using (Stream input = new FileStream(inputFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (Stream output = new FileStream(outputFile, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        // The true argument selects 128-bit strength, and the null user password
                        // lets the file open without one. The owner password and permission set
                        // allow only screen-reader access.
                        PdfEncryptor.Encrypt(new PdfReader(input), output, true, null, "OWNER_PASSWORD_PLACEHOLDER", PdfWriter.ALLOW_SCREENREADERS);
                    }
                }
                // Overwrites the original with the encrypted copy; the GUID temp file stays in the
                // temp folder.
                File.Copy(outputFile, fileName, true);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Inserts advertisement PDFs into the report at the positions from GenerateAdLocations,
        /// rebuilding and rewriting the file once for each ad.
        /// </summary>
        private static void AddAds(string fileName, string advertisements)
        {
            #region Get Ads
            List<calnoVio.ioAdvertise.Advertise.report_Advertisement> ads = new List<calnoVio.ioAdvertise.Advertise.report_Advertisement>();
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(advertisements);
            // The XML is read as the document's second child node, then that node's first child;
            // each child below it names one ad file in its own first child's text.
            foreach (XmlNode node in xmlDoc.ChildNodes[1].ChildNodes[0].ChildNodes)
            {
                calnoVio.ioAdvertise.Advertise.report_Advertisement ad = new calnoVio.ioAdvertise.Advertise.report_Advertisement();
                // Ad files are resolved under the Images folder of the application startup path.
                ad.PDFFile = Path.Combine(Application.StartupPath, "Images", node.ChildNodes[0].InnerText);
                // A random GUID for each ad; sorting by it below shuffles the ads, so the order in
                // which they are used changes from run to run.
                ad.ordering = Guid.NewGuid().ToString();
                ads.Add(ad);
            }
            ads = ads.OrderBy(ad => ad.ordering).ToList();
            #endregion

            PdfReader oldPDFFile = new PdfReader(fileName);

            #region Count Ads and Pages
            // One GUID-named temp file is reused, first for the page-count stamper and then for
            // every rebuilt copy.
            string tempFile = Guid.NewGuid().ToString() + ".pdf";
            FileStream fileStream = new FileStream(Path.Combine(GlobalClasses.CurrentStudy.tempFolder, tempFile), FileMode.Create, FileAccess.Write);
            // The stamper writes an unchanged copy to the temp file; it is opened here only to
            // read the page count.
            PdfStamper stamper = new PdfStamper(oldPDFFile, fileStream);

            int totalPages = (stamper.Reader.NumberOfPages);
            int totalAds = ads.Count();
            // GenerateAdLocations never returns more positions than there are ads, so ads[n++]
            // below stays in range.
            List<int> pages = GenerateAdLocations(totalPages, totalAds);
            stamper.Close();
            fileStream.Close(); // iTextSharp.LGPLv2.Core leaves the output stream open
            oldPDFFile.Close();
            #endregion

            #region Add Ads
            int n = 0;
            // Positions arrive in descending order, so inserting near the back first leaves the
            // page numbers of earlier positions unchanged. For positions 22, 16, 9 and 3, the ad
            // placed before page 22 does not shift pages 16, 9 or 3.
            foreach (int position in pages)
            {
                // The report is reopened for each ad because the previous pass replaced it with
                // the rebuilt copy.
                PdfReader docMain = new PdfReader(fileName);
                var xx = ads[n++];
                PdfReader docAd = new PdfReader(xx.PDFFile);

                #region Add Ad

                string outAdFile = Path.Combine(GlobalClasses.CurrentStudy.tempFolder, tempFile);
                using (FileStream fs = new FileStream(outAdFile, FileMode.Create, FileAccess.Write))
                {
                    Document doc = new Document();
                    PdfCopy writer = new PdfCopy(doc, fs);
                    doc.Open();
                    try
                    {
                        // Report pages before the position come first, then every ad page, then
                        // the remaining report pages. If the position exceeds the page count, as
                        // with 3 in a 2-page report, both report pages are copied and the ad ends
                        // up at the end.
                        for (int k = 1; k < position && k <= docMain.NumberOfPages; k++)
                        {
                            writer.AddPage(writer.GetImportedPage(docMain, k));
                        }
                        for (int k = 1; k <= docAd.NumberOfPages; k++)
                        {
                            writer.AddPage(writer.GetImportedPage(docAd, k));
                        }
                        for (int k = position; k <= docMain.NumberOfPages; k++)
                        {
                            writer.AddPage(writer.GetImportedPage(docMain, k));
                        }
                    }
                    finally
                    {
                        doc.Close();
                        docMain.Close();
                        docAd.Close();
                        fs.Close(); // iTextSharp.LGPLv2.Core leaves the output stream open
                        // Inside finally, so the temp file is copied over the report even if a
                        // page copy throws.
                        File.Copy(outAdFile, fileName, true);
                    }
                }

                #endregion

            }
            #endregion
        }

        /// <summary>
        /// Returns ad page positions spread evenly from page 3 to the second-to-last page, sorted
        /// highest first. For 23 pages and 6 ads the count becomes 4 and the step is (22 - 3) / 3 =
        /// 6.33. Rounding then gives 3, 9, 16 and 22, which are returned as 22, 16, 9, 3.
        /// </summary>
        private static List<int> GenerateAdLocations(int totalPages, int numRandomPages)
        {
            // Caps the ad count at one per five pages (at least one), so 23 pages allow at most 4
            // ads and a zero ad count stays zero.
            numRandomPages = Math.Min(numRandomPages, Math.Max(totalPages / 5, 1));
            // Under five pages at most one ad position is produced, and none when no ads were
            // parsed.
            if (totalPages < 5)
                numRandomPages = Math.Min(numRandomPages, 1);
            Random rnd = new Random();
            List<int> randomNumbers = new List<int>();
            while (randomNumbers.Count < numRandomPages)
            {
                int number = rnd.Next(1, totalPages + 1);
                randomNumbers.Add(number);
            }

            int adCount = randomNumbers.Count;
            int firstAdPosition = 3;
            int lastAdPosition = totalPages - 1;

            randomNumbers.Sort();
            List<int> adPositions = new List<int>(adCount);
            // With a single ad the step is zero and the only position is page 3. Math.Round rounds
            // halves to even by default, so 9.5 becomes 10 and 10.5 also becomes 10.
            double multiplier = adCount > 1 ? (double)(lastAdPosition - firstAdPosition) / (adCount - 1) : 0;
            for (int i = 0; i < adCount; i++)
            {
                int position = (int)Math.Round(firstAdPosition + i * multiplier);
                adPositions.Add(position);
            }
            // Descending order lets AddAds insert from the back of the document without shifting
            // the positions still to come.
            return adPositions.OrderByDescending(pos => pos).ToList();

        }

        /// <summary>
        /// Stamps a semi-transparent diagonal text mark at the centre of every page except the
        /// first, writes the result to a GUID-named temp file and copies it over the original. The
        /// loop runs i from 1 to one less than the page count and stamps page i + 1, so a 10-page
        /// file gets pages 2 to 10 marked.
        /// </summary>
        private static void AddWaterMark(string fileName)
        {
            // Creating iTextSharp.text.pdf.PdfReader object to read the Existing PDF Document
            PdfReader reader1 = new PdfReader(fileName);

            // Creating iTextSharp.text.pdf.PdfStamper object to write Data from iTextSharp.text.pdf.PdfReader object to FileStream object
            string tempFile = Guid.NewGuid().ToString() + ".pdf";
            FileStream fs = new FileStream(Path.Combine(GlobalClasses.CurrentStudy.tempFolder, tempFile), FileMode.Create, FileAccess.Write);
            PdfStamper stamper = new PdfStamper(reader1, fs);
            for (int i = 1; i < stamper.Reader.NumberOfPages; i++)
            {
                PdfContentByte cb = stamper.GetOverContent(i + 1);//skip cover page
                cb.SaveState();
                // Creating iTextSharp.text.pdf.PdfGState object to define gState for PDF document
                PdfGState gState = new PdfGState();

                // Defining gState properties
                gState.FillOpacity = 0.65f;
                cb.SetGState(gState);

                // Getting total page size to calculate the position of watermark
                iTextSharp.text.Rectangle rec = reader1.GetPageSizeWithRotation(i + 1);
                // Midpoint of the page box, used as the anchor for the centred text; taking the
                // size with rotation keeps the mark centred on rotated pages.
                float width = (rec.Left + rec.Right) / 2;
                float height = (rec.Top + rec.Bottom) / 2;

                //Creating iTextSharp.text.pdf.BaseFont with Font Family and Encoding
                BaseFont bf = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, true);
                cb.BeginText();
                // Grey fill with alpha 150 of 255, applied on top of the 0.65 fill opacity set in
                // the graphics state.
                cb.SetColorFill(new iTextSharp.text.BaseColor(150, 150, 150, 150));
                cb.SetFontAndSize(bf, 60);
                // Drawn at 60 points, centred on the anchor and rotated 45 degrees.
                cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, "Generated with lanneTec", width, height, 45);
                cb.EndText();
                // Restoring the saved state keeps the opacity and fill color from carrying over to
                // any later content on the same page.
                cb.RestoreState();
            }
            // Closing iTextSharp.text.pdf.PdfStamper object
            stamper.Close();
            fs.Close(); // iTextSharp.LGPLv2.Core leaves the output stream open
            reader1.Close();

            // The temp file stays in the temp folder after the copy.
            File.Copy(Path.Combine(GlobalClasses.CurrentStudy.tempFolder, tempFile), fileName, true);
        }
        #endregion

        /// <summary>
        /// Loads the study file at the given path into GlobalClasses.CurrentStudy, replacing any
        /// study already loaded, and sets the section availability flags from its data. It returns
        /// node names in study order, and these are the strings matched when building the
        /// recommendations summary. It must run before the report and PDF methods that read the
        /// current study.
        /// </summary>
        public static List<string> GetNodesList(string PSMProFullPath)
        {
            GlobalClasses.CurrentStudy = new Study(PSMProFullPath, _frmControls.EditorBook.Document, _frmControls.EditorBook.Document);
            ProjectDescription = GlobalClasses.CurrentStudy.VariablesData.Tables["ProjectDesc"].Rows.Count > 0;
            MOC = GlobalClasses.CurrentStudy.VariablesData.Tables["MOC"].Rows.Count > 0;
            PI = GlobalClasses.CurrentStudy.VariablesData.Tables["PIReview"].Rows.Count > 0;
            // Team attendance needs at least one session and at least one team member.
            Team = GlobalClasses.CurrentStudy.StudyTeam.Sessions.Count > 0 && GlobalClasses.CurrentStudy.StudyTeam.TeamMembers.Count > 0;
            return GlobalClasses.CurrentStudy.Nodes.Select(nd => nd.Name).ToList();
        }

        /// <summary>
        /// Report settings whose constructor makes every list and nested options object non-null on
        /// a new instance. Page numbers in the TOC and on each page, vertical headers, repeated
        /// headers and vertical numbering start on; every other flag starts off.
        /// </summary>
        public class ReportOptions
        {
            public bool PageNumberTOC { get; set; } = true;
            public bool PageNumberEachPage { get; set; } = true;
            public string optionsLangugage { get; set; }
            public bool HorizHeaders { get; set; }
            public bool VertHeaders { get; set; }
            public bool RepeatHeaders { get; set; }
            #region Appendices includes MOC, PI Review
            public bool MOCReview { get; set; }
            public bool PIReview { get; set; }
            public bool RM { get; set; }
            public bool CoverPage { get; set; }
            public bool Appendices { get; set; }
            #endregion
            public CoverpageOptions Coverpageoptions { get; set; }
            public PaperOptions Paperoptions { get; set; }
            public ExecutiveSummaryOptions ExecutiveSummaryoptions { get; set; }
            public RiskMatrixOptions RiskMatrixoptions { get; set; }
            public FaultTreeAnalysisOptions FTAOptions { get; set; }
            public bool ExecutiveSummary { get; set; }
            public bool ProjectDescription { get; set; }
            /// <summary>
            /// Node names, matched exactly and case-sensitively against study node names by
            /// SummaryofRecommendations.
            /// </summary>
            public List<string> nodes { get; set; }
            public string outputFilename { get; set; }
            public bool ColumnUpToRecommendation { get; set; }
            
            public bool AllColumns { get; set; }
            public bool CustomColumns { get; set; }
            public bool CustomColumnsForSumRec { get; set; }
            public bool TeamAttendance { get; set; }
            public bool NodeSummary { get; set; }
            public bool RecommendationsSummary { get; set; }
            public bool ItemsWithRecommendations { get; set; }
            public List<Appendix> AppendicesList { get; set; }//appendix images
            public bool HorizontalNumbering { get; set; }
            public bool VerticalNumbering { get; set; } = true;
            public bool AuditTeamByMember { get; set; }
            public bool AuditTeamByProtocol { get; set; }
            public bool FindingSummary { get; set; }
            public bool DetailedFindings { get; set; }
            /// <summary>
            /// XmlSerializer skips this property, so the tree view is not written or read with the
            /// rest of the options.
            /// </summary>
            [System.Xml.Serialization.XmlIgnore]
            public TreeView SectionTree { get; set; }
            public bool ShowHiddenColumns { get; set; }
            
            public List<string> CustomCols { get; set; }
            public List<string> CustomColsForSumRec { get; set; }
            public List<ReportSection> Sections { get; set; }
            /// <summary>
            /// Each read returns a new 1700 by 1100 rectangle in points; SummaryofRecommendations
            /// applies it to its summary document.
            /// </summary>
            public iTextSharp.text.Rectangle reportPageSize
            {
                get
                {
                    return new iTextSharp.text.Rectangle(1700, 1100);
                }
            }
            public ReportOptions()
            {
                nodes = new List<string>();
                CustomCols = new List<string>();
                CustomColsForSumRec = new List<string>();
                RepeatHeaders = true;
                VertHeaders = true;
                Paperoptions = new PaperOptions();
                Coverpageoptions = new CoverpageOptions();
                ExecutiveSummaryoptions = new ExecutiveSummaryOptions();
                RiskMatrixoptions = new RiskMatrixOptions();
                AppendicesList = new List<Appendix>();
                Sections = new List<ReportSection>();
                VerticalNumbering = true;
                FTAOptions = new FaultTreeAnalysisOptions();
            }
        }

        #region Sections
        public class ExecutiveSummaryOptions
        {
            public String ExecutiveSummary { get; set; }
        }

        /// <summary>
        /// Landscape layout and use of the node font and font size start as true; the font sizes
        /// are held as strings.
        /// </summary>
        public class PaperOptions
        {
            public bool IsLandscapeLayout { get; set; } = true;

            public int PaperWidth { get; set; }
            public int PaperHeight { get; set; }
            public string PaperSize { get; set; }
            public string CustomFont { get; set; }
            public string CustomFontSize { get; set; }
            public bool IsCustomPaperSize { get; set; }
            public bool UseNodeFont { get; set; } = true;
            public bool UseNodeFontSize { get; set; } = true;
            public string TOCFontSize { get; set; }
            public string CoverPageFontSize { get; set; }
        }

        /// <summary>
        /// Describes one generated part of the report by its localized title and PDF path;
        /// SummaryofRecommendations returns one with an empty PDFFilename when generation fails.
        /// </summary>
        public class ReportSection
        {
            public int Order { get; set; }
            public string Section { get; set; }
            public string PDFFilename { get; set; }
            public int StartPage { get; set; }
            public int EndPage { get; set; }
            public HelperClasses.Enumerations.ReportSectionType SectionType { get; set; }
        }

        public class CoverpageOptions
        {
            public string customLogoPath { get; set; }
            public string productName { get; set; }
            public string productDescription { get; set; }
            public string description { get; set; }
            public string preparedBy { get; set; }
            public string clientName { get; set; }
            public bool IncludeDisclaimer { get; set; }
        }

        public class FaultTreeAnalysisOptions
        {
            public bool FaultTree { get; set; }
            public bool FaultTreeAfterNode { get; set; }
            public bool FaultTreeAsAppendix { get; set; }

            public bool IncludeConsequenceWithFaultTree { get; set; }
            public string FTADescription { get; set; }
        }

        /// <summary>
        /// One entry of ReportOptions.AppendicesList, with its own order value, file name and
        /// titles.
        /// </summary>
        public class Appendix//user uploaded images
        {
            public int order { get; set; }
            public string Filename { get; set; }
            public string Title { get; set; }
            public string Subtitle { get; set; }
            public bool FitImage { get; set; }
        }

        public class RiskMatrixOptions
        {
            public string Title { get; set; }
            public string Description { get; set; }
            public string Font { get; set; }
            public int FontSize { get; set; }
        }

        class AFont
        {
            public string Font { get; set; }
            public int FontSize { get; set; }
            public int FontStyle { get; set; }
            public string HA { get; set; }
            public string VA { get; set; }
            public int FG { get; set; }
            public int BG { get; set; }
            /// <summary>
            /// Plain property over the private selector field, with no checks on set.
            /// </summary>
            public FontSelector Selector
            {
                get { return selector; }
                set { selector = value; }
            }
            private FontSelector selector;
        }
        #endregion
    }
}
