/*
 * Builds the separate PDF files for report sections in the study's temp folder: project scope and
 * notes, a past incident table, and appendices, each made of a generated cover page followed by
 * the user's file. The description and incident builders write through the shared static `_pdfDoc`
 * and `_writer` fields that `CreatePdfDoc` fills. Each builder returns a `ReportSection` holding
 * the file path and a translated section title, and an empty path marks a failure that was caught.
 * Appendices build up in one file: for every entry, the current Appendices.pdf is read back, then
 * a fresh cover page and the entry's content are added, and the result is written over the file.
 * `MergePDFs` joins PDF byte arrays, and `convertImagetoPDF` turns an image into a one-page PDF so
 * that non-PDF appendices can be merged the same way.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;
using iTextSharp.text;
using iTextSharp.text.pdf;
using PHAReportGenerator.Properties;
using calnoVio.PHAGlobal.HelperClasses;
using calnoVio.PHAGlobal.Abstraction;
using calnoVio.PHAGlobal;
using System.Text;
using Paragraph = iTextSharp.text.Paragraph;
using calnoVio.PHAGlobal.Classes;


namespace calnoVio.PHAGlobal
{
    public static partial class Reporter
    {

        internal static void AddAppendix(DataGridViewRow row, int order)
        {
        }



        /// <summary>
        /// Reads `Scope` and `Notes` from the first row of the `ProjectDesc` table. For each one
        /// that is not empty, it writes a shaded heading and a blank 30pt spacer row, then the
        /// text. Only the path from a run that ends without an exception is returned. Otherwise
        /// `PDFFilename` is empty and the section title is kept.
        /// </summary>
        private static ReportSection CreateProjectDescription()
        {
            try
            {
                // The file name is fixed and `FileMode.Create` truncates it, so each call replaces
                // the previous Project Scope.pdf.
                string filename = Path.Combine(GlobalClasses.CurrentStudy.tempFolder, "Project Scope.pdf");

                using (var fs = new FileStream(filename, FileMode.Create))
                {
                    // Fills the shared `_pdfDoc` and `_writer` fields by reference for this
                    // stream, and all later drawing in this method goes through `_pdfDoc`.
                    CreatePdfDoc(ref _pdfDoc, ref _writer, fs, 850, 1100);
                    float PageWidth = _pdfDoc.PageSize.Width;
                    float PageHeight = _pdfDoc.PageSize.Height;

                    try
                    {
                        DataTable projectDescTable = GlobalClasses.CurrentStudy.VariablesData.Tables["ProjectDesc"];
                        // `GetValueIfNull` turns a DB null into "", so a missing value skips its
                        // block below. An empty `ProjectDesc` table makes `Rows[0]` throw, which
                        // the inner catch turns into an empty path.
                        string scope = GetValueIfNull(projectDescTable.Rows[0]["Scope"], "").ToString();
                        string notes = GetValueIfNull(projectDescTable.Rows[0]["Notes"], "").ToString();

                        if (scope.Length > 0)
                        {
                            // Page size and margins are set before `NewPage` because they only
                            // apply to pages started after they are set. The margins are 25pt left
                            // and right and 50pt top and bottom.
                            _pdfDoc.SetPageSize(new Rectangle(850, 1100));
                            _pdfDoc.SetMargins(25.00F, 25.00F, 50.00F, 50.00F);
                            _pdfDoc.NewPage();

                            Paragraph scopeParagraph = new Paragraph
                            {
                                SpacingBefore = 15.0F
                            };
                            PdfPTable scopeTable = new PdfPTable(1);
                            scopeTable.WidthPercentage = 100;
                            // The heading text comes from the resource key
                            // `frmProjectDescription`. `CreateSelector` sets the 11pt font for it,
                            // and the cell takes the shared `_color` fill and is centred both ways
                            // in a 30pt-high band.
                            PdfPCell scopeCell = new PdfPCell(CreateSelector(FontFactory.GetFont(ApplicationFont, 11, 0, iTextSharp.text.BaseColor.Black)).Process(Translation.rm.GetString("frmProjectDescription")))
                            {
                                Border = 0,
                                FixedHeight = 30,
                                BackgroundColor = _color,
                                HorizontalAlignment = Element.ALIGN_CENTER,
                                VerticalAlignment = PdfPCell.ALIGN_MIDDLE
                            };
                            scopeTable.AddCell(scopeCell);
                            // A borderless, empty 30pt cell forms the second row of the one-column
                            // table, which leaves a gap between the heading band and the text.
                            scopeCell = new PdfPCell(new Phrase(""))
                            {
                                FixedHeight = 30,
                                Border = 0
                            };
                            scopeTable.AddCell(scopeCell);
                            scopeParagraph.Add(scopeTable);

                            // `_contentSelectorNormal` turns the raw scope string into a `Phrase`
                            // in the normal body font, so it sits under the heading table in the
                            // same paragraph.
                            Phrase scopePhrase = _contentSelectorNormal.Process(scope);
                            scopeParagraph.Add(scopePhrase);
                            _pdfDoc.Add(scopeParagraph);
                        }

                        if (notes.Length > 0)
                        {
                            // A new page is opened here only when the scope block did not already
                            // open one, so notes that follow a scope stay in the same flow.
                            if (scope.Length == 0)
                            {
                                _pdfDoc.SetPageSize(new Rectangle(850, 1100));
                                _pdfDoc.SetMargins(25.00F, 25.00F, 50.00F, 50.00F);
                                _pdfDoc.NewPage();
                            }

                            // Notes use a `SpacingBefore` of 1 instead of the 15 used for scope,
                            // so they sit tight under any scope text.
                            Paragraph notesParagraph = new Paragraph
                            {
                                SpacingBefore = 1.0F
                            };
                            PdfPTable notesTable = new PdfPTable(1);
                            notesTable.WidthPercentage = 100;
                            PdfPCell notesCell = new PdfPCell(CreateSelector(FontFactory.GetFont(ApplicationFont, 11, 0, iTextSharp.text.BaseColor.Black)).Process(Translation.rm.GetString("pgNotes")))
                            {
                                Border = 0,
                                FixedHeight = 30,
                                BackgroundColor = _color,
                                HorizontalAlignment = Element.ALIGN_CENTER,
                                VerticalAlignment = PdfPCell.ALIGN_MIDDLE
                            };
                            notesTable.AddCell(notesCell);
                            notesCell = new PdfPCell(new Phrase(""))
                            {
                                FixedHeight = 30,
                                Border = 0
                            };
                            notesTable.AddCell(notesCell);
                            notesParagraph.Add(notesTable);

                            Phrase notesPhrase = _contentSelectorNormal.Process(notes);
                            notesParagraph.Add(notesPhrase);
                            _pdfDoc.Add(notesParagraph);
                        }

                        // Closing `_pdfDoc` finishes the PDF before the stream is closed. The
                        // `using` block disposes `fs` again afterwards.
                        _pdfDoc.Close();
                        fs.Close();
                    }
                    catch (Exception ex)
                    {
                        // A failure while building the content reports an empty path. A failure
                        // while opening the file is caught by the outer catch, which returns the
                        // same result.
                        return new ReportSection { PDFFilename = "", Section = Translation.GetString("chkProjectDescription") };
                    }
                }

                return new ReportSection { PDFFilename = filename, Section = Translation.GetString("chkProjectDescription") };
            }
            catch (Exception ex)
            {
                return new ReportSection { PDFFilename = "", Section = Translation.GetString("chkProjectDescription") };
            }
        }

        /// <summary>
        /// Builds a four-column past incident table from the `PIReview` rows, under a shaded
        /// `chkPI` heading. If no row has any content, the file is closed and deleted instead of
        /// being written.
        /// </summary>
        private static ReportSection CreatePIReview()
        {
            try
            {
                string filename = Path.Combine(GlobalClasses.CurrentStudy.tempFolder, "Past Incident.pdf");

                using (var fs = new FileStream(filename, FileMode.Create))
                {
                    CreatePdfDoc(ref _pdfDoc, ref _writer, fs, 850, 1100);
                    float PageWidth = _pdfDoc.PageSize.Width;
                    float PageHeight = _pdfDoc.PageSize.Height;

                    // add page view for past incident review
                    _pdfDoc.SetPageSize(new Rectangle(850, 1100));
                    _pdfDoc.SetMargins(25.00F, 25.00F, 50.00F, 50.00F);
                    // As in the project description, size and margins must be set before `NewPage`
                    // to take effect on this page.
                    _pdfDoc.NewPage();


                    PdfPTable projectTable = new PdfPTable(4);
                    projectTable.WidthPercentage = 100;
                    // `HeaderRows = 1` repeats the column header row at the top of every page the
                    // table spans.
                    projectTable.HeaderRows = 1;
                    // The widths are relative. With 10 + 10 + 20 + 60 = 100, the description
                    // column gets 60% of the table width and incident and date get 10% each.
                    int[] widths = new[] { 10, 10, 20, 60 };
                    projectTable.SetWidths(widths);

                    //Fields
                    Font headerFontSelector = FontFactory.GetFont(ApplicationFont, 11, 1, iTextSharp.text.BaseColor.Black);
                    // Column headers use the product colour from `PrinterHelper`. The outer
                    // heading further down uses the shared `_color` field instead.
                    iTextSharp.text.BaseColor _coloro = PrinterHelper.GetProductColor();

                    PdfPCell c1 = new PdfPCell(new Phrase(Translation.GetString("colIncident"), headerFontSelector))
                    {
                        FixedHeight = 30,
                        BackgroundColor = _coloro,
                        VerticalAlignment = PdfPCell.ALIGN_MIDDLE,
                        HorizontalAlignment = PdfPCell.ALIGN_CENTER
                    };

                    projectTable.AddCell(c1);
                    c1 = new PdfPCell(new Phrase(Translation.GetString("lblDate"), headerFontSelector))
                    {
                        FixedHeight = 30,
                        BackgroundColor = _coloro,
                        VerticalAlignment = PdfPCell.ALIGN_MIDDLE,
                        HorizontalAlignment = PdfPCell.ALIGN_CENTER
                    };
                    projectTable.AddCell(c1);
                    c1 = new PdfPCell(new Phrase(Translation.GetString("lblUnit"), headerFontSelector))
                    {
                        FixedHeight = 30,
                        BackgroundColor = _coloro,
                        VerticalAlignment = PdfPCell.ALIGN_MIDDLE,
                        HorizontalAlignment = PdfPCell.ALIGN_LEFT
                    };
                    projectTable.AddCell(c1);
                    c1 = new PdfPCell(new Phrase(Translation.GetString("colDescription"), headerFontSelector))
                    {
                        FixedHeight = 30,
                        BackgroundColor = _coloro,
                        VerticalAlignment = PdfPCell.ALIGN_MIDDLE,
                        HorizontalAlignment = PdfPCell.ALIGN_LEFT
                    };
                    projectTable.AddCell(c1);

                    // Staging table of plain strings. It collects only the source rows that have
                    // content, and its row count decides later whether anything is written.
                    DataTable table = new DataTable();
                    table.Columns.Add("Incident#");
                    table.Columns.Add("Date");
                    table.Columns.Add("Unit");
                    table.Columns.Add("Description");

                    foreach (DataRow piDataRow in GlobalClasses.CurrentStudy.VariablesData.Tables["PIReview"].Rows)
                    {
                        // `ToString` on a DB null gives "", so a null field counts as empty. A row
                        // is kept if any one of the four fields has text. Fully blank rows, such
                        // as unused grid lines, are dropped.
                        if (GetValueIfNull(piDataRow["Incident#"].ToString(), "").ToString() != "" ||
                            GetValueIfNull(piDataRow["Date"].ToString(), "").ToString() != "" ||
                            GetValueIfNull(piDataRow["Unit"].ToString(), "").ToString() != "" ||
                            GetValueIfNull(piDataRow["Description"].ToString(), "").ToString() != "")
                        {
                            DataRow dr = table.NewRow();
                            dr["Incident#"] = GetValueIfNull(piDataRow["Incident#"].ToString(), "").ToString();
                            dr["Date"] = GetValueIfNull(piDataRow["Date"].ToString(), "").ToString();
                            dr["Unit"] = GetValueIfNull(piDataRow["Unit"].ToString(), "").ToString();
                            dr["Description"] = GetValueIfNull(piDataRow["Description"].ToString(), "").ToString();
                            table.Rows.Add(dr);
                        }
                    }

                    // `cnt` starts at 2, so the first data row takes the else branch and is white.
                    // After that the colours alternate: rows 1, 3, 5 are white and rows 2, 4 get
                    // the light tint (247, 249, 242).
                    int cnt = 2;

                    foreach (DataRow dr in table.Rows)
                    {
                        // `DoEvents` lets the WinForms UI process messages while a long list of
                        // incidents is laid out.
                        Application.DoEvents();
                        if (cnt == 1)
                        {
                            cnt = 2;
                            _coloro = new iTextSharp.text.BaseColor(247, 249, 242);
                        }
                        else
                        {
                            cnt = 1;
                            _coloro = new iTextSharp.text.BaseColor(255, 255, 255);
                        }

                        // Only the incident cell has a fixed 30pt height and top alignment. The
                        // other three cells set no height, so their content, mostly the
                        // description, decides how tall the row grows.
                        c1 = new PdfPCell(_contentSelectorNormal.Process(dr["Incident#"].ToString()))
                        {
                            HorizontalAlignment = PdfPCell.ALIGN_LEFT,
                            BackgroundColor = _coloro,
                            VerticalAlignment = PdfPCell.ALIGN_TOP,
                            FixedHeight = 30
                        };
                        projectTable.AddCell(c1);

                        c1 = new PdfPCell(_contentSelectorNormal.Process(dr["Date"].ToString()))
                        {
                            BackgroundColor = _coloro,
                            HorizontalAlignment = PdfPCell.ALIGN_CENTER
                        };
                        projectTable.AddCell(c1);

                        c1 = new PdfPCell(_contentSelectorNormal.Process(dr["Unit"].ToString()))
                        {
                            BackgroundColor = _coloro,
                            HorizontalAlignment = PdfPCell.ALIGN_LEFT
                        };
                        projectTable.AddCell(c1);

                        c1 = new PdfPCell(_contentSelectorNormal.Process(dr["Description"].ToString()))
                        {
                            BackgroundColor = _coloro,
                            HorizontalAlignment = PdfPCell.ALIGN_LEFT
                        };

                        projectTable.AddCell(c1);


                    }

                    Paragraph paragraph = new Paragraph
                    {
                        SpacingBefore = 15.0F
                    };
                    PdfPTable outerTable = new PdfPTable(1);
                    outerTable.WidthPercentage = 100;
                    // Outer heading band: the translated `chkPI` text in the 11pt selector font,
                    // centred on the shared `_color` fill, with no border.
                    PdfPCell cell1_outer = new PdfPCell(CreateSelector(FontFactory.GetFont(ApplicationFont, 11, 0, iTextSharp.text.BaseColor.Black)).Process(Translation.rm.GetString("chkPI")))
                    {
                        BackgroundColor = _color,
                        Border = 0,
                        FixedHeight = 30,
                        HorizontalAlignment = Element.ALIGN_CENTER,
                        VerticalAlignment = PdfPCell.ALIGN_MIDDLE
                    };
                    outerTable.AddCell(cell1_outer);

                    // The incident table is nested in a borderless cell of the one-column outer
                    // table, so the heading and the table are laid out as a single element.
                    PdfPCell cell2_outer = new PdfPCell();
                    cell2_outer.Border = 0;
                    cell2_outer.AddElement(projectTable);

                    outerTable.AddCell(cell2_outer);

                    paragraph.Add(outerTable);

                    // The paragraph is added and the document closed only when at least one row
                    // survived the filter.
                    if (table.Rows.Count > 0)
                    {
                        _pdfDoc.Add(paragraph);

                        _pdfDoc.Close();
                        fs.Close();
                    }
                    else
                    {
                        // The stream is closed before the delete because Windows will not delete a
                        // file that is still open for writing.
                        fs.Close();
                        File.Delete(filename);
                    }
                }

                return new ReportSection { PDFFilename = filename, Section = Translation.GetString("chkPI") };
            }
            catch (Exception ex)
            {
                return new ReportSection { PDFFilename = "", Section = Translation.GetString("chkPI") };
            }
        }

        /// <summary>
        /// For each appendix, collects the current Appendices.pdf, a new cover page and the
        /// appendix content as byte arrays. It joins them with `MergePDFs` and writes the result
        /// over Appendices.pdf. An exception on one appendix is swallowed, so the loop goes on with
        /// the next one.
        /// </summary>
        private static ReportSection xCreateAppendices()
        {
            string filename = Path.Combine(GlobalClasses.CurrentStudy.tempFolder, "Appendices.pdf");
            foreach (Appendix userAppendix in options.AppendicesList)
            {
                try
                {
                    string fname = userAppendix.Filename;

                    using (MemoryStream ms = new MemoryStream())
                    {
                        Document document = new Document();
                        PdfCopy copy = new PdfCopy(document, ms);
                        document.Open();

                        string userCoverPageFname = AddUserDefinedFileCoverPage(userAppendix);

                        if (Path.GetExtension(userAppendix.Filename).ToLower() != ".pdf")
                        {
                            // A file without a .pdf extension is treated as an image and replaced
                            // by the path of its one-page PDF conversion.
                            fname = convertImagetoPDF(fname, userAppendix.FitImage);
                        }

                        List<byte[]> li = new List<byte[]>();

                        // Order matters: the pages built so far come first, then this appendix's
                        // cover, then its content. Each appendix therefore appears after the
                        // earlier ones, led by its own cover. A path is used only if it is
                        // non-empty, exists on disk and ends in .pdf.
                        foreach (string filenamesa in new[] { filename, userCoverPageFname, fname })
                        {
                            if (filenamesa != "" && File.Exists(filenamesa) && Path.GetExtension(filenamesa).ToLower() == ".pdf")
                            {
                                li.Add(File.ReadAllBytes(filenamesa));
                            }
                        }


                        // With a single existing file, `MergePDFs` returns it unchanged. With none
                        // it returns null, and `WriteAllBytes` then throws, which the catch below
                        // absorbs.
                        byte[] bytes = MergePDFs(li);
                        File.WriteAllBytes(filename, bytes);
                    }
                }
                catch (Exception ex)
                {
                }
            }

            return new ReportSection { PDFFilename = filename, Section = Translation.GetString("chkAppendices") };
        }

        /// <summary>
        /// Same build-up as the byte-array variant, but pages are copied straight into an in-memory
        /// `PdfCopy` document. Appendices.pdf is rewritten once per appendix with the old pages,
        /// the cover and the content, in that order.
        /// </summary>
        private static ReportSection CreateAppendices()
        {
            string filename = Path.Combine(GlobalClasses.CurrentStudy.tempFolder, "Appendices.pdf");


            foreach (Appendix userAppendix in options.AppendicesList)
            {
                try
                {
                    string fname = userAppendix.Filename;

                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        int n = 1;
                        Document document = new Document();
                        PdfCopy copy = new PdfCopy(document, memoryStream);
                        document.Open();
                        // The cover goes to the fixed file AppendixCover.pdf, which is overwritten
                        // for every appendix before it is read in the loop below.
                        string userCoverPageFname = AddUserDefinedFileCoverPage(userAppendix);

                        if (Path.GetExtension(userAppendix.Filename).ToLower() != ".pdf")
                        {
                            // `convertImagetoPDF` always writes to the same Output.pdf, so each
                            // image appendix reuses that file.
                            fname = convertImagetoPDF(fname, userAppendix.FitImage);
                        }

                        // Appendices.pdf is read here while the new version is still only in
                        // memory. The file is not rewritten until after `document.Close`, so
                        // reading the old pages first is what carries them forward.
                        foreach (string filenamesa in new[] { filename, userCoverPageFname, fname })
                        {
                            if (filenamesa != "" && File.Exists(filenamesa) && Path.GetExtension(filenamesa).ToLower() == ".pdf")
                            {

                                PdfReader reader = new PdfReader(filenamesa);
                                int pageNumber = reader.NumberOfPages;
                                n = n + reader.NumberOfPages;
                                // iText numbers pages from 1, so the loop runs from 1 to
                                // `NumberOfPages` inclusive.
                                for (int i = 1; i <= pageNumber; i++)
                                {
                                    PdfImportedPage page = copy.GetImportedPage(reader, i);
                                    copy.AddPage(page);
                                }
                            }
                        }

                        // Closing the document writes the PDF trailer into `memoryStream`.
                        // `MemoryStream.ToArray` still works after the stream has been closed, so
                        // the bytes can be taken afterwards.
                        document.Close();
                        File.WriteAllBytes(filename, memoryStream.ToArray());
                    }
                }
                catch (Exception ex)
                {
                }
            }

            // The path is returned after the loop whatever happened to each individual appendix.
            return new ReportSection { PDFFilename = filename, Section = Translation.GetString("chkAppendices") };
        }

        /// <summary>
        /// Joins the pages of every input PDF, in list order, into one PDF using `PdfSmartCopy`,
        /// which can share identical resources between the copied pages. One input is returned as
        /// is and an empty list gives null. An exception during copying is swallowed, and the
        /// method returns whatever bytes `ms` holds at that point.
        /// </summary>
        public static byte[] MergePDFs(List<byte[]> pdfFiles)
        {
            if (pdfFiles.Count > 1)
            {
                PdfReader _pdfReader;
                Document _doc;
                PdfWriter pdfWrt;

                using (MemoryStream ms = new MemoryStream())
                {
                    try
                    {
                        _pdfReader = new PdfReader(pdfFiles[0]);
                        _doc = new Document();
                        pdfWrt = new PdfSmartCopy(_doc, ms);
                        _doc.Open();

                        for (int k = 0; k < pdfFiles.Count; k++)
                        {
                            _pdfReader = new PdfReader(pdfFiles[k]);

                            // Page numbers are 1-based, so `i` runs from 1 up to and including
                            // `NumberOfPages`.
                            for (int i = 1; i < (_pdfReader.NumberOfPages + 1); i++)
                            {
                                ((PdfCopy)pdfWrt).AddPage(((PdfCopy)pdfWrt).GetImportedPage(_pdfReader, i));
                            }


                            // `FreeReader` writes out and releases what the copy holds for this
                            // reader once all its pages are added, which keeps memory down when
                            // merging many files.
                            pdfWrt.FreeReader(_pdfReader);



                        }

                        _pdfReader.Close();
                        // Closing the writer completes the merged PDF inside `ms` before its bytes
                        // are taken below.
                        pdfWrt.Close();
                        _doc.Close();
                    }
                    catch (Exception ex)
                    {
                    }

                    // `ToArray` returns the buffer contents even though the writer may already
                    // have closed `ms`.
                    return ms.ToArray();
                }
            }

            return pdfFiles.Count == 1 ? pdfFiles[0] : null;
        }

        /// <summary>
        /// Renders one image onto a Letter page with 20pt margins and writes it to Output.pdf in
        /// the temp folder, replacing that file each time. The path is returned even if loading or
        /// writing failed and was swallowed, so callers rely on their own `File.Exists` and
        /// extension checks.
        /// </summary>
        private static string convertImagetoPDF(string sourceImage, bool fitImageToPage)
        {
            var doc = new Document(PageSize.Letter, 20f, 20f, 20f, 20f);

            string outputPdfPath = Path.Combine(GlobalClasses.CurrentStudy.tempFolder, "Output.pdf");

            try
            {
                var writer = PdfWriter.GetInstance(doc, new FileStream(outputPdfPath, FileMode.Create, FileAccess.Write, FileShare.Read));
                doc.Open();
                doc.NewPage();
                // The image is loaded with System.Drawing so `PrinterHelper.ImageBytes` can turn
                // it into bytes that iText can read.
                System.Drawing.Image image_FromDisk = System.Drawing.Image.FromFile(sourceImage);

                var format = image_FromDisk.PixelFormat == System.Drawing.Imaging.PixelFormat.Format1bppIndexed ||
                    image_FromDisk.PixelFormat == System.Drawing.Imaging.PixelFormat.Format4bppIndexed ||
                    image_FromDisk.PixelFormat == System.Drawing.Imaging.PixelFormat.Format8bppIndexed ? System.Drawing.Imaging.ImageFormat.Tiff : System.Drawing.Imaging.ImageFormat.Jpeg;

                var image = Image.GetInstance(PrinterHelper.ImageBytes(image_FromDisk));
                image.Alignment = Element.ALIGN_CENTER;
                if (fitImageToPage)
                {
                    // `ScaleToFit` keeps the aspect ratio. A Letter page is 612×792pt, so the box
                    // is 602×782. For a 1200×800 image the factor is min(602/1200, 782/800) ≈
                    // 0.502, giving about 602×401. When fitting is off, the image keeps its
                    // natural size.
                    image.ScaleToFit(doc.PageSize.Width - 10, doc.PageSize.Height - 10);
                }

                doc.Add(image);
                doc.Close();
            }
            catch (Exception ex)
            {
            }

            return outputPdfPath;
        }

        /// <summary>
        /// Writes a single 850×1100pt cover page for one appendix to AppendixCover.pdf and returns
        /// that path. The page has a full-page background image, a logo, the product heading, the
        /// appendix title and a label, plus a logo near the bottom. Exceptions are swallowed and
        /// the path is still returned.
        /// </summary>
        private static string AddUserDefinedFileCoverPage(Appendix a)
        {
            // The label is the subtitle. Only when both subtitle and title are empty is it
            // replaced by the translated generic "appendix" text. A title with no subtitle leaves
            // the label empty.
            string appendixLabel = a.Subtitle;
            if (a.Subtitle == "" && a.Title == "")
            {
                appendixLabel = Translation.rm.GetString("appendix");
            }

            string cover = Path.Combine(GlobalClasses.CurrentStudy.tempFolder, "AppendixCover.pdf");
            try
            {
                iTextSharp.text.Document docCover = new iTextSharp.text.Document(new iTextSharp.text.Rectangle(850, 1100));
                using (FileStream fs = new FileStream(cover, FileMode.Create))
                {
                    // Replaces the shared static `_writer` field with this cover's writer, so
                    // `_writer` refers to the cover writer after this call.
                    _writer = PdfWriter.GetInstance(docCover, fs);
                    docCover.Open();
                    docCover.SetPageSize(new Rectangle(850, 1100));
                    // iText takes margins as left, right, top, bottom, so the page has no side or
                    // top margin and 30pt at the bottom.
                    docCover.SetMargins(0, 0, 0, 30);
                    docCover.NewPage();

                    Paragraph paragraph = new Paragraph();

                    // `ExtendLastRow` stretches the final row of the table down to the bottom of
                    // the page.
                    PdfPTable table = new PdfPTable(4)
                    {
                        ExtendLastRow = true
                    };
                    // The relative widths 3 + 10 + 27 + 60 = 100 give the four columns 3%, 10%,
                    // 27% and 60% of the page width.
                    int[] widths = new[] { 3, 10, 27, 60 };
                    table.SetWidths(widths);
                    table.WidthPercentage = 100;

                    //bg
                    Resources.PSMPro_MidCover.Save(GlobalClasses.CurrentStudy.tempFolder + "cover.png");


                    // The path is built by plain concatenation, so cover.png only lands inside the
                    // temp folder when `tempFolder` ends with a directory separator.
                    Image img = Image.GetInstance(GlobalClasses.CurrentStudy.tempFolder + "cover.png");
                    img.ScaleToFit(850f, 1100);
                    // `UNDERLYING` draws the image behind the text. Scaling it to fit 850×1100
                    // makes it fill the whole cover page.
                    img.Alignment = Image.UNDERLYING;
                    docCover.Add(img);

                    paragraph = new Paragraph();
                    PdfPCell c1 = new PdfPCell
                    {
                        FixedHeight = 65,
                        Border = 0
                    };
                    // Cells fill the four columns left to right, and a row ends once its spans add
                    // up to four. Here 65pt (1) + blank (2) + 88pt (1) completes the first row,
                    // and the repeated 88pt cell starts the second.
                    table.AddCell(c1);

                    c1 = new PdfPCell
                    {
                        Border = 0,
                        Colspan = 2
                    };
                    table.AddCell(c1);
                    c1 = new PdfPCell
                    {
                        Border = 0,
                        FixedHeight = 88
                    };

                    table.AddCell(c1);
                    table.AddCell(c1);
                    c1 = new PdfPCell
                    {
                        Border = 0
                    };
                    if (string.IsNullOrEmpty(options.Coverpageoptions.customLogoPath))
                    {
                        c1.Colspan = 1;
                    }
                    Image appLogo = Image.GetInstance(PrinterHelper.ImageBytes(Resources.AppLogoImage));
                    appLogo.ScaleToFit(88, 88);
                    // The built-in app logo is scaled to fit within 88×88pt, keeping its aspect
                    // ratio, and fills the second cell of row two.
                    c1.AddElement(appLogo);
                    table.AddCell(c1);

                    if (!string.IsNullOrEmpty(options.Coverpageoptions.customLogoPath))
                    {
                        c1 = new PdfPCell
                        {
                            Border = 0,
                            PaddingLeft = 15
                        };
                        c1.VerticalAlignment = Element.ALIGN_MIDDLE;
                        c1.HorizontalAlignment = Element.ALIGN_CENTER;
                        var customLogo = Image.GetInstance(options.Coverpageoptions.customLogoPath);
                        var logoHeight = customLogo.Height;

                        var logoWidth = customLogo.Width;
                        // Scales the custom logo to a height of 70pt while keeping its ratio. For
                        // a 280×140 logo the factor is 70/140 = 0.5, giving 140×70. The division
                        // is done in float because `Image.Height` is a float.
                        var logoScale = 70 / logoHeight;
                        logoHeight = logoHeight * logoScale;
                        logoWidth = logoWidth * logoScale;
                        customLogo.ScaleToFit(logoWidth, logoHeight);
                        c1.AddElement(customLogo);
                    }
                    iTextSharp.text.BaseColor _coloro = PrinterHelper.GetProductColor();
                    Font headerFontSelector = FontFactory.GetFont(ApplicationFont, 38, 1, _coloro);


                    c1 = new PdfPCell
                    {
                        Border = 0,
                        FixedHeight = 90
                    };

                    c1 = new PdfPCell
                    {
                        FixedHeight = 90,
                        Border = 0,
                        Colspan = 2,
                        PaddingTop = 0,
                        VerticalAlignment = Element.ALIGN_TOP
                    };
                    Chunk c;
                    c = new Chunk(" " + Application.ProductName, headerFontSelector);

                    // The heading is made of chunks in iText style codes: bold (1) for the first
                    // part, normal (0) for the next and italic (2) for the last, all 38pt in the
                    // product colour.
                    c = new Chunk("  PSM", headerFontSelector);
                    Phrase p = new Phrase(c);

                    headerFontSelector = FontFactory.GetFont(ApplicationFont, 38, 0, _coloro);

                    c = new Chunk("Pro\u2122 ", headerFontSelector);
                    p.Add(c);

                    headerFontSelector = FontFactory.GetFont(ApplicationFont, 38, 2, _coloro);
                    Chunk c1head = new Chunk("Report", headerFontSelector);
                    p.Add(c1head);

                    // This two-column cell completes row two after the 88pt spacer and the app
                    // logo cell. It holds the heading and, below it, the black 17pt bold
                    // "appendix" line.
                    c1.AddElement(p);

                    _coloro = new iTextSharp.text.BaseColor(0, 0, 0);
                    headerFontSelector = FontFactory.GetFont(ApplicationFont, 17, 1, _coloro);
                    c1head = new Chunk("  " + Translation.rm.GetString("appendix"), headerFontSelector);

                    p = new Phrase(c1head);
                    c1.AddElement(p);

                    table.AddCell(c1);

                    c1 = new PdfPCell
                    {
                        Border = 0,
                        FixedHeight = 350
                    };
                    // Row three is a 350pt spacer, a two-column 150pt blank and one empty cell,
                    // which pushes the title further down the page.
                    table.AddCell(c1);

                    c1 = new PdfPCell(new Phrase(" "))
                    {
                        Border = 0,
                        Colspan = 2,
                        FixedHeight = 150

                    };
                    table.AddCell(c1);


                    PdfPCell emptyCell = new PdfPCell
                    {
                        Border = 0
                    };
                    table.AddCell(emptyCell);
                    headerFontSelector = FontFactory.GetFont(ApplicationFont, 20, 0, iTextSharp.text.BaseColor.Black);
                    // The title is right-aligned in a two-column cell with 195pt of left padding,
                    // which keeps it in the right part of the page. The two empty cells added
                    // first take columns one and two of that row.
                    c1 = new PdfPCell(new Phrase(a.Title, headerFontSelector))
                    {
                        HorizontalAlignment = PdfPCell.ALIGN_RIGHT,
                        Border = 0,
                        Padding = 1,
                        Colspan = 2,
                        PaddingRight = 30,
                        PaddingLeft = 195
                    };
                    table.AddCell(emptyCell);
                    table.AddCell(emptyCell);
                    table.AddCell(c1);

                    c1 = new PdfPCell
                    {
                        Border = 0,
                        FixedHeight = 150
                    };
                    // Three 150pt blank cells take the first three columns, so the label below
                    // lands in the last, widest column, right-aligned.
                    table.AddCell(c1);
                    table.AddCell(c1);
                    table.AddCell(c1);


                    headerFontSelector = FontFactory.GetFont(ApplicationFont, 18, 0, iTextSharp.text.BaseColor.Black);
                    c1 = new PdfPCell(new Phrase(appendixLabel, headerFontSelector))
                    {
                        HorizontalAlignment = PdfPCell.ALIGN_RIGHT,
                        Border = 0,
                        Colspan = 1,
                        Padding = 1,
                        PaddingRight = 30,
                        FixedHeight = 150
                    };
                    table.AddCell(c1);


                    c1 = new PdfPCell
                    {
                        Border = 0
                    };
                    table.AddCell(c1);

                    headerFontSelector = FontFactory.GetFont(ApplicationFont, 18, 0, iTextSharp.text.BaseColor.Black);
                    Image logoImage;
                    // Uses the custom logo when a path is set and the built-in logo otherwise,
                    // then fits it inside 60×123pt, keeping its ratio.
                    if (string.IsNullOrEmpty(options.Coverpageoptions.customLogoPath))
                    {
                        logoImage = Image.GetInstance(PrinterHelper.ImageBytes(Resources.calnoVioLogo));
                    }
                    else
                    {
                        logoImage = Image.GetInstance(options.Coverpageoptions.customLogoPath);
                    }
                    logoImage.ScaleToFit(60, 123);
                    c1 = new PdfPCell(logoImage)
                    {
                        HorizontalAlignment = PdfPCell.ALIGN_RIGHT,
                        VerticalAlignment = PdfPCell.ALIGN_BOTTOM,
                        Border = 0,
                        Colspan = 2,
                        Padding = 1,
                        PaddingRight = 50
                    };
                    c1.HorizontalAlignment = PdfPCell.ALIGN_RIGHT;
                    table.AddCell(c1);

                    paragraph.Add(table);
                    // The table is added through a paragraph, and closing `docCover` finishes the
                    // PDF before the `using` block disposes the stream.
                    docCover.Add(paragraph);
                    docCover.Close();
                }
            }
            catch (Exception ex)
            {
            }

            // The cover path is returned even when building it failed. The appendix merge only
            // includes it if the file exists and ends in .pdf.
            return cover;
        }

    }


}
