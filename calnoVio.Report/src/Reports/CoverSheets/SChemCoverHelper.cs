/*
 * Builds WPF flow-document cover pages and related front matter for reports. Each generator loads
 * a XAML template by name, fills named elements by passing keyword dictionaries and a project
 * object to ObjectHelper, adds logo images, and returns the document's paginator. SChemCoverHelper
 * and CoverHelper.GenerateReport pick a cover template from a font-size code and take author data
 * from a SuperChemsProject located through the single system's governing scenario. AuthorHelper
 * fills author, client and project sections from one SuperChemsProject, and
 * ScBasedCoverSheetHelperII lists numbered project comments in a table.
 * CoverHelper.ShrinkToSinglePage first shrinks fonts and then truncates paragraph text until the
 * cover paginates to one page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using calnoVio.Report.Model;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;

namespace calnoVio.Report.Reports.CoverSheets
{
    /// <summary>
    /// Produces the SuperChems client cover, whose only project-specific content is the author note
    /// and the PNOTE text.
    /// </summary>
    public static class SChemCoverHelper
    {
        /// <summary>
        /// Generate cover page for SuperChems Client Document.
        /// </summary>
        public static DocumentPaginator GenerateReport(int coverFontSizeType)
        {
            FlowDocument flowDoc;
            string author = "";

            var keyWords = new Dictionary<string, string>();
            // Codes 0, 2 and 3 select the small, large and extra-large templates; any other value,
            // including 1, falls through to the SChemCover template.
            if (coverFontSizeType == 0)
            {
                flowDoc = XamlHelper.Load("CoverSheets.CoverSmall");
            }
            else if (coverFontSizeType == 2)
            {
                flowDoc = XamlHelper.Load("CoverSheets.CoverLarge");
            }
            else if (coverFontSizeType == 3)
            {
                flowDoc = XamlHelper.Load("CoverSheets.CoverExtraLarge");
            }
            else
            {
                flowDoc = XamlHelper.Load("CoverSheets.SChemCover");
            }

            // The author note is filled only when the project has exactly one system; with zero or
            // several systems the author_note paragraph keeps its template content.
            if (ProjectHelper.Project.SystemList.Count == 1)
            {
                Scenario sc = ProjectHelper.Project.SystemList[0].GoverningScenario;
                if (sc != null)
                {
                    //To handle the scenario DESC.
                    var descFile = SuperHelper.Db.GetDesc(String.Format("{0}.scenario.i.Data", sc.Name), "");
                    // The second GetDesc argument is the fallback, so an empty result means the
                    // scenario has no description name to follow.
                    if (descFile != "")
                    {
                        // The project is loaded only when the "<name>.SCD" entry's description
                        // equals the name itself; otherwise nothing is wired and no DEFAULT
                        // fallback is used.
                        if (SuperHelper.Db.GetDesc(String.Format("{0}.SCD", descFile), "") == descFile)
                        {
                            SuperChemsProject proj = new SuperChemsProject(descFile);
                            author = proj.Author;
                            var para_AuthorString = flowDoc.FindName("author_note") as Paragraph;
                            // keyWords is created empty at the start of the method and only one
                            // branch runs, so this Add cannot hit a duplicate key.
                            keyWords.Add("@Author", author);
                            ObjectHelper.WireDictObject(para_AuthorString, keyWords, proj);
                        }
                    }
                }
                else
                {
                    // When the single system has no governing scenario, the project named
                    // "DEFAULT" supplies the author instead.
                    SuperChemsProject proj = new SuperChemsProject("DEFAULT");
                    author = proj.Author;
                    var para_AuthorString = flowDoc.FindName("author_note") as Paragraph;
                    keyWords.Add("@Author", proj.Author);
                    ObjectHelper.WireDictObject(para_AuthorString, keyWords, proj);
                }
            }

            var para_pnote = flowDoc.FindName("para_pnote") as Paragraph;
            string pNote = null;
            // When the PNOTE entry exists, its text replaces the first Run of para_pnote;
            // otherwise the template text stays.
            if (SuperHelper.Db.TryGetVarEntryDesc(String.Format("PNOTE. 1.txt"), out pNote))
            {
                (para_pnote.Inlines.FirstInline as Run).Text = pNote;
            }

            var para_ioApproveNote = flowDoc.FindName("ioApproval_note") as Paragraph;
            var para_chApproveNote = flowDoc.FindName("chApproval_note") as Paragraph;

            ImageHelper.AddToCell(flowDoc.FindName("logoCell") as TableCell, Stretch.Uniform, ImageHelper.MainLogo);

            // The template's first block is used as a BlockUIContainer whose child becomes a
            // second logo, 100 units wide and anchored top-left.
            BlockUIContainer blockUI = flowDoc.Blocks.FirstBlock as BlockUIContainer;
            Image img = new Image();
            img.Width = 100;
            img.Stretch = ImageHelper.GetCurrentImageStretch();
            img.HorizontalAlignment = HorizontalAlignment.Left;
            img.VerticalAlignment = VerticalAlignment.Top;
            img.Source = ImageHelper.PSOLogo;
            blockUI.Child = img;

            // The cover background image is applied as a brush over the whole document.
            ImageBrush imgBrush = new ImageBrush();
            imgBrush.ImageSource = ImageHelper.CoverBackground;
            flowDoc.Background = imgBrush;

            return ((IDocumentPaginatorSource)flowDoc).DocumentPaginator;
        }
    }

    /// <summary>
    /// Fills the three sections of the Author cover template (author, client, project) from a
    /// single SuperChemsProject.
    /// </summary>
    public class AuthorHelper
    {
        private SuperChemsProject scProject;

        /// <summary>
        /// Uses the first entry of ProjectHelper.SuperChemsProjectList and throws
        /// ApplicationException when that list is empty.
        /// </summary>
        public AuthorHelper()
        {
            List<SuperChemsProject> scProjects = ProjectHelper.SuperChemsProjectList;
            if (scProjects.Count == 0)
            {
                throw new System.ApplicationException("Cannot find 'Author and Project Information'!");
            }
            scProject = scProjects[0];
        }

        /// <summary>
        /// Supports both pub /non pub.
        /// </summary>
        public AuthorHelper(SuperChemsProject scProject)
        {
            this.scProject = scProject;
        }

        public DocumentPaginator GenerateReport()
        {
            FlowDocument flowDoc = XamlHelper.Load("CoverSheets.Author");
            Section author_sec = flowDoc.FindName("sec_author") as Section;
            Dictionary<string, string> keyWords = new Dictionary<string, string>();
            // A non-blank personal author takes precedence: only the "Author:" label is set and no
            // "@Author" keyword is added here; the company is used only when the author is blank.
            if (scProject.Author != null && scProject.Author.Trim().Length > 0)
            {
                keyWords.Add("@Type", "Author:");
            }
            else if (scProject.AuthorCompany != null && scProject.AuthorCompany.Trim().Length > 0)
            {
                keyWords.Add("@Type", "Author Company:");
                keyWords.Add("@Author", scProject.AuthorCompany);
                // Removal order matters: the third block is removed before the second, because
                // removing the second first would make FirstBlock.NextBlock.NextBlock point at the
                // original fourth block. With blocks A, B, C, D the result is A, D.
                author_sec.Blocks.Remove(author_sec.Blocks.FirstBlock.NextBlock.NextBlock);
                author_sec.Blocks.Remove(author_sec.Blocks.FirstBlock.NextBlock);
            }
            else
            {
                keyWords.Add("@Type", "");
            }

            // Both address lines are added in every branch, so AuthorAddress must be non-null
            // whatever the author fields hold.
            keyWords.Add("@Line1", scProject.AuthorAddress.Line1);
            keyWords.Add("@Line2", scProject.AuthorAddress.Line2);
            ObjectHelper.WireDictObject(author_sec, keyWords, scProject);

            Section client_sec = flowDoc.FindName("sec_client") as Section;
            // Each section gets a new dictionary because the sections reuse "@Type", "@Line1" and
            // "@Line2", and Dictionary.Add throws ArgumentException on a duplicate key.
            keyWords = new Dictionary<string, string>();

            if (scProject.Client != null && scProject.Client.Trim().Length > 0)
            {
                keyWords.Add("@Type", "Client:");
            }
            else if (scProject.ClientCompany != null && scProject.ClientCompany.Trim().Length > 0)
            {
                keyWords.Add("@Type", "Client Company:");
                keyWords.Add("@Client", scProject.ClientCompany);
                client_sec.Blocks.Remove(client_sec.Blocks.FirstBlock.NextBlock.NextBlock);
                client_sec.Blocks.Remove(client_sec.Blocks.FirstBlock.NextBlock);
            }
            else
            {
                keyWords.Add("@Type", "");
            }

            keyWords.Add("@Line1", scProject.ClientAddress.Line1);
            keyWords.Add("@Line2", scProject.ClientAddress.Line2);
            ObjectHelper.WireDictObject(client_sec, keyWords, scProject);

            Section project_sec = flowDoc.FindName("sec_project") as Section;
            keyWords = new Dictionary<string, string>();

            // Each label below is set to its caption only when the matching field is non-blank,
            // and to an empty string otherwise, so an unfilled role prints no caption.
            if (scProject.ProjectName != null && scProject.ProjectName.Trim().Length > 0)
            {
                keyWords.Add("@Type", "Project:");
            }
            else
            {
                keyWords.Add("@Type", "");
            }

            if (scProject.SupervisorName != null && scProject.SupervisorName.Trim().Length > 0)
            {
                keyWords.Add("@SupervisorLabel", "Supervisor: ");
            }
            else
            {
                keyWords.Add("@SupervisorLabel", "");
            }

            if (scProject.ProjectEngineer != null && scProject.ProjectEngineer.Trim().Length > 0)
            {
                keyWords.Add("@EngineerLabel", "Engineer: ");
            }
            else
            {
                keyWords.Add("@EngineerLabel", "");
            }

            if (scProject.ProjectPSS != null && scProject.ProjectPSS.Trim().Length > 0)
            {
                keyWords.Add("@PSSLabel", "Pressure Safety Specialist: ");
            }
            else
            {
                keyWords.Add("@PSSLabel", "");
            }

            if (scProject.ProjectDesigner != null && scProject.ProjectDesigner.Trim().Length > 0)
            {
                keyWords.Add("@DesignerLabel", "Design Engineer: ");
            }
            else
            {
                keyWords.Add("@DesignerLabel", "");
            }

            if (scProject.ProjectPKP != null && scProject.ProjectPKP.Trim().Length > 0)
            {
                keyWords.Add("@PKPLabel", "Process Knowledge Person: ");
            }
            else
            {
                keyWords.Add("@PKPLabel", "");
            }

            ObjectHelper.WireDictObject(project_sec, keyWords, scProject);

            return ((IDocumentPaginatorSource)flowDoc).DocumentPaginator;
        }
    }

    /// <summary>
    /// Loads the comments cover template once in the constructor; both CreateReport overloads fill
    /// that same document instance.
    /// </summary>
    public class ScBasedCoverSheetHelperII
    {
        private FlowDocument flowDoc;
        public ScBasedCoverSheetHelperII()
        {
            flowDoc = XamlHelper.Load("CoverSheets.CoverSheetIIScBased");
        }

        /// <summary>
        /// Returns the bare paginator, while the parameterless overload wraps it in a PageWrapper.
        /// </summary>
        public DocumentPaginator CreateReport(List<PageWrapper> pageWrapperList)
        {
            FillCommentsTable();
            ImageHelper.AddMainLogoToCell(XamlHelper.GetElementByName<TableCell>(flowDoc.FindName("header") as Table, "logoCell"));
            return ((IDocumentPaginatorSource)flowDoc).DocumentPaginator;
        }

        public PageWrapper CreateReport()
        {
            FillCommentsTable();
            ImageHelper.AddMainLogoToCell(XamlHelper.GetElementByName<TableCell>(flowDoc.FindName("header") as Table, "logoCell"));
            // Wraps the paginator in a PageWrapper titled "Study Summary".
            return new PageWrapper(((IDocumentPaginatorSource)flowDoc).DocumentPaginator, "Study Summary", 5, -1);
        }

        private void FillCommentsTable()
        {
            Section topSection = XamlHelper.GetTopBlock<Section>(flowDoc, "sec_comments");
            TableRowGroup rowsGroup = XamlHelper.GetTrg(topSection, "trg_comments");
            // The first row is serialized with XamlWriter as a template and the group is then
            // emptied. A WPF element can have only one parent, so each comment gets a freshly
            // parsed copy of that row instead of the same instance added repeatedly.
            string templateRowString = XamlWriter.Save(rowsGroup.Rows[0]);
            rowsGroup.Rows.Clear();

            List<string> cmtList = ProjectHelper.GetCommentForAll();
            // Numbering starts at 1: comments "a" and "b" become rows "1 | a" and "2 | b"; an
            // empty comment list leaves the table with no rows.
            int i = 1;
            foreach (string aCmt in cmtList)
            {
                TableRow updatedRow = XamlReader.Parse(templateRowString) as TableRow;
                (((updatedRow.Cells[0].Blocks.FirstBlock as Paragraph).Inlines.FirstInline) as Run).Text = (i++) + "";
                ((updatedRow.Cells[1].Blocks.FirstBlock as Paragraph).Inlines.FirstInline as Run).Text = aCmt;
                rowsGroup.Rows.Add(updatedRow);
            }
        }
    }

    public static class CoverHelper
    {
        /// <summary>
        /// Recursively collects paragraphs from a block. A Table is searched through its row
        /// groups, rows, cells and their blocks; a Paragraph yields itself; any other block type,
        /// such as a Section or List, yields nothing, so paragraphs nested in it are not collected.
        /// </summary>
        public static IEnumerable<Paragraph> FindParagraphs(Block block)
        {
            Table table = block as Table;
            if (table != null)
            {
                IEnumerable<Paragraph> z = table.RowGroups
                    .SelectMany(x => x.Rows)
                    .SelectMany(x => x.Cells)
                    .SelectMany(x => x.Blocks)
                    .SelectMany(FindParagraphs);
                return z;
            }

            Paragraph p = block as Paragraph;
            if (p != null) return new[] { p };

            return new Paragraph[0];
        }

        /// <summary>
        /// Each pass gathers the paragraphs of every top-level block except the one named "header".
        /// While all of them are at font size 7 or more, each shrinks by 1; once any is below 7,
        /// text is truncated instead. A 9-point paragraph goes 9→8→7→6 over three passes, and the
        /// fourth pass starts truncating. The loop ends only when the page count reaches 1.
        /// </summary>
        public static void ShrinkToSinglePage(FlowDocument flowDoc)
        {
            //Assume only one page at start

            DocumentPaginator pager = ((IDocumentPaginatorSource)flowDoc).DocumentPaginator;
            pager.ComputePageCount();
            if (pager.PageCount > 1)
            {
                int characterMax = 1000;
                int fontMin = 7;
                do
                {
                    // The paragraph list is rebuilt on every pass because TrimContent replaces
                    // paragraph text.
                    Paragraph[] paragraphs = flowDoc.Blocks
                        .Where(l => l.Name != "header")
                        .SelectMany(FindParagraphs)
                        .ToArray();

                    if (paragraphs.All(l => l.FontSize >= fontMin))
                    {
                        // Select is lazy, so ToArray is what actually runs the font-size changes;
                        // without it nothing would shrink and the loop would not end.
                        paragraphs
                            .Select(l => { var z = l.FontSize; l.FontSize = z - 1.0; return z; })
                            .ToArray();
                    }
                    else
                    {
                        // characterMax is decremented per paragraph and keeps falling across
                        // passes. The first truncating pass gives paragraphs limits of 1000, 999,
                        // 998 and so on, and the next pass continues from the last value, so each
                        // pass tightens the limits.
                        paragraphs
                            .Select(l => TrimContent(l, characterMax--))
                            .ToArray();
                    }
                    // The page count is recomputed after each change so the loop condition sees
                    // the new layout.
                    pager.ComputePageCount();
                }
                while (pager.PageCount > 1);
            }
        }

        /// <summary>
        /// Three characters are reserved for the ellipsis. With characterMax 1000, a 1200-character
        /// paragraph is cut to 997, trailing whitespace is trimmed and "..." is appended, giving at
        /// most 1000 characters. Text of 997 characters or fewer is left unchanged. Returns the
        /// paragraph so the method can be used inside Select.
        /// </summary>
        public static object TrimContent(Paragraph p, int characterMax)
        {
            TextRange range = new TextRange(p.ContentStart, p.ContentEnd);

            characterMax -= 3;
            if (range.Text.Length > characterMax)
            {
                string z = range.Text;
                z = z.Substring(0, characterMax);
                z = z.TrimEnd();
                z += "...";
                // Newlines are replaced with carriage returns before the text is written back
                // through the TextRange.
                z = z.Replace('\n', '\r');
                range.Text = z;
            }
            return p;
        }

        /// <summary>
        /// Like the SChems cover, but with the default "Cover" template and more fields.
        /// bShowApprovalBlock keeps or removes the tab_data table; bCustomApprovalBlock lets
        /// non-empty author, client and supervisor labels from args replace the defaults.
        /// </summary>
        public static DocumentPaginator GenerateReport(int coverFontSizeType, ReportCommon.ReportArgs args, bool bShowApprovalBlock = true, bool bCustomApprovalBlock = false)
        {
            Paragraph approvalStringTop;

            var keyWords = new Dictionary<string, string>();
            FlowDocument flowDoc;
            if (coverFontSizeType == 0)
            {
                flowDoc = XamlHelper.Load("CoverSheets.CoverSmall");
            }
            else if (coverFontSizeType == 2)
            {
                flowDoc = XamlHelper.Load("CoverSheets.CoverLarge");
            }
            else if (coverFontSizeType == 3)
            {
                flowDoc = XamlHelper.Load("CoverSheets.CoverExtraLarge");
            }
            else
            {
                flowDoc = XamlHelper.Load("CoverSheets.Cover");
            }

            flowDoc = DisplayApprovalBlock(flowDoc, bShowApprovalBlock);
            bool isObjectBased = ProjectHelper.Project is ObjectBasedProject;
            SuperChemsProject project = null;
            // Object-based projects skip the scenario lookup. Any failed lookup leaves project
            // null, and it is then replaced by "DEFAULT", so project is never null below.
            if (!isObjectBased && ProjectHelper.Project.SystemList.Count == 1)
            {
                Scenario sc = ProjectHelper.Project.SystemList[0].GoverningScenario;
                if (sc != null)
                {
                    //To handle the scenario DESC.
                    var descFile = SuperHelper.Db.GetDesc(String.Format("{0}.scenario.i.Data", sc.Name), "");
                    if (descFile != "")
                    {
                        if (SuperHelper.Db.GetDesc(String.Format("{0}.SCD", descFile), "") == descFile)
                        {
                            project = new SuperChemsProject(descFile);
                        }
                    }
                }
            }

            if (project == null)
            {
                project = new SuperChemsProject("DEFAULT");
            }


            //To handle the AuthorString.
            var authorString = flowDoc.FindName("author_string") as Paragraph;

            // keyWords accumulates across the following sections, so each WireDictObject call
            // receives every key added so far. The keys are distinct, which keeps Add from
            // throwing.
            if (bCustomApprovalBlock && !String.IsNullOrEmpty(args.ProjAuthor))
            {
                keyWords.Add("@AuthorString", args.ProjAuthor + " : ");
            }
            else
            {
                keyWords.Add("@AuthorString", args.DefaultProjAuthor + " : ");
            }

            ObjectHelper.WireDictObject(authorString, keyWords, project);

            //To handle the ClientString.
            var clientString = flowDoc.FindName("client_string") as Paragraph;
            if (bCustomApprovalBlock && !String.IsNullOrEmpty(args.ProjClient))
            {
                keyWords.Add("@ClientString", args.ProjClient + " : ");
            }
            else
            {
                keyWords.Add("@ClientString", args.DefaultProjClient + " : ");
            }

            ObjectHelper.WireDictObject(clientString, keyWords, project);

            //To handle the SupervisorString.
            var supervisorString = flowDoc.FindName("supervisor_string") as Paragraph;

            if (bCustomApprovalBlock && !String.IsNullOrEmpty(args.ProjSupervisor))
            {
                keyWords.Add("@SupervisorString", args.ProjSupervisor + " : ");
            }
            else
            {
                keyWords.Add("@SupervisorString", args.DefaultProjSuper + " : ");
            }

            ObjectHelper.WireDictObject(supervisorString, keyWords, project);

            string author = project.Author;
            var para_AuthorString = flowDoc.FindName("author_note") as Paragraph;
            keyWords.Add("@Author", author);
            ObjectHelper.WireDictObject(para_AuthorString, keyWords, project);

            //To get the supervisor from the database.
            project.SupervisorName = ProjectHelper.GetSupervisorName();

            var para_SupervisorString = flowDoc.FindName("supervisor_note") as Paragraph;
            keyWords.Add("@Supervisor", project.SupervisorName);
            ObjectHelper.WireDictObject(para_SupervisorString, keyWords, project);

            var para_pnote = flowDoc.FindName("para_pnote") as Paragraph;
            string pNote = null;
            if (SuperHelper.Db.TryGetVarEntryDesc(String.Format("PNOTE. 1.txt"), out pNote))
            {
                (para_pnote.Inlines.FirstInline as Run).Text = pNote;
            }

            //To handle the Approval block
            var para_ioApproveNote = flowDoc.FindName("ioApproval_note") as Paragraph;
            var para_chApproveNote = flowDoc.FindName("chApproval_note") as Paragraph;

            //To handle the Vessel Version information in the bottom approval block, left side.
            string vesselVerString = string.Empty;
            // The VesselVer paragraph is optional in the templates. Clear leaves only
            // "@ScVesselVerCover" to be wired. RevNo "B" yields "Rev: B", while the placeholder
            // "Enter Text Here" or a blank value yields an empty string.
            approvalStringTop = flowDoc.FindName("VesselVer") as Paragraph;
            if (approvalStringTop != null)
            {
                try
                {
                    Vessel myVessel = ProjectHelper.Project.VesselList[0];
                    if (myVessel.RevNo.CompareTo("Enter Text Here") != 0 && !String.IsNullOrWhiteSpace(myVessel.RevNo))
                    {
                        vesselVerString = "Rev: " + myVessel.RevNo;


                    }
                    keyWords.Clear();
                    keyWords.Add("@ScVesselVerCover", vesselVerString);
                }
                catch (Exception ex)
                {
                    // Reached if the first vessel is missing or RevNo cannot be compared. Clear
                    // has not run at that point, so earlier keys are still present and are wired
                    // along with the empty version string.
                    keyWords.Add("@ScVesselVerCover", vesselVerString);
                    Messenger.Show("No Vessel Found", true, true);
                    string msg = ex.Message;
                }

                ObjectHelper.WireDictObject(approvalStringTop, keyWords, project);
            }

            // Unlike the SChems cover, the logo cell is optional here.
            var logoCell = flowDoc.FindName("logoCell") as TableCell;
            if (logoCell != null)
            {
                ImageHelper.AddToCell(logoCell, Stretch.Uniform, ImageHelper.MainLogo);
            }

            BlockUIContainer blockUI = flowDoc.Blocks.FirstBlock as BlockUIContainer;
            Image img = new Image();
            img.Width = 100;
            img.Stretch = ImageHelper.GetCurrentImageStretch();
            img.HorizontalAlignment = HorizontalAlignment.Left;
            img.VerticalAlignment = VerticalAlignment.Top;
            img.Source = ImageHelper.PSOLogo;
            blockUI.Child = img;

            ImageBrush imgBrush = new ImageBrush();
            imgBrush.ImageSource = ImageHelper.CoverBackground;
            flowDoc.Background = imgBrush;

            // The footer is anchored at ParagraphTop while the content is shrunk and set back to
            // ContentBottom afterwards. If shrinking throws, only a message is shown and the
            // anchor stays at ParagraphTop.
            try
            {
                Figure footer = flowDoc.FindName("footer") as Figure;
                if (footer != null)
                {
                    footer.VerticalAnchor = FigureVerticalAnchor.ParagraphTop;
                }
                ShrinkToSinglePage(flowDoc);
                if (footer != null)
                {
                    footer.VerticalAnchor = FigureVerticalAnchor.ContentBottom;
                }
            }
            catch (Exception ex)
            {
                Messenger.Show("Cannot Shrink Cover Page Content To Fit", true, true);
                string msg = ex.Message;
            }

            return ((IDocumentPaginatorSource)flowDoc).DocumentPaginator;
        }

        /// <summary>
        /// The tab_data table must exist in the template. It is removed when bShowApprovalBlock is
        /// false, and the same document instance is returned.
        /// </summary>
        public static FlowDocument DisplayApprovalBlock(FlowDocument flowDoc, bool bShowApprovalBlock = true)
        {
            Table tableData = XamlHelper.GetElementByName<Table>(flowDoc, "tab_data");
            TableRowGroup trg_screen = tableData.RowGroups[0];

            if (!bShowApprovalBlock)
            {
                flowDoc.Blocks.Remove(tableData);
            }
            return flowDoc;
        }
    }
}
