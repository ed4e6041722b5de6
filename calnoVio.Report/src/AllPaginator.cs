/*
 * Presents a whole report as one WPF DocumentPaginator by chaining the paginators held in a list
 * of PageWrapper objects and numbering all their pages as one sequence. When a cover is requested,
 * the constructor first calls AddCover, which inserts the table of contents, author project info
 * and cover wrappers at the front of that list and builds the outline tree exposed by Outline. The
 * constructor then totals the page counts, counts the leading untitled pages as cover pages, and
 * fills the footer and header templates in that order. GetPage maps a global page number to one
 * wrapper and overlays the footer and header on every page past the cover pages.
 */
using calnoVio.Report.Common;
using calnoVio.Report.Model;
using calnoVio.Report.Model.Methods;
using calnoVio.Report.Reports.CoverSheets;
using calnoVio.Report.Reports.Sections;
using calnoVio.Report.Tools;
using calnoVio.ReportCommon;
using calnoVio.ScObj;
using calnoVio.DBObj;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;

namespace calnoVio.Report
{
    public class AllPaginator : DocumentPaginator
    {
        /// <summary>
        /// Ordered page sources whose order is the page order; AddCover, CreateTOC and
        /// SetAuthorInfo insert wrappers into it, so indices shift as the front matter is added.
        /// </summary>
        private List<PageWrapper> docPaginatorList;
        private String header_Template;
        private String footer_Template;
        /// <summary>
        /// Set when CoverTOC or Cover is requested; it turns on the front matter and exempts the
        /// leading cover pages from header, footer and page numbering.
        /// </summary>
        private Boolean hasCover = false;
        private List<AbstractSection> userSections;
        /// <summary>
        /// Sum of every wrapper's page count, cover pages included; PageCount returns it, while the
        /// footer total subtracts coverPage.
        /// </summary>
        private Int32 totalPage = 0;
        /// <summary>
        /// Page count of the leading wrappers with empty titles, counted only when hasCover; these
        /// pages get no header or footer and are left out of displayed numbers.
        /// </summary>
        private Int32 coverPage = 0;
        private DocumentPaginator docPaginator;
        private PageWrapper wrapper;
        private Boolean bShowApprovalBlock;
        private Boolean bCustomApprovalBlock;
        private Scenario governingScenario;
        private String projectDataName;
        private SuperChemsProject proj;
        private Boolean bAuthorProjectInfo;
        private String footerStr;
        /// <summary>
        /// Both SetFooter and SetHeader replace this, so after construction it holds the header
        /// values.
        /// </summary>
        private Dictionary<string, string> dict;
        private OutlineNode coverNode;
        private OutlineNode rootNode;
        private string strCurrentEdition = string.Empty;
        private string strCurrentVersion = string.Empty;
        private string strIOReportVersion = string.Empty;
        private string ScVersion = string.Empty;
        /// <summary>
        /// Placeholder wrappers for attachment sections, each paired with the list index it takes
        /// while the table of contents is generated; AddCover fills it and CreateTOC uses it.
        /// </summary>
        private List<Tuple<int, PageWrapper>> fakeSectionList = new List<Tuple<int, PageWrapper>>();

        /// <summary>
        /// Root of the outline built by AddCover; it stays null when no cover is requested.
        /// </summary>
        public OutlineNode Outline
        {
            get
            {
                return rootNode;
            }
        }

        public AllPaginator(List<PageWrapper> docPaginatorList, int systemCount, ReportArgs args)
        {
            // Set before AddCover runs, because AddCover reads it to decide on the author info
            // page.
            bAuthorProjectInfo = args.HasSection(2, true);

            // The governing scenario of the first system is later used by SetProjectDataName to
            // find the project data.
            ScSystem system = ProjectHelper.Project.SystemList[0];
            this.governingScenario = system.GoverningScenario;

            this.docPaginatorList = docPaginatorList;
            if ((args.ReportTypes.HasFlag(ReportTypeEnum.CoverTOC)) ||
                (args.ReportTypes.HasFlag(ReportTypeEnum.Cover)))
            {
                hasCover = true;
            }

            // AddCover reads userSections to find attachment sections, so it must be assigned
            // before that call.
            this.userSections = args.FixedOptions.SectionList;

            if (hasCover)
            {
                // AddCover inserts front-matter wrappers into docPaginatorList, so it has to run
                // before the counting loops below.
                AddCover(systemCount, args);
            }

            GetVersion();
            this.totalPage = 0;
            this.coverPage = 0;

            // lastBlank ends as the index of the last leading wrapper with an empty Title: for
            // titles empty, empty, then a real title it rises to 2 and drops to 1, so indices 0
            // and 1 count as cover. If the first title is set it is -1 and nothing counts; if
            // every title is empty it equals the list length and every page counts.
            Int32 count = 0;
            Int32 lastBlank = 0;
            foreach (PageWrapper wrapper in docPaginatorList)
            {
                if (string.IsNullOrEmpty(wrapper.Title))
                {
                    lastBlank++;
                }
                else
                {
                    lastBlank--;
                    break;
                }
            }

            foreach (PageWrapper wrapper in docPaginatorList)
            {
                // Without a cover each wrapper is laid out here; with a cover, the wrappers
                // inserted by AddCover already computed their counts there.
                if (!hasCover)
                {
                    wrapper.SetPage();
                    wrapper.Paginator.ComputePageCount();
                }
                int pageCount = wrapper.Paginator.PageCount;
                totalPage += pageCount;
                // Only wrappers up to lastBlank add to coverPage, and only when a cover was
                // requested.
                if (hasCover && count <= lastBlank)
                {
                    coverPage += pageCount;
                }
                count++;
            }
            // SetFooter needs totalPage, coverPage and ScVersion from above; SetHeader runs after
            // it and leaves dict holding the header values.
            SetFooter(args);
            SetHeader(args);
        }

        /// <summary>
        /// Builds the page header template from the file name, vessel revision and current date.
        /// </summary>
        /// <param name="args"></param>
        public void SetHeader(ReportArgs args)
        {
            // The revision comes from the first vessel; the text "Enter Text Here" counts as no
            // revision, a real value becomes "Revision: <value>", and an empty one leaves the
            // header field blank.
            string revNo = ProjectHelper.Project.VesselList[0].RevNo;
            if (revNo.CompareTo("Enter Text Here") == 0)
            {
                revNo = string.Empty;
            }

            if (!string.IsNullOrWhiteSpace(revNo))
            {
                revNo = "Revision: " + revNo;
            }

            // @Date uses the full month name, the day without a leading zero and a four-digit
            // year.
            this.dict = new Dictionary<string, string>() { { "@FileName", args.FileName }, { "@ScVesselVer", revNo }, { "@Date", DateTime.Now.ToString("MMMM d, yyyy") } };
            string strHeader = XamlHelper.LoadString("Others.PageHeader");
            // The template comes from the named XAML string resource, with its placeholders
            // replaced from dict.
            this.header_Template = StringHelper.WireDict(strHeader, this.dict, true);
        }

        public void SetFooter(ReportArgs args)
        {
            // @TotalPages leaves out cover pages, so 12 pages with 2 cover pages shows 10. @Page
            // stays in the template and is filled per page in GetPage.
            this.dict = new Dictionary<string, string>() { { "@Copyright", GetCopyright() }, { "@ScVer", this.ScVersion }, { "@TotalPages", (this.totalPage - this.coverPage).ToString() } };
            // Spec sheet reports use their own footer layout; both layouts are wired from the same
            // values.
            if (args.ReportTypes.HasFlag(ReportTypeEnum.SpecSheet))
            {
                this.footerStr = XamlHelper.LoadString("Others.PageSpecSheetFooter");
                this.footer_Template = StringHelper.WireDict(this.footerStr, this.dict, false);
            }
            else
            {
                this.footerStr = XamlHelper.LoadString("Others.PageFooter");
                this.footer_Template = StringHelper.WireDict(this.footerStr, this.dict, false);
            }
        }

        /// <summary>
        /// Adds the table of contents, author info and cover pages to the front of the report.
        /// </summary>
        /// <param name="systemCount"></param>
        /// <param name="args"></param>
        public void AddCover(int systemCount, ReportArgs args)
        {
            // Attachment sections after the first FixedSection get placeholder wrappers so the
            // table of contents can list them. index tracks where each would sit: the first
            // FixedSection adds nothing, each later one adds the list length, and each attachment
            // takes one slot. For Fixed, Blank A, Fixed, Blank B with 5 wrappers, A gets index 0
            // and B index 6.
            if (userSections != null)
            {
                bool bFixedSection = false;
                int index = 0;
                foreach (AbstractSection section in userSections)
                {
                    if ((!bFixedSection) && (section is FixedSection))
                    {
                        bFixedSection = true;
                    }
                    else if (bFixedSection)
                    {
                        if (section is ReportCommon.BlankAttachment || section is ReportCommon.EmbeddedFileAttachment)
                        {
                            fakeSectionList.Add(new Tuple<int, PageWrapper>(index, new PageWrapper(null, section.Title)));
                            index++;
                        }
                        else if (section is FixedSection)
                        {
                            index += docPaginatorList.Count;
                        }
                    }
                }
            }

            // rootNode must exist before CreateTOC, which passes it to the table of contents
            // helper and adds children to it.
            rootNode = new OutlineNode();
            CreateTOC(args, systemCount);
            // A Cover report shows no approval block; otherwise section flags 3 and 4 set the show
            // and custom approval flags that GenerateCover passes on.
            if (args.ReportTypes.HasFlag(ReportTypeEnum.Cover))
            {
                this.bShowApprovalBlock = false;
                this.bCustomApprovalBlock = false;
            }
            else
            {
                this.bShowApprovalBlock = args.HasSection(3, true);
                this.bCustomApprovalBlock = args.HasSection(4, true);
            }
            // Loads proj, which SetAuthorInfo hands to AuthorHelper.
            SetProjectDataName();
            if (bAuthorProjectInfo && !args.ReportTypes.HasFlag(ReportTypeEnum.Cover))
            {
                SetAuthorInfo();
            }
            // The cover is inserted last, at index 0, so it ends up before the table of contents
            // and the author info.
            if (args.ShowReportCover)
            {
                GenerateCover(args);
            }
            // The root title is set here because SetAuthorInfo overwrites it; UpdatePageCount runs
            // once all children are in place.
            rootNode.Title = "SuperChems™ Report";
            rootNode.UpdatePageCount();
        }

        /// <summary>
        /// Inserts the author project info page after the first page.
        /// </summary>
        public void SetAuthorInfo()
        {
            AuthorHelper help = new AuthorHelper(proj);
            docPaginator = help.GenerateReport();
            wrapper = new PageWrapper(docPaginator);
            // Index 1 puts it after the wrapper at index 0, which is the table of contents when
            // CreateTOC inserted one; a later cover at index 0 then moves it to third place.
            docPaginatorList.Insert(1, wrapper);
            wrapper.SetPage();
            wrapper.Paginator.ComputePageCount();
            OutlineNode authordocinfo = new OutlineNode() { Title = "", PageCount = wrapper.Paginator.PageCount };
            // The outline entry takes the same position as the wrapper, so the outline order
            // matches the page order.
            rootNode.Children.Insert(1, authordocinfo);
            rootNode.Title = "Author Project Info";
            rootNode.UpdatePageCount();
        }

        /// <summary>
        /// Looks up the project data name of the governing scenario and loads its project.
        /// </summary>
        public void SetProjectDataName()
        { 
            // The description key has the form "<scenario name>.scenario.i.Data", with "Default"
            // standing in when there is no governing scenario.
            if(governingScenario!=null)
            {
                projectDataName = SuperHelper.Db.GetDesc(governingScenario.Name + ".scenario.i.Data", "");
            }
            else
            {
                projectDataName = SuperHelper.Db.GetDesc("Default.scenario.i.Data", "");
            }

            // An empty description falls back to DEFAULT; the project is loaded only when that
            // name's .SCD entry holds the name itself, and otherwise proj stays null.
            if (projectDataName == "") { projectDataName = "DEFAULT"; }
            if(projectDataName!="" && SuperHelper.Db.GetDesc(projectDataName + ".SCD", "")==projectDataName)
            {
                proj = new SuperChemsProject(projectDataName);
            }
        }

        /// <summary>
        /// Inserts the cover page at the front of the report.
        /// </summary>
        /// <param name="args"></param>
        public void GenerateCover(ReportArgs args)
        {
            // The approval block flags set in AddCover are passed through, so they must be set
            // before this call.
            docPaginator = CoverHelper.GenerateReport(args.FixedOptions.CoverFontSize, args,bShowApprovalBlock,bCustomApprovalBlock);
            wrapper = new PageWrapper(docPaginator);
            // Index 0 makes the cover the first page of the whole report.
            docPaginatorList.Insert(0, wrapper);
            wrapper.SetPage();
            wrapper.Paginator.ComputePageCount();
            coverNode = new OutlineNode() { Title = "", PageCount = wrapper.Paginator.PageCount };
            rootNode.Children.Insert(0, coverNode);
        }

        /// <summary>
        /// Creates the table of contents, counting attachment sections as placeholder pages.
        /// </summary>
        /// <param name="args"></param>
        /// <param name="systemCount"></param>
        public void CreateTOC(ReportArgs args, int systemCount)
        {
            // Nothing is added when the project has no systems, which leaves rootNode without
            // children.
            if (ProjectHelper.Project.SystemList.Count > 0)
            {
                if (fakeSectionList.Count != 0)
                {
                    // Placeholders go in by ascending index, so each recorded index is its
                    // position once the earlier ones are in place, and the table of contents lists
                    // attachment titles among the real sections.
                    foreach (Tuple<int, PageWrapper> item in this.fakeSectionList)
                    {
                        docPaginatorList.Insert(item.Item1, item.Item2);
                    }
                }
                TableOfContentsHelper tocHelper = new TableOfContentsHelper(docPaginatorList, systemCount);
                docPaginator = tocHelper.GenerateReport(rootNode, true);
                if (fakeSectionList.Count != 0)
                {
                    // Removal runs from the last placeholder back, so each removal leaves the
                    // earlier indices unchanged and the list returns to its prior contents before
                    // the table of contents is added.
                    for (int idx = fakeSectionList.Count; idx > 0; idx--)
                    {
                        docPaginatorList.RemoveAt(fakeSectionList[idx - 1].Item1);
                    }
                }
                wrapper = new PageWrapper(docPaginator);
                // For a Cover report the table of contents is still generated and measured, but it
                // is not inserted and gets no outline entry.
                if (!args.ReportTypes.HasFlag(ReportTypeEnum.Cover))
                {
                    docPaginatorList.Insert(0, wrapper);
                }
                wrapper.SetPage();
                wrapper.Paginator.ComputePageCount();

                if (!args.ReportTypes.HasFlag(ReportTypeEnum.Cover))
                {
                    OutlineNode toc = new OutlineNode() { Title = "Table of Contents", PageCount = wrapper.Paginator.PageCount };
                    rootNode.Children.Insert(0, toc);
                }
            }

        }

        public void GetVersion()
        {
            this.strCurrentEdition = GetEdition();
            strCurrentVersion = SuperHelper.Db.GetDesc("VERSION__", "");
            string revNumber = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
            this.ScVersion = "SuperChems™ " + this.strCurrentEdition + " " + strCurrentVersion + " r " + revNumber;
        }

        public string GetCopyright()
        {
            string copyright = string.Empty;
            object[] objs = System.Reflection.Assembly.GetEntryAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyCopyrightAttribute), true);
            if (objs.Length > 0)
            {
                copyright = ((System.Reflection.AssemblyCopyrightAttribute)objs[0]).Copyright;
            }
            return copyright;
        }

        public string GetEdition()
        {
            string edition = string.Empty;
            string student = "L_StudentEdition";
            string diers = "L_Diers";
            string expert = "L_Expert";
            string owner = "L_Owner";
            string dierslite = "L_DiersLite";
            string enterprise = "L_Enterprise";

            // The flags are checked in order and the first one set wins; L_Owner and L_Enterprise
            // both give "Enterprise Edition", and no set flag gives an empty string.
            if (SuperHelper.Db.GetBool(student, false))
            {
                edition = "Student";
            }
            else if (SuperHelper.Db.GetBool(diers, false))
            {
                edition = "Diers";
            }
            else if (SuperHelper.Db.GetBool(expert, false))
            {
                edition = "Expert";
            }
            else if (SuperHelper.Db.GetBool(owner, false))
            {
                edition = "Enterprise Edition";
            }
            else if (SuperHelper.Db.GetBool(dierslite, false))
            {
                edition = "Diers Lite";
            }
            else if (SuperHelper.Db.GetBool(enterprise, false))
            {
                edition = "Enterprise Edition";
            }

            return edition;
        }

        /// <summary>
        /// Returns the page with its header and footer, except for cover pages.
        /// </summary>
        /// <param name="pageNumber"></param>
        /// <returns></returns>
        public override DocumentPage GetPage(int pageNumber)
        {
            int virtualPageNumber = pageNumber;
            PageWrapper wrapper = null;
            DocumentPaginator documentPaginator = null;
            // Subtracts each wrapper's page count until the remainder fits: with counts 2, 3 and 5
            // and pageNumber 4, the first wrapper leaves 2, which is below 3, so page 2 of the
            // second wrapper is used.
            for (int count = 0; count < this.docPaginatorList.Count; count++)
            {
                wrapper = this.docPaginatorList[count];
                documentPaginator = wrapper.Paginator;
                if (virtualPageNumber < documentPaginator.PageCount)
                {
                    break;
                }
                else
                {
                    virtualPageNumber -= documentPaginator.PageCount;
                }
            }
            ContainerVisual visual = new ContainerVisual();
            DocumentPage documentPage = documentPaginator.GetPage(virtualPageNumber);
            visual.Children.Add(documentPage.Visual);

            // Cover pages, whose 1-based number is within coverPage, are returned without a header
            // or footer.
            if (hasCover && pageNumber + 1 <= this.coverPage)
            {
                return wrapper.GetPage(visual);
            }
            // Displayed numbers restart after the cover: with coverPage 2, pageNumber 2 shows as
            // 1.
            int displayNo = pageNumber + 1;
            if (hasCover && pageNumber + 1 > this.coverPage)
            {
                displayNo -= coverPage;
            }
            // The footer XAML is parsed again for each page with @Page replaced, rendered at the
            // wrapper's content width and moved to its footer offset.
            Table footerTable = XamlReader.Parse(StringHelper.WireOneString(this.footer_Template, "@Page", displayNo.ToString())) as Table;
            ContainerVisual footerVisual = footerTable.GetPartVisual<Table>(wrapper.ContentWidth);
            footerVisual.Offset = wrapper.FooterOffsetVector;
            visual.Children.Add(footerVisual);

            // The header template was fully wired in SetHeader, so it is parsed as it is.
            Table headerTable = XamlReader.Parse(this.header_Template) as Table;
            ContainerVisual headerVisual = headerTable.GetPartVisual<Table>(wrapper.ContentWidth);
            headerVisual.Offset = wrapper.HeaderOffsetVector;
            visual.Children.Add(headerVisual);

            return wrapper.GetPage(visual);
        }

        public override bool IsPageCountValid
        {
            get
            {
                // Valid only when every chained paginator reports a valid count.
                foreach (PageWrapper wrapper in this.docPaginatorList)
                {
                    if (!wrapper.Paginator.IsPageCountValid)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public override int PageCount
        {
            get
            {
                // Includes cover pages, unlike the total shown in the footer.
                return this.totalPage;
            }
        }

        public override Size PageSize
        {
            get
            {
                // Always A4; the setter ignores any assigned size.
                return Constants.A4_Size;
            }
            set
            {
            }
        }

        public override IDocumentPaginatorSource Source
        {
            get
            {
                return null;
            }
        }

        private void CreateObjectBasedCalcPages(List<PageWrapper> list, ReportArgs args)
        {
            // Scenario-based order makes one call per scenario, titled with its name.
            if (args.ReportMethod == ReportMethodEnum.ScenarioBased)
            {
                foreach (Scenario sc in ProjectHelper.Project.ScenarioList)
                {
                    CreateOne(list, sc, sc.Name, args);
                }
            }
            else if (args.ReportMethod == ReportMethodEnum.EquipmentBased)
            {
                // Equipment-based order groups scenarios by vessel name; the first scenario of a
                // vessel gets a "vessel|scenario" title that marks the group start and later ones
                // only the scenario name, and a vessel with no scenarios makes no call.
                foreach (Vessel vessel in ProjectHelper.Project.VesselList)
                {
                    bool bfirst = true;

                    foreach (Scenario sc in ProjectHelper.Project.ScenarioList)
                    {
                        if (sc.Vessel.Name == vessel.Name)
                        {
                            if (bfirst)
                            {
                                CreateOne(list, sc, string.Format("{0}|{1}", vessel.Name, sc.Name), args);
                                bfirst = false;
                            }
                            else
                            {
                                CreateOne(list, sc, sc.Name, args);
                            }
                        }
                    }
                }
            }
            else if (args.ReportMethod == ReportMethodEnum.ModelBased)
            {
                // Model-based order walks model names sorted by display name; each scenario
                // holding the model key makes one call, the break stops repeats when a scenario
                // holds that key twice, and the first such scenario gets a "model name|scenario"
                // title.
                List<KeyValuePair<string, string>> listModelNameDict = Constants.Model_Name_Dict.ToList();
                listModelNameDict.Sort((p1, p2) => p1.Value.CompareTo(p2.Value));
                foreach (KeyValuePair<string, string> pair in listModelNameDict)
                {
                    bool bfirst = true;

                    foreach (Scenario sc in ProjectHelper.Project.ScenarioList)
                    {
                        foreach (ScModel model in sc.ObjectBasedPart.ModelList)
                        {
                            if (model.ModelKey == pair.Key)
                            {
                                if (bfirst)
                                {
                                    CreateOne(list, sc, string.Format("{0}|{1}", pair.Value, sc.Name), args);
                                    bfirst = false;
                                    break;
                                }
                                else
                                {
                                    CreateOne(list, sc, sc.Name, args);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        private void CreateOne(List<PageWrapper> list, Scenario sc, string pageTitle, ReportArgs args)
        {

            Mixture mix = null;
            CapacityScenario capSc = null;
            DBManager db = SuperHelper.Db;
            List<Block> blockList = new List<Block>();
            // The blocks start with the calculation header table and the scenario's applicability
            // notes, followed by notes and a section for each model.
            blockList.Add(SectionObjectBasedHelper.GetCalcHeaderTable(sc));
            blockList.Add(Reports.SectionHelpers.GetNoteListSection("SCENARIO APPLICABILITY", sc.NoteList));

            foreach (ScModel model in sc.ObjectBasedPart.ModelList)
            {
                string methodName = Constants.GetMethodName(sc.Name, model.ModelKey);
                blockList.Add(Reports.SectionHelpers.GetCalcModelNotesSection(sc, model));

                Section section = null;

                // Models keyed "pb1" get no XAML section, so a null entry is added for them;
                // others load "Calculations.<doc name>" and have the calculation object's values
                // wired into it.
                if (model.ModelKey == "pb1")
                {
                   section = null;
                }
                else
                {
                    string docName = model.CalcObj.GetDocName();
                    section = XamlHelper.Load<Section>("Calculations."+docName);
                    model.CalcObj.WireSection(section);
                }
                blockList.Add(section);
            }

            List<Section> capSections = SectionObjectBasedHelper.GetCapacityScenarioSections(sc,args.FixedOptions);
            blockList.AddRange(capSections);

                List<double> outComposition = null;
            // When capacity models exist, the first one's mixture must have as many components as
            // its mole fractions; on a mismatch the problem is logged and the method returns.
            if (sc.ObjectBasedPart.CapModelList.Count>0)
            {
                capSc = sc.ObjectBasedPart.CapModelList[0];
                string mixName = db.GetDesc(capSc.Name + ".scenario.i.Mixture", "");
                mix = ObjectCache.Get<Mixture>(mixName);
                if(mix.MwList.Count != capSc.MoleFractions.Count)
                {
                    Helpers.Global.writeLog(string.Format("For capacity {0}, the mixture {1} has {2} components, but capacity mole fraction only has {3} components! - Scenario bypassed", capSc.Name, mixName, mix.MwList.Count, capSc.MoleFractions.Count),true, null);
                    return;
                }

            }
            else if(sc.ObjectBasedPart.ModelList.Count>0)
            {
                CalcObject model = null;
                if (sc.ObjectBasedPart.ModelList[0].ModelKey != "pb1")
                {
                    model = sc.ObjectBasedPart.ModelList[0].CalcObj;
                    string mixName = db.GetDesc(model.Name + ".scenario.i.Mixture", "");
                    mix = ObjectCache.Get<Mixture>(mixName);

                    // The key loses its "scenario." prefix, so "scenario.apisteam" gives
                    // "apisteam", handled as one component with fraction 1.0; other keys read the
                    // "<name>.scenario.<key>.i.mfrac" array when it exists.
                    string key = model.Key.Substring("scenario.".Length);
                    if (key == "apisteam")
                    {
                        outComposition = new List<double> { 1.0 };
                    }
                    else
                    {
                        string vapKey = string.Format("{0}.scenario.{1}.i.mfrac", model.Name, key);
                        if (db.HasArray(vapKey))
                        {
                            outComposition = db.GetList(vapKey);
                        }
                    }

                    // The component count check is skipped when no composition was found.
                    if(outComposition != null && mix.MwList.Count != outComposition.Count)
                    {
                        Helpers.Global.writeLog(string.Format("For capacity {0}, the mixture {1} has {2} components, but capacity mole fraction only has {3} components! - Scenario bypassed", model.Name, mixName, mix.MwList.Count, outComposition.Count), true, null);
                        return;
                    }
                }
            }
        }
    }
}
