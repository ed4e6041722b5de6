/*
 * Builds the optional Past Incident Review PDF from the "PastIncident" worksheet of the shared
 * workbook. GeneratePastIncident opens the output file and starts a fresh document in the shared
 * _pdfDoc and _writer fields. It copies non-blank sheet rows into a DataTable, turns them into a
 * four-column striped table and wraps that under a titled one-column table. The file is kept, and
 * pastIncidentPages set from it, only when at least one row was found; otherwise it is deleted.
 */
using System;
using System.Data;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace PHAReportGenerator
{
    /// <summary>
    /// Class to generate a PHA Report
    /// </summary>
    public partial class PhaReportGenerator
    {
        #region Past Incident
        /// <summary>
        /// Writes or removes the file at _reportOptions.pastIncidentPdf, and sets pastIncidentPages
        /// only when rows exist.
        /// </summary>
        private void GeneratePastIncident()
        {
            // The whole section is skipped, and no file is touched, unless the option is exactly
            // true.
            if (_reportOptions.IncludePastIncidentReview == true)
            {
                // FileMode.Create creates the file if missing and discards any bytes already
                // there.
                using (FileStream incidentOut = new FileStream(_reportOptions.pastIncidentPdf, FileMode.Create))
                {
                    // The fields go by ref so the call can replace the document and writer bound
                    // to this new stream.
                    CreatePdfDoc(ref _pdfDoc, ref _writer, incidentOut, 850, 1100);

                    float width = _pdfDoc.PageSize.Width;
                    float height = _pdfDoc.PageSize.Height;
                    // The size and margins set here apply from the page opened by NewPage below.
                    _pdfDoc.SetPageSize(new iTextSharp.text.Rectangle(850, 1100));
                    _pdfDoc.SetMargins(25, 25, 50, 50);

                    _pdfDoc.NewPage();

                    PdfPTable incidentTable = new PdfPTable(4);
                    incidentTable.WidthPercentage = 100;
                    // The first row added, the header, is repeated at the top of each page the
                    // table runs onto.
                    incidentTable.HeaderRows = 1;

                    // Relative widths summing to 100: in the 800 points between the 25-point side
                    // margins, the columns get about 80, 80, 160 and 480 points, a little less
                    // after the wrapping cell's padding.
                    int[] cellWidth = new int[] { 10, 10, 20, 60 };
                    incidentTable.SetWidths(cellWidth);

                    var hiddenFont = FontFactory.GetFont("Calibri", 11, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.Black);
                    // Header shading; backColor is reused below for the row stripes.
                    iTextSharp.text.BaseColor backColor = new iTextSharp.text.BaseColor(195, 214, 155);

                    PdfPCell headerCell = new PdfPCell(new Phrase("Incident #", hiddenFont));
                    headerCell.FixedHeight = 30;
                    headerCell.BackgroundColor = backColor;
                    headerCell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                    headerCell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    incidentTable.AddCell(headerCell);

                    headerCell = new PdfPCell(new Phrase("Date", hiddenFont));
                    headerCell.FixedHeight = 30;
                    headerCell.BackgroundColor = backColor;
                    headerCell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                    headerCell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    incidentTable.AddCell(headerCell);

                    headerCell = new PdfPCell(new Phrase("Unit", hiddenFont));
                    headerCell.FixedHeight = 30;
                    headerCell.BackgroundColor = backColor;
                    headerCell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                    headerCell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                    incidentTable.AddCell(headerCell);

                    headerCell = new PdfPCell(new Phrase("Description", hiddenFont));
                    headerCell.FixedHeight = 30;
                    headerCell.BackgroundColor = backColor;
                    headerCell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                    headerCell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                    incidentTable.AddCell(headerCell);

                    // Rows are first gathered as strings here, so the PDF table is built only from
                    // rows that passed the blank check.
                    DataTable dataIncidents = new DataTable();
                    dataIncidents.Columns.Add("IncidentNumber");
                    dataIncidents.Columns.Add("IncidentDate");
                    dataIncidents.Columns.Add("IncidentUnit");
                    dataIncidents.Columns.Add("IncidentDescription");
                    try
                    {
                        // Any exception while opening or reading the sheet, including a missing
                        // "PastIncident" sheet, is caught below. The rows read so far are kept,
                        // and with none the file is deleted at the end.
                        Microsoft.Office.Interop.Excel.Worksheet incidentWorksheet = _PHAWorkBook.Worksheets["PastIncident"];

                        // Rows are scanned from 1 up to the used row count, so row 1 is read as
                        // data like any other.
                        for (int row = 1; row <= incidentWorksheet.UsedRange.Rows.Count; row++)
                        {
                            // A row is kept if any of its first four cells is non-empty. Empty
                            // Excel cells give a null Value2, and with the "" fallback they count
                            // as blank.
                            if (GetValueIfNull(incidentWorksheet.Cells[row, 1].Value2, "").ToString() != "" ||
                                GetValueIfNull(incidentWorksheet.Cells[row, 2].Value2, "").ToString() != "" ||
                                GetValueIfNull(incidentWorksheet.Cells[row, 3].Value2, "").ToString() != "" ||
                                GetValueIfNull(incidentWorksheet.Cells[row, 4].Value2, "").ToString() != "")
                            {
                                DataRow row2 = dataIncidents.NewRow();
                                row2["IncidentNumber"] = GetValueIfNull(incidentWorksheet.Cells[row, 1].Value2, "").ToString();
                                row2["IncidentDate"] = GetValueIfNull(incidentWorksheet.Cells[row, 2].Value2, "").ToString();
                                row2["IncidentUnit"] = GetValueIfNull(incidentWorksheet.Cells[row, 3].Value2, "").ToString();
                                row2["IncidentDescription"] = GetValueIfNull(incidentWorksheet.Cells[row, 4].Value2, "").ToString();

                                dataIncidents.Rows.Add(row2);
                            }
                        }
                    }
                    catch
                    {

                    }

                    // Starting at 2 makes the first data row take the else branch: rows 1, 3, 5
                    // are white and rows 2, 4 use the light tint.
                    Int32 rowCount = 2;

                    //Add data from DataTable to the table
                    foreach (DataRow rw in dataIncidents.Rows)
                    {
                        // Lets the Windows Forms message loop run while many rows are added.
                        System.Windows.Forms.Application.DoEvents();

                        if (rowCount == 1)
                        {
                            rowCount = 2;
                            backColor = new iTextSharp.text.BaseColor(247, 249, 242);
                        }
                        else
                        {
                            rowCount = 1;
                            backColor = new iTextSharp.text.BaseColor(255, 255, 255);
                        }

                        // Each value goes through _contentSelectorNormal.Process to build its cell
                        // content rather than a single fixed font.
                        PdfPCell cell = new PdfPCell(_contentSelectorNormal.Process(rw["IncidentNumber"].ToString()));
                        cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                        cell.BackgroundColor = backColor;
                        cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                        // With a fixed 30-point height the row does not grow, so longer text does
                        // not get extra room.
                        cell.FixedHeight = 30;
                        incidentTable.AddCell(cell);

                        cell = new PdfPCell(_contentSelectorNormal.Process(rw["IncidentDate"].ToString()));
                        headerCell.FixedHeight = 30;
                        cell.BackgroundColor = backColor;
                        cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                        headerCell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                        incidentTable.AddCell(cell);

                        cell = new PdfPCell(_contentSelectorNormal.Process(rw["IncidentUnit"].ToString()));
                        headerCell.FixedHeight = 30;
                        cell.BackgroundColor = backColor;
                        cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                        headerCell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                        incidentTable.AddCell(cell);

                        cell = new PdfPCell(_contentSelectorNormal.Process(rw["IncidentDescription"].ToString()));
                        headerCell.FixedHeight = 30;
                        cell.BackgroundColor = backColor;
                        cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                        headerCell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                        incidentTable.AddCell(cell);
                    }

                    // The spacing puts 15 points above the wrapped table on the page.
                    Paragraph incidentsParagraph = new Paragraph();
                    incidentsParagraph.SpacingBefore = 15;

                    //Create a main table that wraps everytihng else
                    PdfPTable mainTable = new PdfPTable(1);
                    mainTable.WidthPercentage = 100;
                    // Title row of the outer table, shaded with the shared _color.
                    PdfPCell mainHeader = new PdfPCell(_titleSelectorBold.Process("Past Incident Review"));
                    mainHeader.BackgroundColor = _color;
                    mainHeader.FixedHeight = 30;
                    mainHeader.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    mainHeader.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                    mainTable.AddCell(mainHeader);

                    PdfPCell incidentHolder = new PdfPCell();
                    // Borderless holder, so only the inner table's cell borders show under the
                    // title.
                    incidentHolder.Border = 0;
                    incidentHolder.AddElement(incidentTable);
                    mainTable.AddCell(incidentHolder);

                    incidentsParagraph.Add(mainTable);

                    // An empty table still has its header row, so the data row count decides
                    // whether the file is kept.
                    if (dataIncidents.Rows.Count > 0)
                    {
                        _pdfDoc.Add(incidentsParagraph);
                        // The document must be closed before GetPdfPages reads the file, so that
                        // everything has been written out.
                        _pdfDoc.Close();
                        // Closing here, before the using block ends, frees the file for reading;
                        // the later Dispose has no further effect.
                        incidentOut.Close();

                        pastIncidentPages = GetPdfPages(_reportOptions.pastIncidentPdf);
                    }
                    else
                    {
                        // The stream is closed first, because Windows refuses to delete a file
                        // that is still open.
                        incidentOut.Close();
                        System.IO.File.Delete(_reportOptions.pastIncidentPdf);
                    }
                }
            }
        }
        #endregion
    }
}
