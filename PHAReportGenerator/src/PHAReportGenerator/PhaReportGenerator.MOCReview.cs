/*
 * Builds an optional MOC Review PDF from the "MOCReview" worksheet of the open workbook. The first
 * four columns of each non-blank sheet row are copied into a DataTable. Each stored row becomes
 * one row of a four-column PDF table with a green header row. That table is wrapped under a titled
 * one-column table and written to the path in _reportOptions.mocReviewPdf. If no rows were found
 * the file is deleted; otherwise its page count is stored in mocReviewPages.
 */
using System.Data;
using System.Diagnostics;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Drawing;
using System.Drawing.Imaging;
using Ionic.Zip;
using System.Linq;
using System.Linq.Expressions;
using System.Security.AccessControl;

using System.Windows.Forms;
using DevExpress.Spreadsheet;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Security.Policy;

using Excel = Microsoft.Office.Interop.Excel;


namespace PHAReportGenerator
    {
    public partial class PhaReportGenerator
        {
        
        private void GenerateMOCReview()
            {
            // The whole method does nothing, and no file is created, unless the option is set to
            // true.
            if (_reportOptions.IncludeMocReview == true)
                {
                // FileMode.Create creates the file if it does not exist and otherwise discards
                // any bytes already in it.
                using (FileStream _fsMOCReview = new FileStream(_reportOptions.mocReviewPdf, FileMode.Create))
                    {
                    // _pdfDoc and _writer are passed by ref so the helper can assign them to a
                    // document tied to this stream; every later call uses those fields.
                    CreatePdfDoc(ref _pdfDoc, ref _writer, _fsMOCReview, 850, 1100);

                    var wide = _pdfDoc.PageSize.Width;
                    var high = _pdfDoc.PageSize.Height;
                    // Page size and margins (left 25, right 25, top 50, bottom 50) take effect for
                    // the page started by NewPage just below.
                    _pdfDoc.SetPageSize(new iTextSharp.text.Rectangle(850, 1100));
                    _pdfDoc.SetMargins(25, 25, 50, 50);
                    _pdfDoc.NewPage();

                    //100% - use it as base for perfect table
                    PdfPTable mocReviewTableSummary = new PdfPTable(new float[] { 10, 10, 20, 60 });
                    // The relative widths 10, 10, 20 and 60 sum to 100, so the columns get 10%,
                    // 10%, 20% and 60% of the full width. HeaderRows = 1 makes the first row
                    // repeat at the top of each page the table spans.
                    mocReviewTableSummary.WidthPercentage = 100;
                    mocReviewTableSummary.HeaderRows = 1;

                    //title and template setup
                    iTextSharp.text.Font baseFontSmallMOC = iTextSharp.text.FontFactory.GetFont("Calibri", 11, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.Black);
                    iTextSharp.text.BaseColor greenColor = new iTextSharp.text.BaseColor(195, 214, 155);

                    // The four header cells share one bold font, fixed 30-point height and green
                    // fill; only their horizontal alignment differs.
                    PdfPCell cellMrMOCNumber = new PdfPCell(new Phrase("MOC #", baseFontSmallMOC));
                    cellMrMOCNumber.FixedHeight = 30.0f;
                    cellMrMOCNumber.BackgroundColor = greenColor;
                    cellMrMOCNumber.VerticalAlignment = Element.ALIGN_MIDDLE;
                    cellMrMOCNumber.HorizontalAlignment = Element.ALIGN_CENTER;
                    mocReviewTableSummary.AddCell(cellMrMOCNumber);

                    PdfPCell cellMrMOCDate = new PdfPCell(new Phrase("Date", baseFontSmallMOC));
                    cellMrMOCDate.FixedHeight = 30.0f;
                    cellMrMOCDate.BackgroundColor = greenColor;
                    cellMrMOCDate.VerticalAlignment = Element.ALIGN_MIDDLE;
                    cellMrMOCDate.HorizontalAlignment = Element.ALIGN_CENTER;
                    mocReviewTableSummary.AddCell(cellMrMOCDate);

                    PdfPCell cellMrMOCUnit = new PdfPCell(new Phrase("Unit", baseFontSmallMOC));
                    cellMrMOCUnit.FixedHeight = 30.0f;
                    cellMrMOCUnit.BackgroundColor = greenColor;
                    cellMrMOCUnit.VerticalAlignment = Element.ALIGN_MIDDLE;
                    cellMrMOCUnit.HorizontalAlignment = Element.ALIGN_LEFT;
                    mocReviewTableSummary.AddCell(cellMrMOCUnit);

                    PdfPCell cellMrMOCDescription = new PdfPCell(new Phrase("Description", baseFontSmallMOC));
                    cellMrMOCDescription.FixedHeight = 30.0f;
                    cellMrMOCDescription.BackgroundColor = greenColor;
                    cellMrMOCDescription.VerticalAlignment = Element.ALIGN_MIDDLE;
                    cellMrMOCDescription.HorizontalAlignment = Element.ALIGN_LEFT;
                    mocReviewTableSummary.AddCell(cellMrMOCDescription);

                    // The rows are first gathered here so the PDF can be skipped when none are
                    // found.
                    DataTable dtMOCReviewPdf = new DataTable();
                    dtMOCReviewPdf.Columns.Add("MOCNumber");
                    dtMOCReviewPdf.Columns.Add("MOCDate");
                    dtMOCReviewPdf.Columns.Add("MOCUnit");
                    dtMOCReviewPdf.Columns.Add("MOCDescription");

                    try
                        {
                        Excel.Worksheet mocReviewSheet = _PHAWorkBook.Worksheets["MOCReview"];
                        // Rows are read from sheet row 1 up to the used-range row count, so for a
                        // range starting at row 1 with 12 rows, rows 1 through 12 are read.
                        int lines = mocReviewSheet.UsedRange.Rows.Count;

                        for (int i = 1; i <= lines; i++)
                            {
                            // A row is kept when at least one of its first four cells is non-empty
                            // after GetValueIfNull maps a null cell value to an empty string.
                            if (
                                    GetValueIfNull(mocReviewSheet.Cells[i, 1].Value2, "").ToString() != "" ||
                                    GetValueIfNull(mocReviewSheet.Cells[i, 2].Value2, "").ToString() != "" ||
                                    GetValueIfNull(mocReviewSheet.Cells[i, 3].Value2, "").ToString() != "" ||
                                    GetValueIfNull(mocReviewSheet.Cells[i, 4].Value2, "").ToString() != ""
                                    )
                                {
                                DataRow drMOC = dtMOCReviewPdf.NewRow();
                                drMOC["MOCNumber"] = GetValueIfNull(mocReviewSheet.Cells[i, 1].Value2, "").ToString();
                                drMOC["MOCDate"] = GetValueIfNull(mocReviewSheet.Cells[i, 2].Value2, "").ToString();
                                drMOC["MOCUnit"] = GetValueIfNull(mocReviewSheet.Cells[i, 3].Value2, "").ToString();
                                drMOC["MOCDescription"] = GetValueIfNull(mocReviewSheet.Cells[i, 4].Value2, "").ToString();

                                dtMOCReviewPdf.Rows.Add(drMOC);
                                }
                            }
                        }
                    catch
                        {
                        }

                    // Starting at 2 means the first data row takes the else branch and gets white,
                    // the second gets the pale (247, 249, 242) shade, and so on alternately.
                    int rowCount = 2;
                    foreach (DataRow dtRow in dtMOCReviewPdf.Rows)
                        {
                        // Pumps the Windows Forms message queue on each row so the UI stays
                        // responsive during a long loop.
                        System.Windows.Forms.Application.DoEvents();

                        if (rowCount == 1)
                            {
                            rowCount = 2;
                            greenColor = new iTextSharp.text.BaseColor(247, 249, 242);
                            }
                        else
                            {
                            rowCount = 1;
                            greenColor = new iTextSharp.text.BaseColor(255, 255, 255);
                            }

                        // Each column's text goes through _contentSelectorNormal.Process, and one
                        // local is reused for all four cells of a row before each is added in
                        // column order.
                        PdfPCell cellMOCNumber = new PdfPCell(_contentSelectorNormal.Process(dtRow["MOCNumber"].ToString()));
                        cellMOCNumber.HorizontalAlignment = Element.ALIGN_LEFT;
                        cellMOCNumber.BackgroundColor = greenColor;
                        cellMOCNumber.VerticalAlignment = Element.ALIGN_TOP;
                        cellMOCNumber.FixedHeight = 30.0f;
                        mocReviewTableSummary.AddCell(cellMOCNumber);

                        cellMOCNumber = new PdfPCell(_contentSelectorNormal.Process(dtRow["MOCDate"].ToString()));
                        cellMrMOCDate.FixedHeight = 30.0f;
                        cellMOCNumber.BackgroundColor = greenColor;
                        cellMOCNumber.HorizontalAlignment = Element.ALIGN_CENTER;
                        cellMrMOCDate.VerticalAlignment = Element.ALIGN_TOP;
                        mocReviewTableSummary.AddCell(cellMOCNumber);

                        cellMOCNumber = new PdfPCell(_contentSelectorNormal.Process(dtRow["MOCUnit"].ToString()));
                        cellMrMOCUnit.FixedHeight = 30.0f;
                        cellMOCNumber.BackgroundColor = greenColor;
                        cellMOCNumber.HorizontalAlignment = Element.ALIGN_LEFT;
                        cellMrMOCUnit.VerticalAlignment = Element.ALIGN_TOP;
                        mocReviewTableSummary.AddCell(cellMOCNumber);

                        cellMOCNumber = new PdfPCell(_contentSelectorNormal.Process(dtRow["MOCDescription"].ToString()));
                        cellMrMOCDescription.FixedHeight = 30.0f;
                        cellMOCNumber.BackgroundColor = greenColor;
                        cellMOCNumber.HorizontalAlignment = Element.ALIGN_LEFT;
                        cellMrMOCDescription.VerticalAlignment = Element.ALIGN_TOP;
                        mocReviewTableSummary.AddCell(cellMOCNumber);
                        }

                    // The paragraph adds 15 points of space above the titled block.
                    Paragraph pMocReview = new Paragraph();
                    pMocReview.SpacingBefore = 15.0f;

                    PdfPTable pMocReviewTable = new PdfPTable(1);
                    pMocReviewTable.WidthPercentage = 100;

                    // The title cell uses _color and _titleSelectorBold, unlike the summary's
                    // header row.
                    PdfPCell pMocReviewTableTitle = new PdfPCell(_titleSelectorBold.Process("MOC Review"));
                    pMocReviewTableTitle.BackgroundColor = _color;
                    pMocReviewTableTitle.FixedHeight = 30.0f;
                    pMocReviewTableTitle.HorizontalAlignment = Element.ALIGN_CENTER;
                    pMocReviewTableTitle.VerticalAlignment = Element.ALIGN_MIDDLE;
                    pMocReviewTable.AddCell(pMocReviewTableTitle);

                    // A borderless cell holds the whole summary table so it sits directly under
                    // the title inside the outer one-column table.
                    PdfPCell pMocReviewTableValue = new PdfPCell();

                    pMocReviewTableValue.Border = 0;
                    pMocReviewTableValue.AddElement(mocReviewTableSummary);

                    pMocReviewTable.AddCell(pMocReviewTableValue);
                    pMocReview.Add(pMocReviewTable);

                    // With at least one row the content is written; with none the partly built
                    // file is closed and removed, so no empty MOC Review PDF is left on disk.
                    if (dtMOCReviewPdf.Rows.Count > 0)
                        {
                        _pdfDoc.Add(pMocReview);

                        // The document and stream must be closed before GetPdfPages reads the
                        // file, so the page count reflects the finished PDF.
                        _pdfDoc.Close();
                        _fsMOCReview.Close();

                        mocReviewPages = GetPdfPages(_reportOptions.mocReviewPdf);
                        }

                    else
                        {
                        _fsMOCReview.Close();
                        // Closing the stream first releases the file handle so the delete can
                        // succeed.
                        System.IO.File.Delete(_reportOptions.mocReviewPdf);
                        }
                    }
                }
            }
        }
    }
