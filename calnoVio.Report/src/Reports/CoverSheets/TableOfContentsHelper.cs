/*
 * Builds a table-of-contents FlowDocument and a matching outline tree from an ordered list of page
 * wrappers. GenerateReport clones section, row and subtitle templates out of a XAML template, then
 * walks the wrappers in order. It starts a new heading block whenever the section number changes
 * or a title carries a '|' subtitle, and fills a row per entry with a dot-leader title and a
 * running start page. MeasureText and MeasureWord wrap titles using glyph widths that
 * SetMeasureParams caches in static fields, so it must run before them. Static last-entry fields
 * suppress repeated rows and keep their values between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Documents;
using System.Windows.Markup;
using calnoVio.ReportCommon;
using System.Windows.Media;
using calnoVio.Report.Tools;

namespace calnoVio.Report.Reports.CoverSheets
{
    public class TableOfContentsHelper
    {

        /// <summary>
        /// Headings looked up by section number, so the position of each string must match the
        /// index constant of the same meaning below.
        /// </summary>
        private static readonly List<string> SectionTitles = new List<string>
        {
            @"RELIEF SYSTEM SUMMARY",
            @"EQUIPMENT SUMMARY",
            @"OVERPRESSURE SCENARIO REPORT",
            @"SCENARIOS AND CALCULATIONS",
            @"RELIEF DEVICE SUMMARY",
            @"PRESSURE SAFETY APPROVAL",
            @"SCENARIO RATIONALE REPORT",
            @"PIPING ISOMETRICS",
            @"COVER SHEET",
            @"CHEMICAL MIXTURE",
            @"CHEMICAL REACTION",
            @"DAMAGE CRITERIA",
            @"SITE",
            @"SPILL SURFACE",
            @"STREAM",
            @"SPEC SHEET",
            @"PS FLOW DIAGRAMS",
            "Control Valve",
            "FRAGMENT TRAJECTORY",
            "Fault Tree Diagram",
            "PFD DIAGRAMS",
            "Noise Summary"
        };

        /// <summary>
        /// Section numbers used as indexes into SectionTitles; renumbering one without reordering
        /// the list shows the wrong heading.
        /// </summary>
        public const int Relief_System_Summary = 0;
        public const int Equipment_Summary = 1;
        public const int Overpressure_Scenario_Report = 2;
        public const int Scenario_Calculations = 3;
        public const int Relief_Device_Summary = 4;
        public const int Pressure_Safety_Approval = 5;
        public const int Scenario_Rationale = 6;
        public const int Piping_Layout = 7;
        public const int Cover_Sheet = 8;
        public const int Mixture = 9;
        public const int Reaction = 10;
        public const int Damage_Criteria = 11;
        public const int Site = 12;
        public const int Spill_Surface = 13;
        public const int Stream = 14;
        public const int Spec_Sheet = 15;
        public const int PSOD_Diagram = 16;
        public const int Control_Valve = 17;
        public const int FragmentTrajectory = 18;
        public const int FaultTree_Diagram = 19;
        public const int PFD_Diagram = 20;
        public const int Noise_Summary = 21;
        /// <summary>
        /// The order of this list fixes both the order of entries and the running page numbers.
        /// </summary>
        private List<PageWrapper> docPaginatorList;
        private List<string> userFiles;
        /// <summary>
        /// Width, in device-independent units, that a title line plus its dot leader may fill
        /// before wrapping.
        /// </summary>
        private const double dotCellWidth = 508.8;
        /// <summary>
        /// The value -1 marks the glyph metrics as not measured yet; GenerateReport measures them
        /// only while this is negative, so it happens once per process.
        /// </summary>
        private static double spaceDotWidth = -1;
        private static double spaceWidth = -1;
        
        private int systemCount;

        /// <summary>
        /// Caches the typeface, font size and the widths of a space and a space-plus-dot pair,
        /// taken from the first run of the template row's second cell.
        /// </summary>
        private static void SetMeasureParams(TableRowGroup rowGroup)
        {
            Run run1 = (((rowGroup.Rows[0].Cells[1].Blocks.FirstBlock) as Paragraph).Inlines.FirstInline) as Run;
            FontFamily fontFamilyTemp = run1.FontFamily;
            Typeface typeface = new Typeface(run1.FontFamily, run1.FontStyle, run1.FontWeight, run1.FontStretch);
            if (!typeface.TryGetGlyphTypeface(out glyphTypeface))
                throw new InvalidOperationException("No glyphtypeface found");

            fontSize = run1.FontSize;
            // Character codes 46 and 32 are '.' and ' '; advance widths are in em units, so
            // multiplying by the font size gives layout units.
            ushort glyphIndex = (glyphTypeface.CharacterToGlyphMap[46]);
            double dotStep = glyphTypeface.AdvanceWidths[glyphIndex] * fontSize;
            glyphIndex = (glyphTypeface.CharacterToGlyphMap[32]);
            spaceWidth = glyphTypeface.AdvanceWidths[glyphIndex] * fontSize;

            // Each leader step appends " ." so one step costs a space plus a dot.
            spaceDotWidth = spaceWidth + dotStep;
        }

        /// <summary>
        /// Word-wraps txt into lines no wider than dotCellWidth and pads only the last line with "
        /// ." pairs up to the right edge. Input with no words, such as an empty string, yields an
        /// empty list.
        /// </summary>
        public static List<string> MeasureText(string txt)
        {
            List<string> lines = new List<string>();
            string[] words = txt.Split(' ');
            StringBuilder sb = new StringBuilder();
            int wcnt;
            double lineWidth = dotCellWidth;
            for (int i = 0; i < words.Length; i++)
            {
                string word = words[i];

                // The first word on a line is hard-split into fragments when it alone is wider
                // than the line; each fragment that fits becomes its own line and the remainder is
                // measured again.
                if (sb.Length == 0)
                {
                    double wordWidth;
                    while (true)
                    {
                        wordWidth = MeasureWord(word, lineWidth, out wcnt);
                        if (wcnt == -1)
                        {
                            sb.Append(word);
                            lineWidth -= wordWidth;
                            break;
                        }
                        else
                        {
                            lines.Add(word.Substring(0, wcnt));
                            word = word.Substring(wcnt);
                        }
                    }
                }
                else if (lineWidth >= spaceWidth)
                {
                    // The space is charged before the next word is measured, so a word must fit
                    // after the space to stay on this line.
                    sb.Append(' ');
                    lineWidth -= spaceWidth;
                    double wordWidth = MeasureWord(word, lineWidth, out wcnt);
                    if (wcnt == -1)
                    {
                        sb.Append(word);
                        lineWidth -= wordWidth;
                    }
                    else
                    {
                        lines.Add(sb.ToString());
                        sb.Clear();
                        lineWidth = dotCellWidth;
                        // Stepping i back makes the loop retry the same word as the first word of
                        // a fresh line.
                        i--;
                    }
                }
                else
                {
                    // Too little room is left even for a space, so the line is closed and the word
                    // retried on a new line.
                    lines.Add(sb.ToString());
                    sb.Clear();
                    lineWidth = dotCellWidth;
                    i--;
                }
            }
            if (sb.Length > 0)
            {
                // Leader pairs fill the remaining width rounded down, e.g. 100 units left with
                // spaceDotWidth 10 gives 10 " ." pairs.
                int cnt = (int)(lineWidth / spaceDotWidth);
                for (int i = 0; i < cnt; i++)
                {
                    sb.Append(" .");
                }
                lines.Add(sb.ToString());
            }
            return lines;

        }
        private static GlyphTypeface glyphTypeface = null;

        /// <summary>
        /// Sums glyph advance widths until the total exceeds maxWidth; breakCount stays -1 when the
        /// whole word fits, otherwise it is the count of characters that fit.
        /// </summary>
        public static double MeasureWord(string word, double maxWidth, out int breakCount)
        {
            breakCount = -1;
            double totalWidth = 0;
            for (int i = 0; i < word.Length; i++)
            {
                ushort glyphIndex = (glyphTypeface.CharacterToGlyphMap[word[i]]);
                double width = glyphTypeface.AdvanceWidths[glyphIndex] * fontSize;
                totalWidth += width;
                if (totalWidth > maxWidth)
                {
                    // e.g. maxWidth 20 with 8-unit glyphs: after the third glyph the total is 24,
                    // so breakCount is 2 and 24 is returned, including the glyph that overflowed.
                    breakCount = i;
                    return totalWidth;
                }

            }
            return totalWidth;
        }

        private static double fontSize;

        public TableOfContentsHelper(List<PageWrapper> docPaginatorList, int systemCount)
        {
            this.docPaginatorList = docPaginatorList;
            this.systemCount = systemCount;
        }
        
        /// <summary>
        /// Static, so a title and section that match the last entry of an earlier call also
        /// suppress the first row of this call.
        /// </summary>
        static string strLastEntry;
        static int iLastSection;

        /// <summary>
        /// Returns the paginator of the built document and, as a side effect, adds section,
        /// subtitle and entry nodes under rootNode and sets each wrapper's page.
        /// </summary>
        public DocumentPaginator GenerateReport(OutlineNode rootNode, bool isKeyBased)
        {
            FlowDocument doc = XamlHelper.Load("CoverSheets.TableOfContents");
            Section sectionTemplate = doc.Blocks.LastBlock as Section;
            Table table1 = sectionTemplate.Blocks.LastBlock as Table;
            TableRowGroup rowGroup1 = table1.RowGroups[0];

            TableRow rowTemplate = rowGroup1.Rows[0];

            // The paragraph just before the table is the subtitle template; it is saved as XAML
            // and removed so cloned sections do not carry it.
            Paragraph titleTemplate = table1.PreviousBlock as Paragraph;
            string titleTemplateStr = XamlWriter.Save(titleTemplate);

            sectionTemplate.Blocks.Remove(titleTemplate);

            // Metrics are read from the template row before its rows are cleared, since
            // SetMeasureParams reads the first row.
            if (spaceDotWidth < 0)
                SetMeasureParams(rowGroup1);

            string rowStr = XamlWriter.Save(rowTemplate);

            rowGroup1.Rows.Clear();

            // The section is saved after its rows are removed, so every clone starts with a
            // heading paragraph and an empty table.
            string sectionStr = XamlWriter.Save(sectionTemplate);
            doc.Blocks.Remove(sectionTemplate);
            int oldSectionNumber = -1;
            Section curSection = null;

            TableRowGroup curRowGroup = null;
            // Numbering starts at 1 and counts only the wrapped documents' pages, not the contents
            // pages.
            int pageNumber = 1;

            OutlineNode sectionNode = null;
            OutlineNode subNode = null;

            int num = 0;
            

            foreach (PageWrapper pageWrapper in docPaginatorList)
            {

                try
                {
                    num++;

                    // A wrapper without a paginator gets a heading-only block: the table is
                    // dropped and its own title becomes the heading.
                    if (pageWrapper.Paginator == null)
                    {
                        curSection = XamlReader.Parse(sectionStr) as Section;
                        curSection.Blocks.Remove(curSection.Blocks.LastBlock);
                        Paragraph p1 = curSection.Blocks.FirstBlock as Paragraph;
                        string title = pageWrapper.Title;
                        (p1.Inlines.FirstInline as Run).Text = title;
                        doc.Blocks.Add(curSection);
                    }
                    else
                    {
                        int sectionNumber = pageWrapper.SectionNumber;
                        bool isNewSection = (oldSectionNumber != sectionNumber);

                        bool isNewTitle = false;
                        try
                        {
                            // A null title throws here; the catch turns it into an empty title so
                            // the entry is still listed.
                            isNewTitle = pageWrapper.Title.Contains('|');
                        }
                        catch(Exception ex)
                        {
                            pageWrapper.Title = String.Empty;
                            isNewTitle = false;
                            string fff = ex.Message;
                        }

                        // Either a changed section number or a "subtitle|entry" title opens a
                        // fresh block, so a subtitle always starts its own table.
                        if (isNewSection || isNewTitle)
                        {
                            curSection = XamlReader.Parse(sectionStr) as Section;
                            doc.Blocks.Add(curSection);
                            curRowGroup = (curSection.Blocks.LastBlock as Table).RowGroups.First();
                            

                            Paragraph p1 = curSection.Blocks.FirstBlock as Paragraph;

                            if (isNewSection)
                            {
                                oldSectionNumber = sectionNumber;
                                string title = GetSectionTitle(sectionNumber, isKeyBased, -1);

                                (p1.Inlines.FirstInline as Run).Text = title;
                                // Page counts of the previous section and subsection are updated
                                // only after all their children have been added.
                                if(sectionNode != null)
                                {
                                    if (subNode != null)
                                    {
                                        subNode.UpdatePageCount();
                                    }
                                    sectionNode.UpdatePageCount();
                                    subNode = null;
                                }

                                sectionNode = new OutlineNode();
                                sectionNode.Title = title;
                                rootNode.Children.Add(sectionNode);
                            }
                            else
                            {
                                // A subtitle within the same section removes the repeated section
                                // heading from the new block.
                                curSection.Blocks.Remove(p1);
                            }

                            if (isNewTitle)
                            {
                                if (subNode != null)
                                {
                                    subNode.UpdatePageCount();
                                }
                                // The text before the bar becomes the subtitle and outline
                                // subnode; the text after it replaces the wrapper's title and
                                // becomes the entry, e.g. "Unit A|Pump" gives subtitle "Unit A"
                                // and entry "Pump".
                                string[] titleArray = pageWrapper.Title.Split('|');
                                Paragraph subTitle = XamlReader.Parse(titleTemplateStr) as Paragraph;
                                (subTitle.Inlines.FirstInline as Run).Text = titleArray[0];
                                curSection.Blocks.InsertBefore(curSection.Blocks.LastBlock, subTitle);

                                pageWrapper.Title = titleArray[1];
                                subNode = new OutlineNode();
                                subNode.Title = titleArray[0];
                                sectionNode.Children.Add(subNode);
                            }
                        }

                        

                        TableRow row1 = null;
                        // Consecutive wrappers with the same title and section share one row, but
                        // their pages are still counted and each still gets an outline node.
                        if (strLastEntry != pageWrapper.Title || iLastSection != pageWrapper.SectionNumber)
                        {
                            row1 = XamlReader.Parse(rowStr) as TableRow;
                            curRowGroup.Rows.Add(row1);
                        }
                        Dictionary<string, string> valueDict = new Dictionary<string, string>();

                        string text = pageWrapper.Title;
                        List<string> txtLines = MeasureText(text);
                        int maxLineNumber = txtLines.Count;

                        StringBuilder sb = new StringBuilder();
                        for (int i = 0; i < maxLineNumber; i++)
                        {
                            sb.Append(txtLines[i]);
                            if (i < maxLineNumber - 1)
                                sb.AppendLine();
                        }

                        valueDict.Add("@LineWithDot", sb.ToString());
                        // The entry shows the page where it starts; its own page count is added
                        // afterwards, e.g. a first entry of 3 pages is listed at 1 and the next at
                        // 4.
                        valueDict.Add("@Page", pageNumber.ToString());

                        pageWrapper.SetPage();
                        pageWrapper.Paginator.ComputePageCount();
                        pageNumber += pageWrapper.Paginator.PageCount;

                        if (strLastEntry != pageWrapper.Title || iLastSection != pageWrapper.SectionNumber)
                        {
                            ObjectHelper.WireDict<TableRow>(row1, valueDict);
                            if (maxLineNumber > 1)
                            {
                                // Prepending one line break per extra title line pushes the third
                                // cell's content down so it lines up with the last, dot-filled
                                // line.
                                Paragraph centerCell = row1.Cells[2].Blocks.FirstBlock as Paragraph;
                                for (int i = 1; i < maxLineNumber; i++)
                                {
                                    centerCell.Inlines.InsertBefore(centerCell.Inlines.FirstInline, new LineBreak());
                                }
                            }
                        }

                        // Entries attach to the current subtitle node when one is open, otherwise
                        // directly to the section node.
                        OutlineNode tempNode = new OutlineNode() { Title = text, PageCount = pageWrapper.Paginator.PageCount };
                        if (subNode != null)
                        {
                            subNode.Children.Add(tempNode);
                        }
                        else
                        {
                            sectionNode.Children.Add(tempNode);
                        }
                    }

                    // Not reached when the wrapper throws, so a failed wrapper does not count as
                    // the last entry.
                    strLastEntry = pageWrapper.Title;
                    iLastSection = pageWrapper.SectionNumber;
                }
                catch(Exception ex)
                {
                    // Any failure ends work on this wrapper only, and the loop continues with the
                    // next one.
                    string sss = ex.StackTrace;
                }
            }

            // The last section and subsection are never closed inside the loop, so their page
            // counts are updated here.
            if (sectionNode != null)
            {
                if (subNode != null)
                {
                    subNode.UpdatePageCount();
                }

                sectionNode.UpdatePageCount();
            }


            return (doc as IDocumentPaginatorSource).DocumentPaginator;
        }
        private string GetSectionTitle(int secNum, bool isKeyBased, int sysNum = -1)
        {
            // Only section 0 with a positive system number gets a suffix, e.g. system 2 with
            // systemCount 3 gives "RELIEF SYSTEM SUMMARY (System 2 of 3)"; a secNum outside the
            // list throws.
            if(sysNum > 0 && secNum == 0)
            {
                return $"{SectionTitles[0]} (System {sysNum} of {systemCount})";
            }
            return SectionTitles[secNum];
        }
    }
}
