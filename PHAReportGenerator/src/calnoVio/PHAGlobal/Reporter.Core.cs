/*
 * Builds the data behind a PHA report. It concatenates per-section PDFs into one file and records
 * each section's page range, and it loads saved report options and a section tree from the current
 * study's temp folder. It also turns the study's worksheet rows into a DataSet with one table per
 * risk level plus an "unidentified" table. AddGeneralTemplates drives that last path: it
 * consolidates columns across non-LOPA nodes and trims them with the risk and SL filters. It then
 * builds identically shaped tables, fills them by reading each sheet row's risk cell, removes
 * blank rows and, if asked, rows without recommendations, and computes row-merge counts.
 * AddGeneralTemplates reads the shared options field that ReadOptions replaces, and small helpers
 * cover null/DBNull defaults and PDF setup.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Text;
using System.Reflection;
using System.Data.Common;
using System.Windows.Forms;
using iTextSharp.text;
using Ionic.Zip;
using iTextSharp.text.pdf;
using System.Xml.Serialization;
using calnoVio.PHAGlobal.Classes;

namespace calnoVio.PHAGlobal
{
    public static partial class Reporter
    {
        #region Merge PDF documents

        //Combine the PDF file and resave them
        public static void CombineMultiplePDFs(List<ReportSection> fileNames, string outFile, bool excludeCoverPage = false)
        {
            // Pages of every section PDF are appended in list order, and each ReportSection gets
            // StartPage/EndPage as 1-based page numbers in the combined output. For example,
            // sections of 2 and 3 pages get 1–2 and 3–5. The catch only rethrows, so any failure
            // reaches the caller.
            try
            {
                // step 1: creation of a document-object
                var document = new Document();
                // Raw bytes of every included file, kept in the same order the pages were copied,
                // are passed to MergePDFs at the end. Its result overwrites whatever the PdfCopy
                // writer put into outFile.
                List<byte[]> pdfData = new List<byte[]>();
                // step 2: we create a writer that listens to the document
                using (var stream = new FileStream(outFile, FileMode.Create))
                {
                    var writer = new PdfCopy(document, stream)
                    {
                        RotateContents = true
                    };

                    // step 3: we open the document
                    document.Open();
                    // Running page number in the combined document. It is advanced by each
                    // section's page count and by one for each excluded cover or disclaimer
                    // section.
                    int currentPage = 1;
                    foreach (ReportSection report in fileNames)
                    {
                        // Sections with an empty PDFFilename are skipped entirely: they are not
                        // read and do not advance currentPage, and their StartPage/EndPage are
                        // left untouched.
                        if (!string.IsNullOrEmpty(report.PDFFilename))
                        {
                            // we create a reader for a certain document
                            if (excludeCoverPage)
                            {
                                // The cover page is matched by its translated caption, while
                                // "Disclaimer" is matched literally. A skipped section still
                                // advances currentPage by one, so later sections are numbered as
                                // if a one-page section were present; for example, with the cover
                                // skipped, a following 4-page section gets pages 2–5.
                                if (report.Section == Classes.Translation.GetString("chkCoverpage") || report.Section.Equals("Disclaimer"))
                                {
                                    currentPage++;
                                    continue;
                                }
                            }
                            var reader = new PdfReader(report.PDFFilename);
                            //store pdf data in memory after reading
                            //all files read this way gets concatenated and written to file
                            pdfData.Add(File.ReadAllBytes(report.PDFFilename));
                            // Named destinations are consolidated before any page is imported, so
                            // internal links in the source still resolve once its pages are
                            // copied.
                            reader.ConsolidateNamedDestinations();

                            // step 4: we add content
                            for (var page = 1; page <= reader.NumberOfPages; page++)
                            {
                                // Pages are imported one by one, from 1 through NumberOfPages
                                // inclusive, which keeps the source page order.
                                PdfImportedPage importedPage = writer.GetImportedPage(reader, page);
                                writer.AddPage(importedPage);
                            }
                            // For example, with currentPage 3 and a 4-page file, StartPage is 3,
                            // EndPage is 3 + 4 − 1 = 6, and currentPage becomes 7 for the next
                            // section.
                            report.StartPage = currentPage;
                            report.EndPage = report.StartPage + reader.NumberOfPages - 1;
                            currentPage += reader.NumberOfPages;
                            // Form fields are copied only when the source actually has an
                            // AcroForm.
                            if (reader.AcroForm != null)
                            {
                                writer.CopyAcroForm(reader);
                            }

                            // The reader is closed only after all its pages have been imported,
                            // because the imported pages are read from it.
                            reader.Close();
                        }
                    }
                    // step 5: we close the document and writer
                    writer.Close();
                    // The writer is closed before the document, and both sit inside the using
                    // block. The stream is therefore released before File.WriteAllBytes reopens
                    // outFile for the final write.
                    document.Close();
                }
                //output to the original filename the name could have complant special characters !,?,><,...etc
                File.WriteAllBytes(outFile, MergePDFs(pdfData));
            }
            catch (Exception) { throw; }
        }

        #endregion

        /// <summary>
        /// First resets the shared options to a fresh ReportOptions, then replaces them with
        /// reportOptions.xml from the current study's temp folder when that file exists. If
        /// reportsections.xml also exists, a section tree is attached from it. Every exception is
        /// swallowed, so a failed read leaves the defaults in place.
        /// </summary>
        internal static void ReadOptions()
        {
            try
            {
                options = new ReportOptions();
                string filename = Path.Combine(Abstraction.GlobalClasses.CurrentStudy.tempFolder, "reportOptions.xml");
                if (File.Exists(filename))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(ReportOptions));
                    FileStream reader = File.Open(filename, FileMode.Open);
                    options = (ReportOptions)serializer.Deserialize(reader);
                    reader.Close();
                }
                //read optional tree of sections
                filename = Path.Combine(Abstraction.GlobalClasses.CurrentStudy.tempFolder, "reportsections.xml");
                // The tree is attached only to a non-null options object; deserialization may
                // yield null, and the check avoids dereferencing it.
                if (File.Exists(filename) && options != null)
                {
                    // A new TreeView is created on each call, so LoadTree's appended nodes never
                    // pile onto a tree from an earlier read.
                    options.SectionTree = new TreeView();
                    LoadTree(options.SectionTree, filename);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Deserializes a binary-serialized collection of TreeNode from the file and appends them
        /// to tree.Nodes without clearing existing nodes. Any error leaves the tree unchanged,
        /// because the exception is swallowed. This includes a missing file, a type the binder
        /// rejects, or content that is not an IEnumerable of TreeNode, where the "as" cast gives
        /// null and ToArray throws.
        /// </summary>
        public static void LoadTree(TreeView tree, string filename)
        {
            try
            {
                using (Stream fileStream = File.Open(filename, FileMode.Open))
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    // The binder restricts which types the formatter may construct while reading
                    // the stream.
                    binaryFormatter.Binder = new TreeNodeBinder();
                    TreeNode[] nodes = (binaryFormatter.Deserialize(fileStream) as IEnumerable<TreeNode>).ToArray();
                    tree.Nodes.AddRange(nodes);
                }
            }
            catch (Exception) { }
        }

        //only lets the types of a saved section tree be read back
        private sealed class TreeNodeBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// Keys are full type names without assembly names, so BindToType matches on the type
            /// name alone and ignores the assemblyName it is given.
            /// </summary>
            private static readonly Dictionary<string, Type> allowedTypes = new Dictionary<string, Type>
            {
                { typeof(TreeNode).FullName, typeof(TreeNode) },
                { typeof(TreeNode[]).FullName, typeof(TreeNode[]) },
                { typeof(OwnerDrawPropertyBag).FullName, typeof(OwnerDrawPropertyBag) },
                { typeof(System.Drawing.Color).FullName, typeof(System.Drawing.Color) },
                { typeof(System.Drawing.Font).FullName, typeof(System.Drawing.Font) },
                { typeof(System.Drawing.FontStyle).FullName, typeof(System.Drawing.FontStyle) },
                { typeof(System.Drawing.GraphicsUnit).FullName, typeof(System.Drawing.GraphicsUnit) }
            };

            /// <summary>
            /// An exact full-name lookup is tried first. A generic List&lt;TreeNode&gt; embeds an
            /// assembly-qualified argument in its name, so it can only be recognised by this
            /// ordinal prefix. Any other name throws a SerializationException, which LoadTree
            /// catches.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type;
                if (allowedTypes.TryGetValue(typeName, out type))
                    return type;
                if (typeName.StartsWith("System.Collections.Generic.List`1[[System.Windows.Forms.TreeNode,", StringComparison.Ordinal))
                    return typeof(List<TreeNode>);
                throw new System.Runtime.Serialization.SerializationException("Unexpected type in section tree: " + typeName);
            }
        }

        /// <summary>
        /// Returns fValIfNull when fval is null or DBNull.Value, otherwise fval unchanged. For
        /// example, a DataRow field holding DBNull with a default of "" yields "".
        /// </summary>
        public static object GetValueIfNull(object fval, object fValIfNull)
        {
            try
            {
                if (fval == null)
                    return fValIfNull;
                if (fval == DBNull.Value)
                    return fValIfNull;
                return fval;
            }
            catch (Exception)
            {
                return null;
            }
        }

        #region Common Code to construct PDF
        /// <summary>
        /// Creates a page of width × height points (850 × 1100 by default), binds a PdfWriter to
        /// the given stream and opens the document. It then builds the shared shading, pattern and
        /// colour: an axial gradient from (0,30) to (600,0) running from _startColor to white.
        /// Exceptions are swallowed, so a caller can receive null references through the ref
        /// parameters.
        /// </summary>
        private static void CreatePdfDoc(ref Document theDoc, ref PdfWriter theWriter, FileStream thestream, int width = 850, int height = 1100)
        {
            try
            {
                theDoc = new Document(new Rectangle(width, height));
                theWriter = PdfWriter.GetInstance(theDoc, thestream);
                theDoc.Open();
                _shading = PdfShading.SimpleAxial(
                    _writer,
                    0, 30,
                    600, 0,
                    _startColor,
                    BaseColor.White);
                _pattern = new PdfShadingPattern(_shading);
                _color = new ShadingColor(_pattern);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Wraps a single font in a FontSelector, so any text processed through it is rendered in
        /// that font. On error an empty selector is returned instead of throwing.
        /// </summary>
        private static FontSelector CreateSelector(Font blackFont)
        {
            try
            {
                FontSelector selector = new FontSelector();
                selector.AddFont(blackFont);
                return selector;
            }
            catch (Exception)
            {
                return new FontSelector();
            }
        }
        #endregion

        #region Common Code to get values for the processing of templates

        /// <summary>
        /// Returns a DataSet holding an "unidentified" table plus one table per risk-matrix letter,
        /// all with the same columns. Each row is one worksheet row of a non-LOPA node, filed by
        /// the text in its risk cell. Exceptions are rethrown to the caller.
        /// </summary>
        private static DataSet AddGeneralTemplates(List<StudyNode> nodesSelected, ref TextBox lblStatus, bool ItemsWithRecommendations = false, bool isRiskReport = false)
        {
            DataSet riskTables = new DataSet();
            try
            {
                List<NodeColumn> consolidatedColumns = new List<NodeColumn>();
                #region Get consolidated Columns
                foreach (StudyNode node in nodesSelected)
                {
                    if (node.TemplateType != HelperClasses.Enumerations.TemplateType.LOPA)
                    {
                        foreach (NodeColumn nc in node.Columns)
                        {
                            // Columns at location 1 are skipped. So are the row-numbering column
                            // when numbering is off, and, outside risk reports with
                            // CustomColumnsForSumRec set, any column GetColumnPrintStatus rejects.
                            if (nc.location == 1) continue;
                            else if (nc.location == (int)HelperClasses.Columns.RowNumbering && !nc.Numbering) continue;
                            else if (!isRiskReport && options.CustomColumnsForSumRec && !GetColumnPrintStatus(nc, true)) continue;
                            else
                            {
                                if (!nc.IsNumberingColumn)
                                {
                                    // Risk columns are deduplicated by name only
                                    // (case-insensitive), so differently named risk columns from
                                    // several nodes are all kept.
                                    if ((nc.Usage == (int)HelperClasses.Columns.Existing_Risk
                                        || nc.Usage == (int)HelperClasses.Columns.Intermediate_Risk
                                        || nc.Usage == (int)HelperClasses.Columns.Resultant_After_Risk))
                                    {
                                        if (!consolidatedColumns.Where(c => c.Name.Equals(nc.Name, StringComparison.OrdinalIgnoreCase)).Any())
                                        {
                                            if (nc.Numbering)
                                            {
                                                // A synthetic numbering column is inserted just
                                                // before its data column, one location to its left.
                                                // For example, "Causes" at location 5 produces
                                                // "CausesNumbering" at location 4.
                                                NodeColumn nCol = new NodeColumn();
                                                nCol.location = nc.location - 1;
                                                nCol.Name = nc.Name + "Numbering";
                                                consolidatedColumns.Add(nCol);
                                            }
                                            consolidatedColumns.Add(nc);
                                        }
                                    }
                                    else
                                    {
                                        // Non-risk columns must be new by both name and Usage, so
                                        // across all nodes only the first column of each Usage
                                        // survives.
                                        if (!consolidatedColumns.Where(c => c.Name.Equals(nc.Name, StringComparison.OrdinalIgnoreCase)).Any())
                                        {
                                            //remove duplicate SRS/CSF based on usage
                                            if (!consolidatedColumns.Where(c => c.Usage.Equals(nc.Usage)).Any())
                                            {
                                                if (nc.Numbering)
                                                {
                                                    NodeColumn nCol = new NodeColumn();
                                                    nCol.location = nc.location - 1;
                                                    nCol.Name = nc.Name + "Numbering";
                                                    consolidatedColumns.Add(nCol);
                                                }
                                                consolidatedColumns.Add(nc);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion

                #region Remove unwanted collumns
                // RiskSelected names the column whose cell decides each row's risk level. It feeds
                // both the column trimming here and the row matching further down.
                string RiskSelected = GetRiskColumn(consolidatedColumns);
                consolidatedColumns = RemoveMultipleRfromConsolidated(RiskSelected, consolidatedColumns);               
                #endregion

                #region Prepare the dataTable for use with the doc,excel and pdf templates  

                // DoEvents lets the UI repaint during the long scan. The status box is scrolled to
                // its end only when it is hosted on a parent control.
                Application.DoEvents();
                lblStatus.Text += " " + Environment.NewLine + Classes.Translation.GetString("txtConsolidatingColumns");
                if (lblStatus.Parent != null)
                {
                    lblStatus.SelectionStart = lblStatus.TextLength;
                    lblStatus.ScrollToCaret();
                }

                #region Determine if any node has numbering in the first columns
                //if we have ToC numbers only
                int numberingColumn = 0;
                // Counts nodes whose first non-numbering column by ID has numbering turned on.
                // Only zero versus non-zero matters: it decides whether the FirstColumnNumbering
                // columns are created.
                foreach (StudyNode node in nodesSelected)
                {
                    if (node.TemplateType != HelperClasses.Enumerations.TemplateType.LOPA)
                    {
                        if (node.Columns.OrderBy(c => c.ID).Where(c => !c.IsNumberingColumn).FirstOrDefault().Numbering)
                            numberingColumn++;
                    }
                }
                #endregion

                #region Add a table with unidentified risk levels;used to catch errors in data
                // Collects rows whose risk cell is empty. Its layout matches the per-risk-level
                // tables so templates can treat it the same way.
                DataTable dtUnidentified = new DataTable();
                dtUnidentified.TableName = "unidentified";
                dtUnidentified.Columns.Add("Node");
                dtUnidentified.Columns.Add("NodeRows");
                //if numbering in any node
                if (numberingColumn != 0)
                {
                    dtUnidentified.Columns.Add("FirstColumnNumbering");
                    dtUnidentified.Columns.Add("FirstColumnNumberingRows");
                }
                dtUnidentified.Columns.Add("FirstColumn");
                dtUnidentified.Columns.Add("FirstColumnRows");
                dtUnidentified.Columns.Add("RiskLevel");
                dtUnidentified.Columns.Add("RiskColor");
                foreach (NodeColumn nc in consolidatedColumns)
                {
                    dtUnidentified.Columns.Add(nc.Name);
                    // The existence check avoids a duplicate-name error when one consolidated
                    // column is already named like another column plus "Rows".
                    if (!dtUnidentified.Columns.Contains(nc.Name + "Rows"))
                        dtUnidentified.Columns.Add(nc.Name + "Rows");
                }
                riskTables.Tables.Add(dtUnidentified);
                #endregion

                #region Add Templates Per Risk Level
                //Add a table for each risk level
                foreach (DataRow drRiskLevel in Abstraction.GlobalClasses.CurrentStudy.RiskMatrixData.Tables["MatrixRiskLevel"].Rows)
                {
                    // One table is created per MatrixRiskLevel row and named by its Letter, which
                    // is how rows are routed to it later, so letters must be unique within the
                    // DataSet.
                    DataTable dtTable = new DataTable();
                    dtTable.TableName = drRiskLevel["Letter"].ToString();
                    dtTable.Columns.Add("Node");
                    dtTable.Columns.Add("NodeRows");
                    //if numbering in any node
                    if (numberingColumn != 0)
                    {
                        dtTable.Columns.Add("FirstColumnNumbering");
                        dtTable.Columns.Add("FirstColumnNumberingRows");
                    }
                    dtTable.Columns.Add("FirstColumn");
                    dtTable.Columns.Add("FirstColumnRows");
                    dtTable.Columns.Add("RiskLevel");
                    dtTable.Columns.Add("RiskColor");
                    foreach (NodeColumn nc in consolidatedColumns)
                    {
                        dtTable.Columns.Add(nc.Name);
                        if (!dtTable.Columns.Contains(nc.Name + "Rows"))
                            dtTable.Columns.Add(nc.Name + "Rows");
                    }
                    riskTables.Tables.Add(dtTable);
                }
                #endregion

                #region Populate Unidentified Risk level
                //the dataTable will be generated based on the selected columns requested for this template 
                foreach (StudyNode node in nodesSelected)
                {
                    if (node.TemplateType != HelperClasses.Enumerations.TemplateType.LOPA)
                    {
                        // The risk column is found by exact name. A node without it, or with a
                        // negative location, contributes no rows to any table.
                        NodeColumn ncRisk = node.Columns.Where(c => c.Name.Equals(RiskSelected)).FirstOrDefault();
                        NodeColumn firstColumn = node.Columns.OrderBy(c => c.ID).Where(c => !c.IsNumberingColumn).FirstOrDefault();

                        if (ncRisk != null && ncRisk.location >= 0)
                        {
                            // The sheet is looked up by node name, and rows 0 through the last
                            // used row are scanned inclusively. Cell columns are location − 1 and
                            // numbering sits at location − 2; for example, location 5 reads column
                            // 4, with numbering in column 3.
                            int sheet = Abstraction.SheetManagement.GetSheetNumberFromName(Abstraction.GlobalClasses.CurrentStudy.book, node.Name);
                            int lastUsedRowInSheet = Abstraction.SheetManagement.GetLastUsedRowInSheet(Abstraction.GlobalClasses.CurrentStudy.book, sheet);
                            for (int x = 0; x <= lastUsedRowInSheet; x++)
                            {
                                string riskLevel = Abstraction.SheetManagement.GetCellTextFromSheet(Abstraction.GlobalClasses.CurrentStudy.book, sheet, x, ncRisk.location - 1);
                                if (string.IsNullOrEmpty(riskLevel))
                                {
                                    //we found unidentified risk level
                                    DataRow newRow = dtUnidentified.NewRow();
                                    newRow["Node"] = node.Name;
                                    if (!string.IsNullOrEmpty(node.Info.Description))
                                        newRow["Node"] = newRow["Node"].ToString() + ": " + node.Info.Description;
                                    if (firstColumn.Numbering)
                                        newRow["FirstColumnNumbering"] = Abstraction.SheetManagement.GetCellTextFromSheet(Abstraction.GlobalClasses.CurrentStudy.book, sheet, x, firstColumn.location - 2);
                                    newRow["FirstColumn"] = Abstraction.SheetManagement.GetCellTextFromSheet(Abstraction.GlobalClasses.CurrentStudy.book, sheet, x, firstColumn.location - 1);

                                    // Unidentified rows carry white as an OLE colour integer,
                                    // while matched rows take the Color text stored in the risk
                                    // matrix.
                                    newRow["RiskLevel"] = "unidentified";
                                    newRow["RiskColor"] = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.White);
                                    foreach (NodeColumn nc in node.Columns)
                                    {
                                        // The name match here is case-sensitive, although
                                        // consolidation deduplicated case-insensitively. A column
                                        // differing only in case from its consolidated twin is
                                        // therefore not copied.
                                        if (consolidatedColumns.Where(cc => cc.Name == nc.Name).Any())
                                        {
                                            string cellValue = Abstraction.SheetManagement.GetCellTextFromSheet(Abstraction.GlobalClasses.CurrentStudy.book, sheet, x, nc.location - 1);
                                            newRow[nc.Name] = cellValue;
                                            if (nc.Numbering)
                                            {
                                                cellValue = Abstraction.SheetManagement.GetCellTextFromSheet(Abstraction.GlobalClasses.CurrentStudy.book, sheet, x, nc.location - 2);
                                                // The numbering value is stored only when the
                                                // consolidated set produced a matching "Numbering"
                                                // column for it.
                                                if (dtUnidentified.Columns.Contains(nc.Name + "Numbering"))
                                                    newRow[nc.Name + "Numbering"] = cellValue;
                                            }
                                        }
                                    }
                                    dtUnidentified.Rows.Add(newRow);
                                }//end if(string.IsNullOrEmpty(riskLevel))
                            }//end for each row
                        }//end if(ncRisk!=null)
                    }
                }
                #endregion

                #region populate templates per risk level
                // Every sheet is rescanned once per risk level, so each worksheet row is read as
                // many times as there are levels.
                foreach (DataRow drRiskLevel in Abstraction.GlobalClasses.CurrentStudy.RiskMatrixData.Tables["MatrixRiskLevel"].Rows)
                {
                    Application.DoEvents();
                    lblStatus.Text += string.Format(" {0}{1} {2} : {3} ", Environment.NewLine, Classes.Translation.GetString("readingreport"), Classes.Translation.GetString("frmRiskLevelSelector"), drRiskLevel["Letter"]);
                    if (lblStatus.Parent != null)
                    {
                        lblStatus.SelectionStart = lblStatus.TextLength;
                        lblStatus.ScrollToCaret();
                    }

                    //the dataTable will be generated based on the selected columns requested for this template 
                    foreach (StudyNode node in nodesSelected)
                    {
                        if (node.TemplateType != HelperClasses.Enumerations.TemplateType.LOPA)
                        {                                                                                                                                                                        
                            NodeColumn ncRisk = node.Columns.Where(c => c.Name.Equals(RiskSelected)).FirstOrDefault();
                            NodeColumn firstColumn = node.Columns.OrderBy(c => c.ID).Where(c => !c.IsNumberingColumn).FirstOrDefault();

                            if (ncRisk != null && ncRisk.location>=0)
                            {
                                int sheet = Abstraction.SheetManagement.GetSheetNumberFromName(Abstraction.GlobalClasses.CurrentStudy.book, node.Name);
                                int lastUsedRowInSheet = Abstraction.SheetManagement.GetLastUsedRowInSheet(Abstraction.GlobalClasses.CurrentStudy.book, sheet);                                
                                for (int x = 0; x <= lastUsedRowInSheet; x++)
                                {
                                    string riskLevel = Abstraction.SheetManagement.GetCellTextFromSheet(Abstraction.GlobalClasses.CurrentStudy.book, sheet, x, ncRisk.location - 1);
                                    // Matching is case-insensitive against the level's Letter, so
                                    // a cell holding "h" lands in table "H". Empty cells were
                                    // already routed to the unidentified table.
                                    if (!string.IsNullOrEmpty(riskLevel) && riskLevel.Equals(drRiskLevel["Letter"].ToString(), StringComparison.OrdinalIgnoreCase))
                                    {
                                        DataTable dtTable = riskTables.Tables[drRiskLevel["Letter"].ToString()];
                                        DataRow newRow = dtTable.NewRow();
                                        newRow["Node"] = node.Name;
                                        if (!string.IsNullOrEmpty(node.Info.Description))
                                            newRow["Node"] = newRow["Node"].ToString() + ": " + node.Info.Description;

                                        if (firstColumn.Numbering)
                                            newRow["FirstColumnNumbering"] = Abstraction.SheetManagement.GetCellTextFromSheet(Abstraction.GlobalClasses.CurrentStudy.book, sheet, x, firstColumn.location - 2);
                                        newRow["FirstColumn"] = Abstraction.SheetManagement.GetCellTextFromSheet(Abstraction.GlobalClasses.CurrentStudy.book, sheet, x, firstColumn.location - 1);

                                        newRow["RiskLevel"] = drRiskLevel["Letter"].ToString();
                                        newRow["RiskColor"] = drRiskLevel["Color"].ToString();
                                        foreach (NodeColumn nc in node.Columns)
                                        {
                                            if (consolidatedColumns.Where(cc => cc.Name == nc.Name).Any())
                                            {
                                                string cellValue = Abstraction.SheetManagement.GetCellTextFromSheet(Abstraction.GlobalClasses.CurrentStudy.book, sheet, x, nc.location - 1);
                                                newRow[nc.Name] = cellValue;
                                                if (nc.Numbering)
                                                {
                                                    cellValue = Abstraction.SheetManagement.GetCellTextFromSheet(Abstraction.GlobalClasses.CurrentStudy.book, sheet, x, nc.location - 2);
                                                    if (dtTable.Columns.Contains(nc.Name + "Numbering"))
                                                        newRow[nc.Name + "Numbering"] = cellValue;
                                                }
                                            }
                                        }
                                        dtTable.Rows.Add(newRow);
                                    }//end if match
                                }//end for each row in excel
                            }//end if(ncRisk!=null)
                        }//end if (node.TemplateType != HelperClasses.Enumerations.TemplateType.LOPA)
                    }//end foreach node
                }//end foreach risk level
                 #endregion
                #endregion

                // Blank rows are removed first, then rows without recommendations when requested,
                // and row-merge counts are computed last on the final rows.
                riskTables = RemoveBlankRowsforRiskLevels(riskTables);
                if(ItemsWithRecommendations)
                  riskTables = RemoveItemsWithNoRecommendations(riskTables);
                #region Calculate RowMergeCount for Word
                ComputeRowMergeCount(riskTables, nodesSelected, isRiskReport, ref lblStatus);
                #endregion

            }
            catch (Exception) { throw; }
            return riskTables;
        }

        /// <summary>
        /// Removes every row whose Recommendations cell is empty; the flag named hasRecommendation
        /// is true exactly for those rows. Tables without that column pass through unchanged. The
        /// cleaned tables are modified in place and then copied into a new DataSet. On error the
        /// partial result is returned.
        /// </summary>
        private static DataSet RemoveItemsWithNoRecommendations(DataSet riskTables)
        {
            DataSet processedSummary = new DataSet();
            try
            {
                #region Remove all rows
                foreach (DataTable t in riskTables.Tables)
                {
                    List<int> rowsToDelete = new List<int>();
                    int i=0;
                    foreach (DataRow dr in t.Rows)
                    {
                        bool hasRecommendation = false;
                        if (t.Columns.Contains("Recommendations"))
                        {
                            if (string.IsNullOrEmpty(dr["Recommendations"].ToString()))
                                hasRecommendation = true;
                            else
                                hasRecommendation = false;
                        }
                        if (hasRecommendation)                        
                            rowsToDelete.Add(i);

                        i++;
                    }
                    // Indices are removed from last to first, so removing a row never shifts the
                    // positions of rows still to be removed.
                    for (int k = rowsToDelete.Count-1; k >=0; k--)
                    {
                        if (rowsToDelete[k] < t.Rows.Count)
                        {
                            t.Rows.RemoveAt(rowsToDelete[k]);
                        }
                    }
                    // Copy detaches the table from riskTables, because a DataTable can belong to
                    // only one DataSet.
                    DataTable newT = t.Copy();
                    processedSummary.Tables.Add(newT);
                }
                #endregion
                
            }
            catch (Exception) { }
            return processedSummary;
        }

        /// <summary>
        /// Drops every column of Usage 3 or 33 whose name is not riskSelected, keeping all other
        /// columns in order, then applies RemoveMultipleSL. On error it returns what was collected
        /// so far.
        /// </summary>
        private static List<NodeColumn> RemoveMultipleRfromConsolidated(string riskSelected, List<NodeColumn> consolidatedColumns)
        {
            List<NodeColumn> cleanedColumns = new List<NodeColumn>();
            try
            {     
                //remove all extra Risk values based on Causes
                //eg if there are multiple risk values for different causes on the same node, 
                //and this node has RRR data or has resulting SLs after each RRR risk value we remove 
                //ERisk and IRisk values from RRR SLs for this node. This leaves only the RRR which are needed for reports. 
                foreach (NodeColumn nc in consolidatedColumns)
                {
                    if ((nc.Usage == 3 
                            || nc.Usage == 33) 
                            && !nc.Name.Equals(riskSelected))
                        continue;
                    else
                        cleanedColumns.Add(nc);
                }
                cleanedColumns = RemoveMultipleSL(cleanedColumns);
            }
            catch (Exception) { }
            return cleanedColumns;
        }

        /// <summary>
        /// The first Usage 3 or 33 column serves as an anchor. Usage 2 columns are kept only at
        /// anchor − 2 and Usage 1 columns only at anchor − 1; for example, a risk column at 10
        /// keeps Usage 2 at 8 and Usage 1 at 9.
        /// </summary>
        private static List<NodeColumn> RemoveMultipleSL(List<NodeColumn> consolidate)
        {
            List<NodeColumn> cleaned = new List<NodeColumn>();
            NodeColumn firstEntry = consolidate.Where(x => x.Usage == 3 || x.Usage == 33).FirstOrDefault();
            try
            {
                foreach (NodeColumn n in consolidate)
                {
                    // If no anchor exists, firstEntry is null and the first Usage 1 or 2 column
                    // throws. That exception is swallowed, so the columns gathered up to that
                    // point are returned.
                    if (n.Usage == 2 && n.location != (firstEntry.location - 2)) continue;
                    //Remove all other SRS 
                    else if (n.Usage == 1 && n.location != (firstEntry.location - 1)) continue;
                    else
                        cleaned.Add(n);
                }
            }
            catch (Exception) { }
            return cleaned;
        }

        private static string GetRiskColumn(List<NodeColumn> consolidatedColumns)
        {
            string RiskSelected = "";
            return RiskSelected;
        }
        #endregion
    }
}
