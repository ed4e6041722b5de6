/*
 * Checks the option plumbing of ReportArgs and FixedReportOptions, where graph options, section
 * selections and output formats are bit masks and report methods are flags. It then checks
 * SectionNames turning a mask into an ordered list, OutlineNode saving and loading a page-count
 * tree, and the page counts of attachments. Everything runs in memory except the temp file that
 * holds the saved outline.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using calnoVio.ReportCommon;
using Xunit;

namespace ReportCommon.Tests
{
    public class ReportCommonTests
    {
        [Fact]
        public void ChartsSectionsAndOutputsFollowTheOptionBits()
        {
            var args = new ReportArgs();
            // 0x5 sets the bits 1 and 4 of slot 41, so 0x4 is found and 0x2 is not; slot 42 was
            // never set.
            args.FixedOptions.GraphOptions[41] = 0x5;
            Assert.True(args.HasGraph(41, 0x4));
            Assert.False(args.HasGraph(41, 0x2));
            Assert.False(args.HasGraph(42, 0x4));

            // Scenario-key reports read their own selection (21 sections by default), the others
            // the object-based one (23 sections).
            Assert.True(args.HasSection(20, true));
            // The SC selection holds 21 sections, indexes 0 to 20, so 20 is in and 21 is out; the
            // object-based one holds 23, so 22 is in.
            Assert.False(args.HasSection(21, true));
            Assert.True(args.HasSection(22));
            // Only the object-based mask loses the RPTCO2 bit; the SC mask, read with true, still
            // has it.
            args.FixedOptions.ContentSectionSelection &= ~(1 << ReportOptions.RPTCO2);
            Assert.False(args.HasSection(ReportOptions.RPTCO2));
            Assert.True(args.HasSection(ReportOptions.RPTCO2, true));

            args.FixedOptions.AddOption(OptionEnum.Pdf);
            Assert.True(args.FixedOptions.Has(OptionEnum.Pdf));
            Assert.False(args.FixedOptions.Has(OptionEnum.Xps));
            // Has with two flags is false when only Pdf was added, so it asks for every bit of its
            // argument.
            Assert.False(args.FixedOptions.Has(OptionEnum.Pdf | OptionEnum.Xps));

            // The audit runs as a scenario-key report.
            Assert.True(ReportMethodEnum.AuditStreamsByVessel.HasFlag(ReportMethodEnum.ScKeyBased));
            // AuditStreamsByVessel contains every ScKeyBased bit, while ScKeyBased lacks some of
            // the audit's, so HasFlag holds one way only.
            Assert.False(ReportMethodEnum.ScKeyBased.HasFlag(ReportMethodEnum.AuditStreamsByVessel));
        }

        [Fact]
        public void SelectionMasksListTheirSectionsInOrder()
        {
            // 0xB is binary 1011: bits 0, 1 and 3 are set, listed from the lowest up.
            Assert.Equal(new[] { 0, 1, 3 }, SectionNames.IntToList(0xB));
            // The default masks list to the default sequences, and All_Sections has as many
            // entries as the object-based default, which therefore includes every section.
            Assert.Equal(SectionNames.Default_SequenceSC, SectionNames.IntToList(new FixedReportOptions().ContentSectionSelectionSC));
            Assert.Equal(SectionNames.Default_Sequence, SectionNames.IntToList(new FixedReportOptions().ContentSectionSelection));
            Assert.Equal(SectionNames.Default_Sequence.Length, SectionNames.All_Sections.Length);
        }

        [Fact]
        public void SavedOutlineLoadsBackForTheBookmarks()
        {
            // As the report engine builds it: sections summed from their pages, the report node
            // from its sections, all under one saved root.
            var report = new OutlineNode { Title = "SuperChems™ Report" };
            report.Children.Add(new OutlineNode { Title = "Table of Contents", PageCount = 2 });
            var section = new OutlineNode { Title = "Equipment Summary" };
            section.Children.Add(new OutlineNode { Title = "V-1", PageCount = 3 });
            section.Children.Add(new OutlineNode { Title = "V-2", PageCount = 4 });
            // UpdatePageCount sums the children's counts: the section gets 3 + 4 = 7, then the
            // report 2 + 7 = 9, so the section must be updated before the report.
            section.UpdatePageCount();
            report.Children.Add(section);
            report.UpdatePageCount();
            // The report is kept under an untitled root, which is the node that is saved.
            var all = new OutlineNode();
            all.Children.Add(report);

            string path = Path.GetTempFileName();
            // The temp file is removed in finally, also when an assertion fails.
            try
            {
                all.Save(path);
                OutlineNode loaded = OutlineNode.Load(path);
                OutlineNode top = loaded.Children.Single();
                Assert.Equal("SuperChems™ Report", top.Title);
                Assert.Equal(9, top.PageCount);
                Assert.Equal(new[] { "Table of Contents", "Equipment Summary" }, top.Children.Select(c => c.Title));
                Assert.Equal(7, top.Children[1].PageCount);
                Assert.Equal(new[] { 3, 4 }, top.Children[1].Children.Select(c => c.PageCount));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void AttachmentPagesFollowItsPageSelection()
        {
            var attachment = new EmbeddedFileAttachment { Title = "Data sheet", FilePath = "a.pdf", TotalPages = 12 };
            // Without a selection the final count is all 12 pages.
            Assert.Equal(12, attachment.FinalPages);

            attachment.SelectionMode = PageSelectionMode.Range;
            attachment.From = 3;
            attachment.To = 5;
            attachment.HasCoverPage = true;
            // The range 3 to 5 counts both ends, 3 pages, and the cover page adds one, 4.
            Assert.Equal(3, attachment.Pages);
            Assert.Equal(4, attachment.FinalPages);

            // The saved mode is read back by name, with its bounds.
            XElement mode = attachment.Save().Element("mode");
            // The saved mode element holds the enum name, with the bounds as its from and to
            // attributes.
            Assert.Equal(PageSelectionMode.Range, (PageSelectionMode)Enum.Parse(typeof(PageSelectionMode), mode.Value));
            Assert.Equal("3", mode.Attribute("from").Value);
            Assert.Equal("5", mode.Attribute("to").Value);

            // A blank attachment saves type "blank" and its page count; with the cover page its
            // final count is 2 + 1 = 3.
            var blank = new BlankAttachment { Title = "Notes", Pages = 2, HasCoverPage = true };
            XElement saved = blank.Save();
            Assert.Equal("blank", saved.Attribute("type").Value);
            Assert.Equal(2, int.Parse(saved.Element("pages").Value));
            Assert.Equal(3, blank.FinalPages);
        }
    }
}
