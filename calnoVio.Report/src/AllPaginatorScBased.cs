/*
 * Combines a list of page wrappers into one paginated report, putting a generated table of
 * contents, an optional cover and an optional author and project page in front of the supplied
 * sections. The constructor builds those front sections and keeps the outline tree in the same
 * order as the wrapper list. It also sums the page counts and fills the header and footer
 * templates once. GetPage then maps a report page number to a wrapper and its local page, and lays
 * the header and footer over every page after the cover pages.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using calnoVio.ReportCommon;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Markup;
using calnoVio.Report.Reports.CoverSheets;
using calnoVio.Report.Tools;
using calnoVio.Report.Common;
using calnoVio.ScObj;
using calnoVio.Report.Model;

namespace calnoVio.Report
{
    public class AllPaginatorScBased : DocumentPaginator
    {
        /// <summary>
        /// Header markup with file name, revision and date already filled in; GetPage parses it
        /// again for each page.
        /// </summary>
        private string header_Template;
        private string footer_Template;
        /// <summary>
        /// This is the caller's own list, so the front sections the constructor inserts also appear
        /// in it.
        /// </summary>
        private List<PageWrapper> docPaginatorList; 
        private bool hasCover;
        private int totalPage;
        /// <summary>
        /// Pages from the leading untitled wrappers; subtracted from footer numbers and totals only
        /// when a cover is shown.
        /// </summary>
        private int coverPage;
        private OutlineNode rootNode;

        public OutlineNode Outline
        {
            get
            {
                return rootNode;
            }
        }

        public AllPaginatorScBased(List<PageWrapper> docPaginatorList, ReportArgs args)
        {
            string fullVersion = string.Empty;
            string version = string.Empty;
            string scVer = string.Empty;
            bool hasCO2 = false;
            bool hasRptSm = false;

            this.docPaginatorList = docPaginatorList;
            this.hasCover = args.ShowReportCover;
            rootNode = new OutlineNode();

            PageWrapper p;

            // The helper gets the list before any front section is inserted; the contents wrapper
            // then goes to index 0, and its outline node goes to child 0 so both stay in the same
            // order.
            DocumentPaginator cvTOC = new TableOfContentsHelper(docPaginatorList, 1).GenerateReport(rootNode, false);
            p = new PageWrapper(cvTOC);
            docPaginatorList.Insert(0, p);
            p.SetPage();
            p.Paginator.ComputePageCount();
            OutlineNode tocNode = new OutlineNode();
            tocNode.Title = "Table of Contents";
            tocNode.PageCount = p.Paginator.PageCount;
            rootNode.Children.Insert(0, tocNode);

            if(args.HasSection(ReportOptions.RPTCO2) && args.ShowReportCover)
            {
                hasCO2 = true;
            }
            if(args.HasSection(ReportOptions.RPTSM) && args.ShowReportCover)
            {
                hasRptSm = true;
            }

            if (args.ShowReportCover)
            {
                // Inserted at index 0, ahead of the contents page, with its outline node also at
                // child 0.
                DocumentPaginator cvCover = CoverHelper.GenerateReport(args.FixedOptions.CoverFontSize, args,hasCO2,hasRptSm);
                p = new PageWrapper(cvCover);
                docPaginatorList.Insert(0, p);
                p.SetPage();
                p.Paginator.ComputePageCount();
                OutlineNode coverNode = new OutlineNode();
                coverNode.Title = "";
                coverNode.PageCount = p.Paginator.PageCount;
                rootNode.Children.Insert(0, coverNode);

                // Add author and project information after the cover
                if (args.HasSection(ReportOptions.ATTACHMENT))
                {
                    bool specInfo = true;
                    var SSList = ProjectHelper.SuperChemsProjectList;
                    if (SSList.Count == 0)
                    {
                        // With no entry the page is skipped; with several, the message says the
                        // first is used.
                        Messenger.Show("Cannot find 'Author and Project Information", true, true);
                        specInfo = false;
                    }
                    else if (SSList.Count > 1)
                    {
                        Messenger.Show("The file has more than one 'Author and Project Information - The first one will be used.", true, true);
                    }

                    if (specInfo)
                    {
                        DocumentPaginator cv = new AuthorHelper().GenerateReport();
                        p = new PageWrapper(cv);
                        // Index 1 places the page right after the cover and before the contents,
                        // and its outline node is inserted at the same index.
                        docPaginatorList.Insert(1, p);
                        p.SetPage();
                        p.Paginator.ComputePageCount();
                        OutlineNode authorNode = new OutlineNode();
                        authorNode.Title = "Author and Project Information";
                        authorNode.PageCount = p.Paginator.PageCount;
                        rootNode.Children.Insert(1, authorNode);
                    }
                }
            }
            rootNode.Title = "SuperChems™ Report";
            // Runs after every front node is added, so the root total includes them.
            rootNode.UpdatePageCount();

            fullVersion = GetEdition();
            version = SuperHelper.Db.GetDesc("VERSION__");
            scVer = string.Format("SuperChems™ {0} {1}", fullVersion, version);

            string fileVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
            // Replaces the string built above, adding the running assembly's file version after
            // the edition and version text.
            scVer = string.Format("SuperChems™ v{0} {1} r {2}", fullVersion, version, fileVersion);

            totalPage = 0;
            coverPage = 0;
            int x = 0;
            int coverWrappers = 0;

            // Counts the wrappers before the first one with a non-empty Title. Those are treated
            // as cover material.
            foreach (var i in docPaginatorList)
            {
                if (!string.IsNullOrEmpty(i.Title))
                    break;
                coverWrappers++;
            }

            foreach (var c in docPaginatorList)
            {
                // With a cover, the counts computed when each front section was inserted are read
                // as they are. Without one, every wrapper is laid out again here before its
                // PageCount is read.
                if (!hasCover)
                {
                    c.SetPage();
                    c.Paginator.ComputePageCount();
                }
                int pc = c.Paginator.PageCount;
                totalPage += pc;
                if (hasCover && x < coverWrappers) //Sets total number of cover pages to be deducted. 
                    coverPage += pc;

                x++;
            }

            // Example: wrappers of 1, 2, 1 and 10 pages where the first two have no title give
            // totalPage 14 and coverPage 3, so the footer shows 11 when a cover is shown.
            var dict1 = new Dictionary<string, string> { { "@ScVer", scVer }, { "@TotalPages", (totalPage - coverPage).ToString() } };
            string templateStr;

            // Excel spec sheet reports use a separate footer layout; all other report types share
            // the standard one.
            if (args.ReportTypes.HasFlag(ReportTypeEnum.FileIO_ExcelSpecSheet))
            {
                templateStr = XamlHelper.LoadString("Others.PageSpecSheetFooter");
            }
            else
            {
                templateStr = XamlHelper.LoadString("Others.PageFooter");
            }
            footer_Template = StringHelper.WireDict(templateStr, dict1, false);

            string revTitle = string.Empty;
            try
            {
                // The revision comes from the first vessel only. A value equal to the placeholder
                // text counts as empty, and any exception is logged and leaves the revision empty.
                if (ProjectHelper.Project.VesselList.Count > 0)
                {
                    revTitle = ProjectHelper.Project.VesselList[0].RevNo;
                    if (revTitle.CompareTo("Enter Text Here") == 0)
                        revTitle = string.Empty;
                }
                else
                    Helpers.Global.writeLog("Vessel Error");
            }
            catch (Exception e)
            {
                Helpers.Global.writeLog("Vessel Error", ex: e);
                string m = e.Message;
            }
            // The prefix is added only when there is revision text, so the header field stays
            // blank otherwise.
            if (!string.IsNullOrWhiteSpace(revTitle))
                revTitle = "Revision: " + revTitle;

            var dict2 = new Dictionary<string, string>{  { "@FileName", args.FileName },
                                                         { "@ScVesselVer", revTitle },
                                                         { "@Date", DateTime.Now.ToString("MMMM d, yyyy") }};
            string template = XamlHelper.LoadString("Others.PageHeader");
            header_Template = StringHelper.WireDict(template, dict2, true);
        }

        public string GetEdition()
        {
            string fullVersion = string.Empty;

            string prop_StudentEdition = "L_StudentEdition";
            string prop_DiersEdition = "L_Diers";
            string prop_ExpertEdition = "L_Expert";
            string prop_OwnerEdition = "L_Owner";
            string prop_DiersLiteEdition = "L_DiersLite";
            string prop_EnterpriseEdition = "L_Enterprise";

            // Flags are checked in this fixed order and the first true one wins; if none is set,
            // an empty string is returned.
            if (SuperHelper.Db.GetBool(prop_StudentEdition)) fullVersion = "Student";
            else if (SuperHelper.Db.GetBool(prop_DiersEdition)) fullVersion = "Diers";
            else if (SuperHelper.Db.GetBool(prop_ExpertEdition)) fullVersion = "Expert";
            else if (SuperHelper.Db.GetBool(prop_OwnerEdition)) fullVersion = "Enterprise Edition";
            else if (SuperHelper.Db.GetBool(prop_DiersLiteEdition)) fullVersion = "Diers Lite";
            else if (SuperHelper.Db.GetBool(prop_EnterpriseEdition)) fullVersion = "Enterprise Edition";

            return fullVersion;
        }

        #region DocumentPaginator

        public override DocumentPage GetPage(int pageNumber)
        {
            int actualPageNumber = pageNumber;
            PageWrapper pageWrapperUsed = null;
            DocumentPaginator docPaginator = null;
            // Walks the wrappers, subtracting each page count until the number fits. Example:
            // counts 2, 3, 4 and pageNumber 6 give 6→4→1, so local page 1 of the third wrapper.
            for (int i = 0; i < docPaginatorList.Count; i++)
            {
                pageWrapperUsed = docPaginatorList[i];
                docPaginator = pageWrapperUsed.Paginator;
                if (actualPageNumber < docPaginator.PageCount)
                {
                    break;
                }
                actualPageNumber -= docPaginator.PageCount;
            }

            ContainerVisual cv = new ContainerVisual();
            var page = docPaginator.GetPage(actualPageNumber);
            cv.Children.Add(page.Visual);
            // Pages inside the cover get no header or footer. Example: with coverPage 3,
            // pageNumber 2 is skipped, and pageNumber 5 shows page 6 − 3 = 3.
            if (!hasCover || (pageNumber + 1) > coverPage)
            {
                int currentPageNumber = pageNumber + 1;
                if (hasCover)
                    currentPageNumber -= coverPage;
                // Each footer is parsed fresh from the template with this page's number and sized
                // to the wrapper's content width.
                ContainerVisual partial = VisualHelper.GetPartVisual<Table>(XamlReader.Parse(StringHelper.WireOneString(footer_Template, "@Page", currentPageNumber.ToString())) as Table, pageWrapperUsed.ContentWidth);
                partial.Offset = pageWrapperUsed.FooterOffsetVector;
                cv.Children.Add(partial);
                partial = VisualHelper.GetPartVisual<Table>(XamlReader.Parse(header_Template) as Table, pageWrapperUsed.ContentWidth);
                partial.Offset = pageWrapperUsed.HeaderOffsetVector;
                cv.Children.Add(partial);
            }
            // The wrapper builds the final page from the combined visual, so each section keeps
            // its own page layout and offsets.
            return pageWrapperUsed.GetPage(cv);
        }

        public override bool IsPageCountValid
        {
            get
            {
                // Valid only when every wrapped paginator reports a valid count.
                foreach (var p in docPaginatorList)
                {
                    if (!p.Paginator.IsPageCountValid)
                        return false;
                }
                return true;
            }
        }

        public override int PageCount
        {
            get 
            {
                // Fixed at construction and includes the cover pages, unlike the total shown in
                // the footer.
                return totalPage;
            }
        }

        public override Size PageSize
        {
            get
            {
                return Constants.A4_Size;
            }
            set
            {
                // Every page is A4, so resizing is refused.
                throw new NotSupportedException();
            }
        }

        public override IDocumentPaginatorSource Source
        {
            get
            {
                return null;
            }
        }
        #endregion
    }
}
