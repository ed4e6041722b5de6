/*
 * Turns each table in _dsNodeReports into a paginated PDF table and combines those tables with
 * optional chapters into one report file. Each table is bound to a hidden DataGridView so blank
 * rows can be dropped and column widths and header colours read. Companion columns whose names
 * contain Width, BG or RowsCount carry each printed column's width, cell colour and row span; they
 * steer the output but are never printed. The finished tables go to nodesPdf, with a page record
 * per node in _nodesPager, and AddTOC then yields the file that gets footers, a copy beside the
 * workbook and an optional watermark. Progress and cancellation run through the BackgroundWorker,
 * and state is shared through fields such as _pdfDoc, _writer, _nodes, _currentDt and
 * _currentSheet.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using calnoVio.Base;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Ionic.Zip;
using Microsoft.Office.Interop.Excel;
using PHAReportGenerator.Properties;
using Application = Microsoft.Office.Interop.Excel.Application;
using Color = iTextSharp.text.BaseColor;
using DataTable = System.Data.DataTable;
using Font = iTextSharp.text.Font;
using Image = System.Drawing.Image;
using Path = System.IO.Path;
using PdfDocument = iTextSharp.text.pdf.PdfDocument;
using Rectangle = iTextSharp.text.Rectangle;

namespace PHAReportGenerator
{
    /// <summary>
    ///     This class extracts the needed information from a PHA Global Worksheet File and converts it into a PDF file.
    /// </summary>
    public partial class PhaReportGenerator
    {
        /// <summary>
        ///     This function generates the actual PDF report.
        /// </summary>
        /// <param name="bWorker">Backgroundworker which calls this function</param>
        private void GenerateActualPDFReport(BackgroundWorker bWorker)
        {
            // Per-sheet tables are built first, then the optional chapters, then the node PDF,
            // table of contents, footers, copy beside the workbook and watermark, in that order.
            // Any exception anywhere is passed on to the caller, so a failure leaves whatever files
            // were already written and ends the report with the error.
            try
            {
                // Runs before any Phrase is built, because the _titleSelectorBold,
                // _contentSelectorNormal and _contentSelectorBold fields are used throughout the
                // rest of the method.
                CreateFontSelectors();

                // sheetsTables and arrayListImage each get one entry per sheet that keeps rows, in
                // the same order, so index i in both refers to the same sheet. The table of
                // contents loop depends on this alignment.
                ArrayList sheetsTables = new ArrayList();
                ArrayList arrayListImage = new ArrayList();
                ArrayList arrayListTeams = new ArrayList();
                _pages = new ArrayList();
                // logoBig is reset for each sheet, so a sheet with no "info" shape has no header
                // image.
                Image logoBig = null;
                // Starts empty on each run, so it holds only this report's page records.
                _nodesPager = new ArrayList();
                int countNodes = 0;
                int columnCount = 0;

                foreach (DataTable dt in _dsNodeReports.Tables)
                {
                    // Cancellation is checked once per sheet. Returning here writes no node PDF at
                    // all.
                    if (bWorker.CancellationPending)
                        return;
                    
                    bWorker.ReportProgress(0, string.Format("Generating report for {0}...", dt.TableName));

                    // Shared fields that hold the table and worksheet of the current iteration for
                    // any method that runs while this grid is built.
                    _currentDt = dt;
                    // The grid serves as a working view: binding it gives columns that can be
                    // hidden and sized, and rows that RemoveBlankRows can filter before anything
                    // is written.
                    var theGrid = new DataGridView
                    {
                        AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                        ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize,
                        ReadOnly = true, Name = dt.TableName, Top = 200
                    };
                    _frmControls.Controls.Add(theGrid);
                    theGrid.CellFormatting += theGrid_CellFormatting;
                    // Worksheets are looked up by table name, so every table name must match a
                    // sheet in the workbook.
                    _currentSheet = _PHAWorkBook.Worksheets[dt.TableName];
                    theGrid.DataSource = _currentDt;
                    RemoveBlankRows(theGrid);

                    // A sheet left with no rows is skipped completely: it gets no table, no image
                    // entry and no _nodes entry, which keeps the index-aligned lists in step.
                    if (theGrid.Rows.Count == 0)
                        continue;

                    int indexRecomendations = 0;
                    // First pass over the columns. Helper columns are hidden. A Numbering column
                    // is fixed at 30 wide and takes its header colour from the base name plus
                    // "HeaderBG", so "CauseNumbering" reads "CauseHeaderBG". Any other column
                    // reads its width from "<name>Width" in the first row, rounded, so "87.6"
                    // becomes 88, and its header colour from "<name>HeaderBG". A printed column
                    // without these companions throws.
                    foreach (DataGridViewColumn column in theGrid.Columns)
                    {
                        if (column.Name.IndexOf("BG", StringComparison.OrdinalIgnoreCase) != -1 ||
                            column.Name.IndexOf("width", StringComparison.OrdinalIgnoreCase) != -1 ||
                            column.Name.IndexOf("RowsCount", StringComparison.OrdinalIgnoreCase) != -1)
                            column.Visible = false;
                        else if (column.Name.IndexOf("Numbering", StringComparison.OrdinalIgnoreCase) != -1)
                        {
                            theGrid.Columns[column.Name].Width = 30;
                            theGrid.Columns[column.Name].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                            column.HeaderCell.Style.BackColor =
                                ColorTranslator.FromHtml(
                                    dt.Rows[0][column.Name.Replace("Numbering", "").Replace("BG", "").Replace("Width", "") + "HeaderBG"].ToString());
                        }
                        else
                        {
                            int width = Convert.ToInt32(Math.Round(
                                Convert.ToDouble(theGrid.Rows[0].Cells[column.Name + "Width"].Value.ToString())));
                            theGrid.Columns[column.Name].Width = width;
                            theGrid.Columns[column.Name].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                            column.HeaderCell.Style.BackColor =
                                ColorTranslator.FromHtml(dt.Rows[0][column.Name + "HeaderBG"].ToString());
                        }

                        // Matches only the exact name in any letter case. The index stays 0 when
                        // no such column exists, and it is stored as a string in the grid's Tag.
                        if (column.Name.ToLower() == "recommendations")
                            indexRecomendations = column.Index;
                    }

                    // The header BackColor values set above show only when visual styles are
                    // turned off for the headers.
                    theGrid.EnableHeadersVisualStyles = false;
                    theGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;

                    logoBig = null;
                    // Excel's Shapes collection is 1-based. Only the first shape named exactly
                    // "info" is used; it passes through the Clipboard so a bitmap can be read
                    // back.
                    for (int i = 1; i <= _currentSheet.Shapes.Count; i++)
                    {
                        if (_currentSheet.Shapes.Item(i).Name != @"info")
                            continue;

                        _currentSheet.Shapes.Item(i).Copy();

                        IDataObject data = Clipboard.GetDataObject();
                        if (data.GetDataPresent(DataFormats.Bitmap))
                        {
                            logoBig = (Bitmap)(data.GetData(DataFormats.Bitmap, true));
                        }
                        else // where the Clipboard cannot serve it, the shape's own picture
                        {
                            logoBig = _currentSheet.Shapes.Item(i).Picture;
                        }
                        break;
                    }
                    theGrid.Tag = indexRecomendations.ToString();
                    // Added even when null, so arrayListImage stays aligned with sheetsTables.
                    arrayListImage.Add(logoBig);

                    // Second pass counts the printed columns: every column whose name lacks Width,
                    // BG and RowsCount, Numbering columns included. This count fixes how many
                    // cells each PDF table row must hold.
                    columnCount = 0;
                    foreach (DataGridViewColumn dgvColumn in theGrid.Columns)
                    {
                        if (dgvColumn.Name.IndexOf("Width", StringComparison.OrdinalIgnoreCase) == -1 &&
                            dgvColumn.Name.IndexOf("BG", StringComparison.OrdinalIgnoreCase) == -1 &&
                            dgvColumn.Name.IndexOf("RowsCount", StringComparison.OrdinalIgnoreCase) == -1)
                            columnCount++;
                    }

                    // colWidths become relative widths across the full page width. A Numbering
                    // column gets 20, or 40 when more than 20 columns are printed; the others keep
                    // their grid width. With {20, 80, 100}, for example, the Numbering column gets
                    // 10% of the width.
                    int[] colWidths = new int[columnCount];
                    int colIndex = 0;
                    foreach (DataGridViewColumn dgvColumn in theGrid.Columns)
                    {
                        if (dgvColumn.Name.IndexOf("Width", StringComparison.OrdinalIgnoreCase) != -1 ||
                            dgvColumn.Name.IndexOf("BG", StringComparison.OrdinalIgnoreCase) != -1 ||
                            dgvColumn.Name.IndexOf("RowsCount", StringComparison.OrdinalIgnoreCase) != -1)
                            continue;
                        if (dgvColumn.Name.IndexOf("Numbering", StringComparison.OrdinalIgnoreCase) != -1)
                        {
                            if (columnCount > 20)
                                colWidths[colIndex] = 40;
                            else
                                colWidths[colIndex] = 20;
                        }
                        else
                            colWidths[colIndex] = dgvColumn.Width;
                        colIndex++;
                    }

                    // actual PDF table creation
                    PdfPTable table = new PdfPTable(columnCount) { HeaderRows = 2 };
                    table.DefaultCell.Padding = 3;
                    table.WidthPercentage = 100;
                    table.HorizontalAlignment = Element.ALIGN_LEFT;
                    table.DefaultCell.BorderWidth = 1;
                    table.SetWidths(colWidths);  
                    
                    // One cell spanning every column holds a three-part subtitle: the workbook
                    // name on the left, the assessment type in the centre and the generation date
                    // on the right.
                    PdfPCell cellSingle = new PdfPCell
                    {
                        Colspan = columnCount,
                        FixedHeight = 30,
                        Border = PdfPCell.NO_BORDER
                    };

                    // Joining path and name and then stripping the extension leaves the bare
                    // workbook name, so "Plant.xlsx" gives "Plant".
                    Phrase pfrase = _titleSelectorBold.Process(Path.GetFileNameWithoutExtension(_PHAWorkBook.Path + @"\" + _PHAWorkBook.Name));
                    PdfPTable subTitleTable = new PdfPTable(3);
                    
                    PdfPCell subTitleCell = new PdfPCell(new Phrase(""));
                    // A workbook that has never been saved has an empty Path, so the left part of
                    // the subtitle stays blank.
                    if (_PHAWorkBook.Path != "")
                        subTitleCell = new PdfPCell(pfrase);
                    subTitleCell.FixedHeight = 30;
                    subTitleCell.Border = PdfPCell.NO_BORDER;
                    
                    // Three equal relative widths, each a third of the page width rounded up,
                    // split the subtitle table evenly.
                    int[] widths = new int[3];
                    widths[0] = (int)Math.Ceiling(_pdfDoc.PageSize.Width / 3);                    
                    widths[1] = (int)Math.Ceiling(_pdfDoc.PageSize.Width / 3);                    
                    widths[2] = (int)Math.Ceiling(_pdfDoc.PageSize.Width / 3);                    
                    subTitleTable.SetWidths(widths);
                    subTitleTable.WidthPercentage = 100;
                    
                    subTitleTable.AddCell(subTitleCell);

                    string studyType = getNodeInfo(dt.TableName, "StudyType");
                    // Reads "Assessment Type: <study type> (<option value>)", where the option
                    // value comes from row 1, column 6 of _options and is empty when that cell is
                    // null.
                    pfrase = _titleSelectorBold.Process("Assessment Type: " + studyType + " (" + GetValueIfNull(_options.Cells[1, 6].Value2, "").ToString() + ")");
                    subTitleCell = new PdfPCell(pfrase);
                    subTitleCell.HorizontalAlignment = Element.ALIGN_CENTER;
                    subTitleCell.Border = PdfPCell.NO_BORDER;
                    subTitleTable.AddCell(subTitleCell);
                    
                    // Shows the full month name, a two-digit day and a four-digit year, formatted
                    // with the current culture.
                    pfrase = _titleSelectorBold.Process("Worksheet Generated: " + DateTime.Now.ToString("MMMM dd, yyyy"));
                    subTitleCell = new PdfPCell(pfrase);
                    subTitleCell.HorizontalAlignment = Element.ALIGN_RIGHT;
                    subTitleCell.Border = PdfPCell.NO_BORDER;
                    subTitleTable.AddCell(subTitleCell);

                    cellSingle.AddElement(subTitleTable);
                    table.AddCell(cellSingle);

                    // Header row: one cell for each printed column, in the same order as
                    // colWidths, so the row fills exactly columnCount cells. Numbering columns
                    // show "#".
                    foreach (DataGridViewColumn dgvColumn in theGrid.Columns)
                    {
                        if (dgvColumn.Name.IndexOf("Width", StringComparison.OrdinalIgnoreCase) != -1 ||
                            dgvColumn.Name.IndexOf("BG", StringComparison.OrdinalIgnoreCase) != -1 ||
                            dgvColumn.Name.IndexOf("RowsCount", StringComparison.OrdinalIgnoreCase) != -1)
                            continue;
                        if (dgvColumn.Name.IndexOf("Numbering", StringComparison.OrdinalIgnoreCase) != -1)
                        {
                            PdfPCell cell = new PdfPCell(new Phrase("#"))
                            {
                                HorizontalAlignment = Element.ALIGN_MIDDLE,
                                BackgroundColor = new Color(dgvColumn.HeaderCell.Style.BackColor)
                            };
                            table.AddCell(cell);
                        }
                        else
                        {
                            pfrase = _titleSelectorBold.Process(dgvColumn.HeaderText);
                            PdfPCell cell = new PdfPCell(pfrase)
                            {
                                FixedHeight = 50,
                                HorizontalAlignment = Element.ALIGN_MIDDLE,
                                BackgroundColor = new Color(dgvColumn.HeaderCell.Style.BackColor)
                            };
                            table.AddCell(cell);
                        }
                        
                    }

                    // SplitRows lets a row taller than the space left break across pages. With
                    // ExtendLastRow off, the last row keeps its natural height.
                    table.SplitRows = true;
                    table.ExtendLastRow = false;

                    // rowIndex starts at 1, so the last row reports 100. Math.Round rounds halves
                    // to even: row 1 of 8 gives 12.5, which reports 12, and row 3 of 8 gives 37.5,
                    // which reports 38.
                    int rowIndex = 1;
                    foreach (DataGridViewRow row in theGrid.Rows)
                    {
                        double progressPercentage = (double)rowIndex / theGrid.Rows.Count;
                        progressPercentage *= 100;
                        progressPercentage = Math.Round(progressPercentage);
                        bWorker.ReportProgress((int)progressPercentage,
                            string.Format("({0}%)", progressPercentage));
                        rowIndex++;

                        // Helper cells are skipped. So are cells whose value is "merge" in any
                        // case: a row-spanning cell above already covers that position, and adding
                        // one more would shift every later cell in the table.
                        foreach (DataGridViewCell cell in row.Cells)
                        {
                            if (theGrid.Columns[cell.ColumnIndex].Name.IndexOf("Width", StringComparison.OrdinalIgnoreCase) != -1 ||
                                theGrid.Columns[cell.ColumnIndex].Name.IndexOf("BG", StringComparison.OrdinalIgnoreCase) != -1 ||
                                theGrid.Columns[cell.ColumnIndex].Name.IndexOf("RowsCount", StringComparison.OrdinalIgnoreCase) != -1 ||
                                row.Cells[cell.ColumnIndex].Value.ToString().ToLower() == "merge")
                                continue;
                            
                            // A Numbering cell spans the number of rows given in
                            // "<name>RowsCount", or 1 when that value is null, and its text is
                            // turned 90 degrees.
                            if (theGrid.Columns[cell.ColumnIndex].Name.IndexOf("Numbering", StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                pfrase = _contentSelectorNormal.Process(cell.Value.ToString());
                                PdfPCell pdfCell = new PdfPCell(pfrase) {
                                    Rowspan = Convert.ToInt32(GetValueIfNull(row.Cells[theGrid.Columns[cell.ColumnIndex].Name + "RowsCount"].Value, 1)),
                                    Rotation = 90,
                                    HorizontalAlignment = Element.ALIGN_RIGHT
                                };
                                table.AddCell(pdfCell);
                            }
                            else
                            {
                                // An ordinary cell reads its row span from "<name>RowsCount",
                                // defaulting to 0 when null, and its background from "<name>BG" in
                                // the same row. A column "Cause" reads "CauseRowsCount" and
                                // "CauseBG".
                                pfrase = _contentSelectorNormal.Process(cell.Value.ToString());
                                PdfPCell pdfCell = new PdfPCell(pfrase) {
                                    HorizontalAlignment = Element.ALIGN_LEFT,
                                    Padding = 3,
                                    Rowspan = Convert.ToInt32(GetValueIfNull(row.Cells[theGrid.Columns[cell.ColumnIndex].Name.Replace("Numbering", "") + "RowsCount"].Value, 0))
                                };
                                Color c = new Color(ColorTranslator.FromHtml(row.Cells[theGrid.Columns[cell.ColumnIndex].Name + "BG"].Value.ToString()));
                                pdfCell.BackgroundColor = c;
                                table.AddCell(pdfCell);
                            }
                        }
                    }
                    // Only completed tables are recorded, and the sheet name is added to _nodes
                    // together with the table, so _nodes supplies the titles in the loop further
                    // down.
                    countNodes += 1;
                    _nodes.Add(theGrid.Name);
                    sheetsTables.Add(table);
                }

                // The optional chapters run in a fixed order, each behind its own option, with a
                // cancellation check after each one.
                if (_reportOptions.IncludeProjectScope)
                {
                    bWorker.ReportProgress(0, string.Format("Generating Project Scope...")); 
                    GenerateProjectScope();
                }

                if (bWorker.CancellationPending)
                    return;

                if (_reportOptions.IncludePastIncidentReview)
                {
                    bWorker.ReportProgress(0, string.Format("Generating Past Incident Review..."));
                    GeneratePastIncident();
                }

                if (bWorker.CancellationPending)
                    return;

                if (_reportOptions.IncludeMocReview)
                {
                    bWorker.ReportProgress(0, string.Format("Generating MOC Review..."));
                    GenerateMOCReview();
                }

                if (bWorker.CancellationPending)
                    return;

                if (_reportOptions.IncludeRiskMatrix)
                {
                    bWorker.ReportProgress(0, string.Format("Generating Risk Matrix..."));
                    GenerateRiskMatrix();
                }

                if (bWorker.CancellationPending)
                    return;

                if (_reportOptions.IncludeAttendance)
                {
                    bWorker.ReportProgress(0, string.Format("Generating Attendance..."));
                    GenerateAttendanceWithExperience();
                }

                if (bWorker.CancellationPending)
                    return;

                if (_reportOptions.IncludeOverallAttendance)
                {
                    bWorker.ReportProgress(0, string.Format("Generating Overall Attendance..."));
                    GenerateOverallAttendance();
                }

                if (bWorker.CancellationPending)
                    return;

                if (_reportOptions.IncludeNodeSummary)
                {
                    bWorker.ReportProgress(0, string.Format("Generating Nodes Summary..."));
                    // Only the node summary receives the finished per-sheet tables.
                    GenerateNodeSummary(sheetsTables);
                }

                if (bWorker.CancellationPending)
                    return;

                // Skipped when the option is on but no user files are listed.
                if (_reportOptions.IncludeUserDefinedFile && _reportOptions.dtUserFiles.Rows.Count > 0)
                {
                    bWorker.ReportProgress(0, string.Format("Adding user-defined files..."));
                    GenerateUserFiles();
                }

                if (bWorker.CancellationPending)
                    return;

                bWorker.ReportProgress(0, string.Format("Creating Table Of Contents..."));       
                // FileMode.Append creates nodesPdf if it is missing and writes from its end.
                // CreatePdfDoc receives _pdfDoc and _writer by ref, so the fields used below are
                // the ones it sets up on this stream.
                using (FileStream fs = new FileStream(nodesPdf, FileMode.Append))
                {
                    CreatePdfDoc(ref _pdfDoc, ref _writer, fs, 850, 1100);
                    // For each sheet there is an optional portrait team page, then a landscape
                    // node page of 1100 by 850, or 1700 by 1100 for A3. Page size and margins are
                    // set before NewPage because they apply from the next page onward.
                    for (int index = 0; index < sheetsTables.Count; index++)
                    {
                        Paragraph para = new Paragraph();
                        if (arrayListTeams.Count > 0 && arrayListTeams[index].ToString() != "")
                        {
                            _pdfDoc.SetPageSize(new iTextSharp.text.Rectangle(850, 1100));
                            _pdfDoc.SetMargins(25f, 25f, 60f, 50f);
                            _pdfDoc.NewPage();
                            para.Add((PdfPTable)arrayListTeams[index]);
                            _pdfDoc.Add(para);

                            // The start page is read after NewPage, so it is the page the entry
                            // actually begins on. _nodesPager collects these entries in document
                            // order.
                            PageCorrespondance pageCorrespondance = new PageCorrespondance()
                            {
                                StartPage = _writer.CurrentPageNumber,
                                Title = _nodes[index] + " Team",
                                Tag = "team"
                            };
                            _nodesPager.Add(pageCorrespondance);
                        }

                        PageCorrespondance nodePage;
                        
                        _pdfDoc.SetPageSize(new iTextSharp.text.Rectangle(1100, 850));
                        if (_reportOptions.A3Report)
                            _pdfDoc.SetPageSize(new iTextSharp.text.Rectangle(1700, 1100));
                        _pdfDoc.SetMargins(25f, 25f, 25f, 25f);
                        _pdfDoc.NewPage();

                        nodePage = new PageCorrespondance()
                        {
                            StartPage = _writer.CurrentPageNumber,
                            Title = _nodes[index].ToString(),
                            Tag = "node"
                        };

                        // A non-empty description turns the title into "<sheet>: <description>".
                        string nodeDesc = getNodeInfo(_nodes[index].ToString(), "Description");
                        if (nodeDesc != "")
                            nodePage.Title = nodePage.Title + ": " + nodeDesc;

                        _nodesPager.Add(nodePage);

                        para = new Paragraph();
                        // Spacing equal to the header image height keeps the table below the
                        // header; a sheet without a header image gets none.
                        para.SpacingBefore = arrayListImage[index] == null ? 0 : ((Image)arrayListImage[index]).Height;

                        iTextSharp.text.Image bigLogo = iTextSharp.text.Image.GetInstance(calnoVio.PHAGlobal.HelperClasses.PrinterHelper.ImageBytes(Resources.PHAGlobalLogo_S));
                        bigLogo.SetAbsolutePosition(20, 20);

                        // Two-column header with relative widths of 10 and 90: the resource logo
                        // on the left, the sheet's "info" image on the right.
                        PdfPTable headertable = new PdfPTable(2);
                        float[] widths = new[] { 10f, 90f };
                        headertable.WidthPercentage = 100f;
                        headertable.TotalWidth = _pdfDoc.PageSize.Width - 20;
                        headertable.SetWidths(widths);

                        //create a PdfPCell, which will hold the Logo
                        PdfPCell cell = new PdfPCell();
                        cell.Border = Rectangle.NO_BORDER;

                        //add the Logo 
                        cell.AddElement(bigLogo);

                        headertable.AddCell(cell);

                        PdfPCell cell1 = new PdfPCell();
                        if (arrayListImage[index] != null)
                        {
                            bigLogo = iTextSharp.text.Image.GetInstance(calnoVio.PHAGlobal.HelperClasses.PrinterHelper.ImageBytes(((Image)arrayListImage[index])));
                            // The room left for the sheet image is the page width minus the small
                            // logo's width minus 100. On an 1100-wide page with a 100-wide logo
                            // that is 900, so an 1800 by 200 image is scaled by 0.5 to 900 by 100.
                            // Narrower images keep their own size.
                            float imageWidth = _pdfDoc.PageSize.Width - Resources.PHAGlobalLogo_S.Width - 100;

                            if (bigLogo.Width > imageWidth)
                            {
                                float imgHeigth = bigLogo.Height;
                                float imgWidth = bigLogo.Width;
                                float percentage = imageWidth / imgWidth;
                                imgHeigth = imgHeigth * percentage;
                                imgWidth = imageWidth;
                                bigLogo.ScaleToFit(imgWidth, imgHeigth);
                            }
                            else
                            {
                                bigLogo.ScaleAbsolute(bigLogo.Width, bigLogo.Height);
                            }
                                               
                            bigLogo.SetAbsolutePosition(10, 10);
                            cell1.AddElement(bigLogo);
                        }
                        cell1.Border = Rectangle.NO_BORDER;
                        //add to the table
                        headertable.AddCell(cell1);

                        // The header table and the node table go into one paragraph, so the
                        // SpacingBefore set above applies before both.
                        para.Add(headertable);
                        para.Add((PdfPTable)sheetsTables[index]);
                        _pdfDoc.Add(para);
                    }
                    // Closing the document finishes nodesPdf before GetPdfPages reads it below.
                    _pdfDoc.Close();
                    fs.Close();
                }

                if (bWorker.CancellationPending)
                    return;

                _nodesPages = GetPdfPages(nodesPdf);

                if (bWorker.CancellationPending)
                    return;

                // AddTOC returns the path of the combined file; from here on, footers, the copy
                // and the watermark all work on that path.
                string addTocPath = AddTOC();
                if (bWorker.CancellationPending)
                    return;

                int totalPages = GetPdfPages(addTocPath);
                // The whole file is read into memory first, so the stamped result can later
                // overwrite the same path.
                byte[] pdfBytes = File.ReadAllBytes(addTocPath);

                using (MemoryStream memoryStream = new MemoryStream())
                {
                    PdfReader pdfReader = new PdfReader(pdfBytes);
                    PdfStamper pdfStamper = new PdfStamper(pdfReader, memoryStream);

                    // Footers start on the first page after the table of contents, so the contents
                    // pages get none. Numbers are absolute: with 2 contents pages and 30 pages in
                    // all, the first footer reads "3 of 30".
                    int pageIndex = GetPdfPages(tableOfContentsPdf) + 1;
                    for (; pageIndex <= totalPages; pageIndex++)
                    {
                        // The X position comes from each page's own width, so portrait and
                        // landscape pages both get the page number 20 points from their right
                        // edge. The notice sits at x 10 and the product name starts at the middle.
                        float XPos = pdfReader.GetPageSize(pageIndex).Width;
                        Phrase footerText = _contentSelectorBold.Process(pageIndex + " of " + totalPages);
                        ColumnText.ShowTextAligned(pdfStamper.GetUnderContent(pageIndex),
                            Element.ALIGN_RIGHT, footerText, XPos - 20, 15, 0);

                        footerText = _contentSelectorBold.Process("© calnoVio LLC.");
                        ColumnText.ShowTextAligned(pdfStamper.GetUnderContent(pageIndex),
                            Element.ALIGN_LEFT, footerText, 10, 15, 0);

                        footerText = _contentSelectorBold.Process("PHAGlobal®");
                        ColumnText.ShowTextAligned(pdfStamper.GetUnderContent(pageIndex),
                            Element.ALIGN_LEFT, footerText, XPos / 2, 15, 0);
                    }

                    // Closing the stamper completes the PDF in memoryStream; only then does
                    // ToArray hold the full stamped file.
                    pdfStamper.Close();
                    pdfBytes = memoryStream.ToArray();
                }

                File.WriteAllBytes(addTocPath, pdfBytes);
                try
                {
                    if (_PHAWorkBook.Path != "")
                    {
                        // The copy goes into the folder returned by GetFolder under the workbook
                        // name with a .pdf extension. An existing file is overwritten; if the copy
                        // fails, the empty catch leaves addTocPath pointing at the generated
                        // file.
                        string excelPath = System.IO.Path.Combine(calnoVio.Base.Path.GetFolder(), _PHAWorkBook.Name);
                        excelPath = excelPath.Replace(System.IO.Path.GetExtension(excelPath), ".pdf");
                        File.Copy(addTocPath, excelPath, true);
                        addTocPath = excelPath;
                    }
                }
                catch
                {
                }

                if (bWorker.CancellationPending)
                    return;

                // The watermark goes on the copy beside the workbook when that copy succeeded, and
                // otherwise on the generated file.
                if (_reportOptions.IncludeWatermark)
                {
                    bWorker.ReportProgress(0, string.Format("Adding Watermark..."));
                    addWaterMark(addTocPath);
                }
                // An empty status message clears the last progress text.
                bWorker.ReportProgress(0, "");                
            }
            catch (Exception)
            {
                // A bare throw rethrows the exception with its original stack trace to the caller.
                throw;
            }
        }
    }
}
