/*
 * Builds the final report PDF from the configured section list with iTextSharp, turning
 * attachments into PDF pages along the way. CreateFinalReport drives the work: it writes
 * database-held attachment files to the temp directory, then walks the sections to collect PDF
 * parts in final order (cover pages, page ranges of the generated report, attachment files), a
 * bookmark tree and a list of blank-page insertions. It then calls MergePdf, InsertBlankPages once
 * per insertion and finally CreateOutline, each writing a fresh temp file that replaces the
 * previous one. Every step returns null on success or an error message string on failure.
 * CreatePdfAttachment converts PDF, image and Word-readable files, sharing one hidden Word
 * instance held in a static field that CreateFinalReport quits when it finishes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Microsoft.Office.Interop.Word;
using calnoVio.DBObj;
using calnoVio.ReportCommon;
using calnoVio.ScObj;
using WinFormReport.Helpers;

namespace WinFormReport
{
    /// <summary>
    /// All members are static; the Word instance and the last bookmark title are shared by every
    /// caller of the class.
    /// </summary>
    public static class PdfHelper
    {
        /// <summary>
        /// Returns null after writing the finished PDF to outPath, or the message of the first step
        /// that fails; any exception is turned into its message. The XML at tocXmlPath describes
        /// reportPdfPath: its first top-level node gives the total page count, and that node's
        /// children, in page order, are split at the node titled Table of Contents into front
        /// matter and body. hasExtraSections picks Helper.SectionList over
        /// Helper.Fixed_SectionList. The finally block removes temp files and quits Word whatever
        /// the outcome.
        /// </summary>
        public static string CreateFinalReport(string reportPdfPath, string outPath, string tocXmlPath, bool hasExtraSections)
        {
            string sTempPath = null;
            // Each entry is (1-based page in the final document, number of blank pages to insert
            // there); blank sections have no PDF file, so their pages are inserted only after
            // merging.
            List<Tuple<int, int>> blankPageList = new List<Tuple<int, int>>();
            // PDF parts to merge, in final page order.
            List<EmbeddedFileAttachment> tmpList = new List<EmbeddedFileAttachment>();
            // Cover pages created here; their files are deleted in the finally block.
            List<EmbeddedFileAttachment> inList = new List<EmbeddedFileAttachment>();
            // Names under TempDir to delete at the end: the bare GUID and, for a DosFileEntry, the
            // GUID plus the original extension.
            List<string> embFiles = new List<string>();
            try
            {
                string workspaceStatus = null;
                // Top-level bookmark tree; sections before the table of contents become its direct
                // children, and reportNode is appended last.
                OutlineNode outline = new OutlineNode();
                OutlineNode reportOutline = OutlineNode.Load(tocXmlPath);      //읽은 아웃라인 트리
                // Total pages of the generated report PDF, used to locate the body as its last
                // pages.
                int reportPageCount = reportOutline.Children[0].PageCount;
                // 1-based page in the final document where the next section starts. It counts
                // blank pages as well, so the positions stored in blankPageList are final-document
                // positions.
                int offsetCount = 1;
                // Becomes true at the Table of Contents section and stays true, so every later
                // section lands under reportNode rather than the top level.
                bool tocFound = false;
                int reportNodePages = 0;
                // Bookmark grouping the report's front matter and body plus every section after
                // the table of contents; it takes the title of the loaded report's first top-level
                // node.
                OutlineNode reportNode = new OutlineNode() { Title = reportOutline.Children[0].Title };
                List<AbstractSection> SectionArray = hasExtraSections ? Helper.SectionList : Helper.Fixed_SectionList;
                List<string> tmpFilePath = new List<string>();
                // First pass: copy each attachment stored in the database into TempDir under its
                // GUID so later steps can read it from disk. Attachments with an empty GUID or no
                // database entry are left as they are.
                for (int i = 0; i < SectionArray.Count; i++)
                {
                    #region 별첨 media 파일을 서버에서 다운로드
                    if (SectionArray[i] is EmbeddedFileAttachment)
                    {
                        EmbeddedFileAttachment embSect = SectionArray[i] as EmbeddedFileAttachment;
                        if (embSect.GUID != "")
                        {
                            BaseEntry ei = SuperHelper.Db.Get(embSect.GUID, true);
                            if (ei != null)
                            {
                                string filename = embSect.GUID;
                                embFiles.Add(embSect.GUID);
                                if (ei is DosFileEntry)
                                {
                                    // A DosFileEntry keeps the extension of its original path, so
                                    // the extension check in CreatePdfAttachment can still tell
                                    // the file type.
                                    filename += Path.GetExtension(embSect.FilePath);
                                    embFiles.Add(filename);
                                    File.WriteAllBytes(Path.Combine(MainForm.TempDir, filename), (ei as DosFileEntry).File);
                                }
                                else if (ei is UnknownEntry)
                                {
                                    // Other entries are written as .PKF files and handed to the
                                    // project-management script below instead of being attached
                                    // directly.
                                    filename += ".PKF";
                                    File.WriteAllBytes(Path.Combine(MainForm.TempDir, filename), (ei as UnknownEntry).DataBuffer);
                                    tmpFilePath.Add(filename);
                                }
                            }
                        }
                    }
                    #endregion
                }

                #region Manage project
                // When .PKF files were written, the SCUI_manageprojectfiles.EAL script runs on
                // them through the database. The variables pass the file count and each full path
                // as a file-dialog selection; the database is saved so the script can read them
                // and reloaded afterwards to pick up what it wrote, including its message.
                if (tmpFilePath.Count > 0)
                {
                    SuperHelper.Db.SetVarEntry("manageprojectfiles.i.working_dir", 0d, "");
                    SuperHelper.Db.RemoveByMethod("FileDialog", 0, DBManager.Coll_All);
                    SuperHelper.Db.SetVarEntryVal("scui.current.func", 2d, "", false);
                    SuperHelper.Db.SetVarEntry("FileDialog_N", tmpFilePath.Count, "Number of files selected");
                    for (int i = 0; i < tmpFilePath.Count; i++)
                    {
                        // Entries are indexed from 0: two files give FileDialog_Name.i.0 and
                        // FileDialog_Name.i.1, matching FileDialog_N = 2.
                        SuperHelper.Db.SetVarEntryDesc(string.Format("FileDialog_Name.i.{0}", i), Path.Combine(MainForm.TempDir, tmpFilePath[i]), 0d);
                    }
                    SuperHelper.Db.SaveFile();
                    SuperHelper.Erun("SCUI_manageprojectfiles.EAL", false, false, true);
                    SuperHelper.Db.Reload();
                    workspaceStatus = SuperHelper.Db.GetDesc("SCUI.manageprojectfiles.message", "");
                    // The .PKF copies are removed here, because the finally block deletes only
                    // names listed in embFiles, which holds just the bare GUID for these entries.
                    foreach (var t in tmpFilePath)
                    {
                        File.Delete(Path.Combine(MainForm.TempDir, t));
                    }
                }
                #endregion

                // Second pass: build the merge list, the bookmark tree and the blank-page
                // positions in section order. The same section kinds are handled differently
                // depending on whether they come before or after the Table of Contents section.
                foreach (AbstractSection section in SectionArray)
                {
                    // The flag is set before the branch below, so the Table of Contents section
                    // itself already takes the TOC branch.
                    if (section is FixedSection && section.Title.Equals(@"Table of Contents"))
                    {
                        tocFound = true;
                    }

                    if (!tocFound)
                    {
                        #region SCUI
                        if (section is BlankAttachment)
                        {
                            BlankAttachment blankSect = section as BlankAttachment;
                            // With a cover page, the one-page cover PDF is merged and the blanks
                            // go right after it, at offsetCount + 1, counted by Pages; without
                            // one, FinalPages blanks start at offsetCount. For example, at
                            // offsetCount 5 with a cover and Pages 2, the cover lands on page 5
                            // and the blanks on pages 6 and 7.
                            if (blankSect.HasCoverPage)                     //커버 기능이 설정되어 있으면
                            {
                                EmbeddedFileAttachment pdfCover = CreateCoverPage(Path.Combine(MainForm.TempDir, string.Format("{0}.pdf", Guid.NewGuid())), section.Title, blankSect.Subtitle);
                                tmpList.Add(pdfCover);
                                inList.Add(pdfCover);
                                blankPageList.Add(new Tuple<int, int>(offsetCount + 1, section.Pages));
                                outline.Children.Add(new OutlineNode() { Title = section.Title, PageCount = section.FinalPages });
                            }
                            else
                            {
                                blankPageList.Add(new Tuple<int, int>(offsetCount, section.FinalPages));
                                outline.Children.Add(new OutlineNode() { Title = section.Title, PageCount = section.FinalPages });
                            }
                            // The blank pages are not in tmpList, but offsetCount still counts
                            // them, because InsertBlankPages runs in list order and each earlier
                            // insertion shifts the later pages by exactly that amount.
                            offsetCount += section.FinalPages;
                        }
                        #endregion

                        #region Media
                        else if (section is EmbeddedFileAttachment)      // PDF 파일이 있을 때
                        {
                            EmbeddedFileAttachment pdfSect = section as EmbeddedFileAttachment;
                            // Before the table of contents, an attachment is merged from its own
                            // FilePath and selection as given, not through CreatePdfAttachment; a
                            // file PdfReader cannot open makes MergePdf return the reader's error.
                            if (pdfSect.HasCoverPage)           //커버 기능이 설정되어 있으면
                            {
                                EmbeddedFileAttachment pdfCover = CreateCoverPage(Path.Combine(MainForm.TempDir, string.Format("{0}.pdf", Guid.NewGuid())), section.Title, pdfSect.Subtitle);
                                tmpList.Add(pdfCover);
                                inList.Add(pdfCover);
                                tmpList.Add(pdfSect);
                                // The bookmark starts at the cover page and spans FinalPages
                                // pages.
                                outline.Children.Add(new OutlineNode() { Title = section.Title, PageCount = section.FinalPages });
                            }
                            else
                            {
                                tmpList.Add(pdfSect);
                                outline.Children.Add(new OutlineNode() { Title = section.Title, PageCount = section.FinalPages });
                            }
                            offsetCount += section.FinalPages;
                        }
                        #endregion
                    }
                    #region TOC
                    else if (section is FixedSection && section.Title.Equals(@"Table of Contents"))
                    {
                        int tocPages = 0;
                        // Front matter is the report outline from its start up to and including
                        // the node titled Table of Contents; its page counts add up to tocPages,
                        // which are the first tocPages pages of reportPdfPath. If no node has that
                        // title, every child is taken.
                        foreach (OutlineNode c in reportOutline.Children[0].Children)
                        {
                            reportNode.Children.Add(c);
                            tocPages += c.PageCount;
                            if (c.Title.Equals(@"Table of Contents"))
                            {
                                break;
                            }
                        }
                        reportNodePages += tocPages;
                        offsetCount += tocPages;

                        // For example, a one-page title and a two-page table of contents give
                        // tocPages 3, so pages 1 to 3 of the report are merged here.
                        var tocAttachment = new EmbeddedFileAttachment()
                        {
                            SelectionMode = PageSelectionMode.Range,
                            From = 1,
                            To = tocPages,
                            FilePath = reportPdfPath
                        };
                        tmpList.Add(tocAttachment);
                    }
                    #endregion
                    #region Report body
                    else if (section is FixedSection && section.Title.Equals(@"SuperChems™ Report"))
                    {
                        int bodyPages = 0;
                        bool afterToc = false;
                        // The body is every node after Table of Contents, taken as the last
                        // bodyPages pages of the report PDF: with reportPageCount 40 and bodyPages
                        // 35, pages 6 to 40 are merged.
                        foreach (OutlineNode c in reportOutline.Children[0].Children)
                        {
                            if (afterToc)
                            {
                                reportNode.Children.Add(c);
                                bodyPages += c.PageCount;
                            }
                            if (c.Title.Equals(@"Table of Contents"))
                            {
                                afterToc = true;
                            }
                        }
                        reportNodePages += bodyPages;
                        offsetCount += bodyPages;

                        var bodyAttachment = new EmbeddedFileAttachment()
                        {
                            SelectionMode = PageSelectionMode.Range,
                            From = reportPageCount - bodyPages + 1,
                            To = reportPageCount,
                            FilePath = reportPdfPath
                        };
                        tmpList.Add(bodyAttachment);
                    }
                    #endregion
                    else if (section is EmbeddedFileAttachment)
                    {
                        // After the table of contents, attachments and their bookmarks go under
                        // reportNode, and their pages count toward its length.
                        EmbeddedFileAttachment pdfSect = section as EmbeddedFileAttachment;
                        if (pdfSect.HasCoverPage)           //커버 기능이 설정되어 있으면
                        {
                            EmbeddedFileAttachment pdfCover = CreateCoverPage(Path.Combine(MainForm.TempDir, string.Format("{0}.pdf", Guid.NewGuid())), section.Title, pdfSect.Subtitle);
                            tmpList.Add(pdfCover);
                            inList.Add(pdfCover);
                            tmpList.Add(pdfSect);
                            reportNode.Children.Add(new OutlineNode() { Title = section.Title, PageCount = section.FinalPages });
                        }
                        else
                        {
                            tmpList.Add(pdfSect);
                            reportNode.Children.Add(new OutlineNode() { Title = section.Title, PageCount = section.FinalPages });
                        }
                        offsetCount += section.FinalPages;
                        reportNodePages += section.FinalPages;
                    }
                    else if (section is BlankAttachment)
                    {
                        BlankAttachment blankSect = section as BlankAttachment;
                        // Same blank-page handling as before the table of contents, except that
                        // the bookmark goes under reportNode and the pages add to its length.
                        if (blankSect.HasCoverPage)                     //커버 기능이 설정되어 있으면
                        {
                            EmbeddedFileAttachment pdfCover = CreateCoverPage(Path.Combine(MainForm.TempDir, string.Format("{0}.pdf", Guid.NewGuid())), section.Title, blankSect.Subtitle);
                            tmpList.Add(pdfCover);
                            inList.Add(pdfCover);
                            blankPageList.Add(new Tuple<int, int>(offsetCount + 1, section.Pages));
                            reportNode.Children.Add(new OutlineNode() { Title = section.Title, PageCount = section.FinalPages });
                        }
                        else
                        {
                            blankPageList.Add(new Tuple<int, int>(offsetCount, section.FinalPages));
                            reportNode.Children.Add(new OutlineNode() { Title = section.Title, PageCount = section.FinalPages });
                        }
                        offsetCount += section.FinalPages;
                        reportNodePages += section.FinalPages;
                    }
                    else if (section is EmbeddedFileAttachment)
                    {
                        try
                        {
                            EmbeddedFileAttachment embPdf = CreatePdfAttachment(section as EmbeddedFileAttachment);
                            if (embPdf != null)
                            {
                                if (embPdf.HasCoverPage)           //커버 기능이 설정되어 있으면
                                {
                                    EmbeddedFileAttachment pdfCover = CreateCoverPage(Path.Combine(MainForm.TempDir, string.Format("{0}.pdf", Guid.NewGuid())), embPdf.Title, embPdf.Subtitle);
                                    tmpList.Add(pdfCover);
                                    inList.Add(pdfCover);
                                    tmpList.Add(embPdf);
                                    reportNode.Children.Add(new OutlineNode() { Title = section.Title, PageCount = embPdf.FinalPages });
                                }
                                else
                                {
                                    tmpList.Add(embPdf);
                                    reportNode.Children.Add(new OutlineNode() { Title = section.Title, PageCount = embPdf.FinalPages });
                                }
                                offsetCount += embPdf.FinalPages;
                                reportNodePages += embPdf.FinalPages;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                #region 전체 PDF 파일 합치기, PageNumber 등 출력하기
                // 합쳐진 전체 리포트
                reportNode.PageCount = reportNodePages;
                // The report node goes last, after the top-level sections from before the table of
                // contents; its length is the sum of front matter, body and later sections.
                outline.Children.Add(reportNode);

                // Each stage writes a new GUID-named file in TempDir, and sTempPath names the
                // latest one so the finally block can delete it.
                sTempPath = Path.Combine(MainForm.TempDir, string.Format("{0}.pdf", Guid.NewGuid()));
                workspaceStatus = MergePdf(sTempPath, tmpList);
                if (workspaceStatus != null)
                {
                    return workspaceStatus;
                }

                // 블랭크 페이지 삽입하기
                foreach (var t in blankPageList)
                {
                    var reportPdfPath3 = Path.Combine(MainForm.TempDir, string.Format("{0}.pdf", Guid.NewGuid()));
                    // Insertions run in the order the sections were walked, so each stored
                    // position already includes the blank pages inserted before it.
                    workspaceStatus = InsertBlankPages(sTempPath, reportPdfPath3, t.Item1, t.Item2);
                    if (workspaceStatus != null)
                    {
                        return workspaceStatus;
                    }
                    // The previous intermediate is deleted once the new one exists, and sTempPath
                    // moves to the new file.
                    File.Delete(sTempPath);
                    sTempPath = reportPdfPath3;
                }

                // Bookmark 추가하기
                workspaceStatus = CreateOutline(outline, sTempPath, outPath);
                if (workspaceStatus != null)
                {
                    return workspaceStatus;
                }
                #endregion

                return null;
            }
            catch (Exception exp)
            {
                // Any exception from the database, file writes or PDF work becomes the returned
                // message; the finally block still runs.
                return exp.Message;
            }
            finally
            {
                #region 임시파일 삭제하기
                if (sTempPath != null && File.Exists(sTempPath))
                {
                    File.Delete(sTempPath);
                }
                foreach (EmbeddedFileAttachment pdfAttach in inList)
                {
                    if (pdfAttach.FilePath != null && File.Exists(pdfAttach.FilePath))
                    {
                        File.Delete(pdfAttach.FilePath);
                    }
                }
                // This also deletes the GUID-named copies written in the first pass; names that
                // were never written fail the existence check and are skipped.
                for (var i = 0; i < embFiles.Count; i++)
                {
                    if (File.Exists(Path.Combine(MainForm.TempDir, embFiles[i])))
                    {
                        File.Delete(Path.Combine(MainForm.TempDir, embFiles[i]));
                    }
                }
                // The Word instance started by CreatePdfAttachment is closed without saving and
                // the field is cleared, so the next report starts a new one.
                if (wordApp != null)
                {
                    // Quit takes its arguments by ref, so each one needs an object variable.
                    object saveChanges = WdSaveOptions.wdDoNotSaveChanges;
                    object originalFormat = Type.Missing;
                    object routeDocument = Type.Missing;
                    ((_Application)wordApp).Quit(ref saveChanges, ref originalFormat, ref routeDocument);
                    wordApp = null;
                }
                #endregion
            }
        }

        /// <summary>
        /// Title of the most recent bookmark created by CreateOutline2; being static, it carries
        /// over between siblings, depth levels and calls.
        /// </summary>
        static String strCurTitle = "";
        /// <summary>
        /// Copies every page of inPath into a new PDF at outPath and adds bookmarks built from
        /// node, whose children start at page 1. Returns null on success or the error message.
        /// </summary>
        public static string CreateOutline(OutlineNode node, string inPath, string outPath)
        {
            iTextSharp.text.Document document = null;
            FileStream fs = null;
            PdfCopy writer = null;
            PdfReader reader = null;

            try
            {
                document = new iTextSharp.text.Document();
                fs = new FileStream(outPath, FileMode.Create, FileAccess.Write);
                writer = new PdfCopy(document, fs);
                // Makes viewers open the document with the bookmark panel shown.
                writer.ViewerPreferences = PdfWriter.PageModeUseOutlines;
                document.Open();

                #region 원본 PDF 삽입
                // Pages are copied before the bookmarks are built from them.
                string workspaceStatus = MergePdf(writer, inPath);
                if (workspaceStatus != null)
                {
                    return workspaceStatus;
                }
                #endregion

                PdfContentByte cb = writer.DirectContent;
                PdfOutline p_o_root = cb.RootOutline;
                // This writer is what GotoLocalPage and GetVerticalPosition need in
                // CreateOutline2.
                PdfWriter pdfWriter = cb.PdfWriter;

                // bookmark(outline) 만들기 시작~
                CreateOutline2(writer.RootOutline, node, 1, pdfWriter);

                return null;
            }
            catch (Exception e)
            {
                return e.Message;
            }
            finally
            {
                // 3단계: reader, writer등을 정리
                if (reader != null)
                    reader.Close();
                if (writer != null)
                    writer.Close();
                if (fs != null)
                    fs.Close();
                if (document != null)
                    document.Close();
            }
        }

        /// <summary>
        /// Adds one expanded bookmark per child of node under pOutline and recurses into each
        /// child's own children. Pages count from basePageNumber: each child starts where its
        /// previous sibling's PageCount ended, and a child's first child starts on the child's own
        /// page. For example, children A (3 pages) and B (5 pages) under base 1 point to pages 1
        /// and 4, and A's first child also points to page 1.
        /// </summary>
        private static void CreateOutline2(PdfOutline pOutline, OutlineNode node, int basePageNumber, PdfWriter writer)
        {
            pOutline.Open = true;
            int curPageNumber = basePageNumber;
            foreach (OutlineNode child in node.Children)
            {
                // A child with an empty title, or the same title as the bookmark made just before
                // it, gets no bookmark and its children are skipped too; its PageCount still
                // advances the counter so later siblings stay aligned.
                if (!String.IsNullOrEmpty(child.Title) && strCurTitle.CompareTo(child.Title) != 0)
                {
                    strCurTitle = child.Title;
                    // An XYZ destination with zoom 0 keeps the viewer's current zoom when the
                    // bookmark is followed.
                    PdfDestination destination = new PdfDestination(PdfDestination.XYZ, -1, writer.GetVerticalPosition(true), 0);
                    PdfAction action = PdfAction.GotoLocalPage(curPageNumber, destination, writer);
                    CreateOutline2(new PdfOutline(pOutline, action, child.Title, true), child, curPageNumber, writer);
                }
                curPageNumber += child.PageCount;
            }
        }

        /// <summary>
        /// Opens the file with no password only to read its page count. Exceptions from a missing
        /// or unreadable file are not caught here and reach the caller.
        /// </summary>
        public static int GetPageCount(string path)
        {
            RandomAccessFileOrArray raf = new RandomAccessFileOrArray(path);
            PdfReader reader = new PdfReader(raf, null);
            int pageCount = reader.NumberOfPages;
            reader.Close();
            raf.Close();
            return pageCount;
        }

        /// <summary>
        /// Copies inPath to outPath with pageCount empty Letter-size pages inserted at 1-based
        /// position pageNumber, ahead of the page that was there. For example, pageNumber 6 and
        /// pageCount 2 make the new pages 6 and 7 and move old page 6 to page 8. Returns null on
        /// success or the error message.
        /// </summary>
        public static string InsertBlankPages(string inPath, string outPath, int pageNumber, int pageCount)
        {
            FileStream fs = null;
            PdfReader reader = null;
            PdfStamper stamper = null;

            try
            {
                fs = new FileStream(outPath, FileMode.Create, FileAccess.Write);
                reader = new PdfReader(inPath);
                stamper = new PdfStamper(reader, fs);
                for (int i = 0; i < pageCount; i++)
                {
                    // Every insert goes to the same position and pushes the previous blank back,
                    // which still yields pageCount consecutive blanks.
                    stamper.InsertPage(pageNumber, iTextSharp.text.PageSize.Letter);
                }
                return null;
            }
            catch (Exception exp)
            {
                return exp.Message;
            }
            finally
            {
                // 3단계: stamper, reader, fs 등을 정리
                if(stamper != null)
                    stamper.Close();
                if (reader != null)
                    reader.Close();
                if(fs != null)
                    fs.Close();
            }
        }

        /// <summary>
        /// Writes a one-page PDF to outPath with title and subTitle centred and returns it as a
        /// single-page attachment selected in full. On failure the message is shown to the user and
        /// null is returned.
        /// </summary>
        public static EmbeddedFileAttachment CreateCoverPage(string outPath, string title, string subTitle)
        {
            iTextSharp.text.Document document = null;
            FileStream fs = null;
            PdfWriter writer = null;

            try
            {
                document = new iTextSharp.text.Document();
                fs = new FileStream(outPath, FileMode.Create, FileAccess.Write);
                writer = PdfWriter.GetInstance(document, fs);
                document.Open();

                // The six leading line breaks push the 26-point bold title down the page; the
                // subtitle follows one blank line lower in 11-point italic.
                iTextSharp.text.Paragraph title1 = new iTextSharp.text.Paragraph("\n\n\n\n\n\n" + title,
                    FontFactory.GetFont(FontFactory.HELVETICA, 26, iTextSharp.text.Font.BOLD,
                                        new iTextSharp.text.BaseColor(0, 0, 0)));
                title1.Alignment = Element.ALIGN_CENTER;
                iTextSharp.text.Paragraph subTitle1 = new iTextSharp.text.Paragraph("\n" + subTitle,
                    FontFactory.GetFont(FontFactory.HELVETICA, 11, iTextSharp.text.Font.ITALIC,
                                        new iTextSharp.text.BaseColor(0, 0, 0)));
                subTitle1.Alignment = Element.ALIGN_CENTER;

                Chapter cover = new Chapter(title1, 1);
                // NumberDepth 0 stops the chapter from prefixing the title with its number.
                cover.NumberDepth = 0;
                cover.Add(subTitle1);

                document.Add(cover);
                // The file is completed only when the document closes in the finally block, after
                // this return value is built.
                return new EmbeddedFileAttachment() { FilePath = outPath, TotalPages = 1, SelectionMode = PageSelectionMode.All };
            }
            catch (Exception e)
            {
                Messenger.Show(e.Message, false, false);
                return null;
            }
            finally
            {
                // 3단계: document, fs 등을 정리
                if(document != null)
                    document.Close();
                if (writer != null)
                    writer.Close();
                if(fs != null)
                    fs.Close();
            }
        }

        /// <summary>
        /// Writes the image at srcFilename as a one-page PDF whose page has the bitmap's pixel
        /// width and height and no margins, so the image fills it. Returns true on success; any
        /// failure, including an unreadable image, returns false and the exception is dropped.
        /// </summary>
        public static bool ConvertImageToPdf(string srcFilename, string dstFilename)
        {
            iTextSharp.text.Rectangle imgSize = null;

            try
            {
                // The Bitmap is opened only to measure the image and is released before iTextSharp
                // reads the same file.
                using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(srcFilename))
                {
                    imgSize = new iTextSharp.text.Rectangle(0, 0, bitmap.Width, bitmap.Height);
                }
                using (MemoryStream ms = new MemoryStream())
                {
                    
                    var document = new iTextSharp.text.Document(imgSize, 0, 0, 0, 0);
                    var writer = PdfWriter.GetInstance(document, ms);
                    writer.SetFullCompression();
                    document.Open();

                    iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(srcFilename);
                    document.Add(image);

                    // step 5: close the document
                    document.Close();

                    // The destination file is written only after the whole PDF is built, so a
                    // failure above leaves no partial file.
                    File.WriteAllBytes(dstFilename, ms.ToArray());
                    return true;
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Turns an attachment into one whose FilePath is a PDF, with TotalPages read from that
        /// PDF. PDFs keep their page selection; images and files Word can open are converted next
        /// to the source file under the same name with a .pdf extension and selected in full.
        /// Returns null when the file is found neither on disk nor through the database, or when
        /// its extension is not listed here.
        /// </summary>
        public static EmbeddedFileAttachment CreatePdfAttachment(EmbeddedFileAttachment source)
        {
            string sourcePath = source.FilePath;
            if (!File.Exists(sourcePath))
            {
                // Not found on disk - check cache
                if (SuperHelper.Db.Get(source.GUID, true) == null)    //파일이 디스크에도 없고 파일 캐시에도 없다.
                {
                    return null;                        //그래서 나중에 첨부파일 목록 생성 시에 오류됨.
                }
                // The file is not on disk but is stored in the database. The first pass of
                // CreateFinalReport has already written it to TempDir under its GUID and the
                // extension of its original file.
                sourcePath = Path.Combine(MainForm.TempDir, source.GUID + Path.GetExtension(source.FilePath));
            }

            // The GUID-named copy can still be absent, for example when the database entry was not
            // a DosFileEntry and no such copy was written, so it is checked again.
            if (!File.Exists(sourcePath))
            {
                return null;
            }

            // Lowercased so names such as .PDF or .Jpg match the exact comparisons below.
            string extension = Path.GetExtension(sourcePath).ToLower();
            if (extension == ".pdf")
            {
                // Everything except the path is copied from source, including its From/To range.
                EmbeddedFileAttachment newAttachment = new EmbeddedFileAttachment
                    {
                        FilePath = sourcePath,
                        SelectionMode = source.SelectionMode,
                        From = source.From,
                        To = source.To,
                        Title = source.Title,
                        Subtitle = source.Subtitle,
                        HasCoverPage = source.HasCoverPage,
                    };
                newAttachment.TotalPages = GetPageCount(newAttachment.FilePath);
                return newAttachment;
            }
            if (extension == ".bmp" || extension == ".png" || extension == ".jpg" || extension == ".jpeg" || extension == ".gif"
                || extension == ".tif" || extension == ".tiff")
            {
                // Only the extension is replaced: photo.JPG becomes photo.pdf in the same folder.
                string stDstPath = sourcePath.Remove(sourcePath.Length - extension.Length) + ".pdf";
                // If conversion fails, the method falls through to the final return null.
                if (ConvertImageToPdf(sourcePath, stDstPath))
                {
                    EmbeddedFileAttachment newAttachment = new EmbeddedFileAttachment()
                    {
                        FilePath = stDstPath,
                        SelectionMode = PageSelectionMode.All,
                        Title = source.Title,
                        Subtitle = source.Subtitle,
                        HasCoverPage = source.HasCoverPage,
                    };
                    newAttachment.TotalPages = GetPageCount(newAttachment.FilePath);
                    return newAttachment;
                }
            }
            else if (extension == ".docx" || extension == ".doc" || extension == ".rtf" || extension == ".txt" || extension == ".odt" || extension == ".eai")
            {
                // Word interop takes every optional argument by ref, so Type.Missing is passed
                // through one reusable object.
                object missing = Type.Missing;
                object src = null;
                object dst = null;
                try
                {
                    // A hidden Word instance with alerts off is created on first use and stored in
                    // the static field, so later conversions reuse it until CreateFinalReport
                    // quits it.
                    if (wordApp == null)
                    {
                        var wordApp = new Microsoft.Office.Interop.Word.Application();
                        wordApp.Visible = false;
                        wordApp.DisplayAlerts = WdAlertLevel.wdAlertsNone;
                        PdfHelper.wordApp = wordApp;
                    }
                    try
                    {
                        string pdf_filepath = sourcePath.Remove(sourcePath.Length - extension.Length) + ".pdf";
                        src = sourcePath;
                        dst = pdf_filepath;
                        wordApp.Visible = false;
                        // Opening makes the source Word's active document, which SaveAs then
                        // exports.
                        wordApp.Documents.Open(
                            ref src,
                            ref missing, ref missing, ref missing, ref missing,    // not used
                            ref missing, ref missing, ref missing, ref missing,    // not used
                            ref missing, ref missing, ref missing, ref missing,    // not used
                            ref missing, ref missing, ref missing);                // not used
                        wordApp.Application.Visible = false;
                        wordApp.WindowState = WdWindowState.wdWindowStateMinimize;
                        object fileFormat = WdSaveFormat.wdFormatPDF;
                        wordApp.ActiveDocument.SaveAs(
                            ref dst, ref fileFormat,
                            ref missing, ref missing, ref missing, ref missing,
                            ref missing, ref missing, ref missing, ref missing,
                            ref missing, ref missing, ref missing, ref missing,
                            ref missing, ref missing);
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        if (wordApp != null)
                        {
                            // All open documents are closed after each conversion, whether or not
                            // it succeeded, so the next file becomes the only active document.
                            wordApp.Documents.Close(ref missing, ref missing, ref missing);  //load resource to close document
                        }
                    }
                }
                catch
                {
                }
                EmbeddedFileAttachment newAttachment = new EmbeddedFileAttachment()
                {
                    FilePath = dst.ToString(),
                    SelectionMode = PageSelectionMode.All,
                    Title = source.Title,
                    Subtitle = source.Subtitle,
                    HasCoverPage = source.HasCoverPage,
                };
                newAttachment.TotalPages = GetPageCount(newAttachment.FilePath);
                return newAttachment;
            }
            // Reached for unsupported extensions and failed image conversions.
            return null;
        }

        /// <summary>
        /// Concatenates the attachments into a new PDF at outPath in list order: All copies every
        /// page, Range copies From to To, and any other selection mode adds no pages. Stops at the
        /// first part that fails and returns its message; returns null when every part was added.
        /// </summary>
        public static string MergePdf(string outPath, List<EmbeddedFileAttachment> pdfList)
        {
            iTextSharp.text.Document document = null;
            FileStream fs = null;
            PdfCopy writer = null;

            try
            {
                document = new iTextSharp.text.Document();
                fs = new FileStream(outPath, FileMode.Create, FileAccess.Write);
                writer = new PdfCopy(document, fs);
                document.Open();

                foreach (EmbeddedFileAttachment pdfInfo in pdfList)
                {
                    string workspaceStatus = null;
                    if (pdfInfo.SelectionMode == PageSelectionMode.All)
                    {
                        workspaceStatus = MergePdf(writer, pdfInfo.FilePath);
                    }
                    else if (pdfInfo.SelectionMode == PageSelectionMode.Range)
                    {
                        workspaceStatus = MergePdf(writer, pdfInfo.FilePath, pdfInfo.From, pdfInfo.To);
                    }
                    if (workspaceStatus != null)
                    {
                        return workspaceStatus;
                    }
                }
                return null;
            }
            catch (Exception exp)
            {
                return exp.Message;
            }
            finally
            {
                // 3단계: writer, fs, document 등을 정리
                if(writer != null)
                    writer.Close();
                if (fs != null)
                    fs.Close();
                if(document != null)
                    document.Close();
            }
        }

        /// <summary>
        /// Appends every page of the PDF at path to writer, counting from 1, and copies its form
        /// fields if it has any. Returns null or the error message; the reader is closed either
        /// way.
        /// </summary>
        public static string MergePdf(PdfCopy writer, string path)
        {
            PdfReader reader = null;
            try
            {
                reader = new PdfReader(path);
                // Named destinations are turned into explicit ones before import, so links inside
                // the copied pages still reach their pages.
                reader.ConsolidateNamedDestinations();
                for (int j = 1; j <= reader.NumberOfPages; j++)
                {
                    PdfImportedPage page = writer.GetImportedPage(reader, j);
                    writer.AddPage(page);
                }
                if (reader.AcroForm != null)
                    writer.CopyAcroForm(reader);
                return null;
            }
            catch (Exception exp)
            {
                return exp.Message;
            }
            finally
            {
                // 3단계: reader 등을 정리
                if(reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// Like the overload above but copies only pages from through to, both inclusive and
        /// 1-based; from 6 and to 40 copy 35 pages, and from greater than to copies none.
        /// </summary>
        public static string MergePdf(PdfCopy writer, string path, int from, int to)
        {
            PdfReader reader = null;
            try
            {
                reader = new PdfReader(path);
                reader.ConsolidateNamedDestinations();
                for (int j = from; j <= to; j++)
                {
                    PdfImportedPage page = writer.GetImportedPage(reader, j);
                    writer.AddPage(page);
                }
                if (reader.AcroForm != null)
                    writer.CopyAcroForm(reader);
                return null;
            }
            catch (Exception exp)
            {
                return exp.Message;
            }
            finally
            {
                // 3단계: reader 등을 정리
                if(reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// Shared Word instance: created lazily by CreatePdfAttachment, quit and set to null in
        /// CreateFinalReport's finally block.
        /// </summary>
        static Microsoft.Office.Interop.Word.Application wordApp = null;
    }
}
