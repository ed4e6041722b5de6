/*
 * Runs the VisioConverter program through its entry point with argument arrays and checks which
 * PNG files it writes and what it logs. Each test gets its own temporary folder holding an output
 * folder and any drawing. The folder is deleted in Dispose. The constructor attaches a
 * MemoryAppender to the program's logger, and Dispose detaches it, so each test sees only its own
 * log events. MakeDrawing builds a small .vsdx package with System.IO.Packaging: a document, a
 * masters part and a pages part linked by relationships.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Reflection;
using log4net;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using Xunit;

namespace VisioConverter.Tests
{
    public class ProgramTests : IDisposable
    {
        /// <summary>
        /// The converter is loaded by assembly name so the tests can reach both its entry point and
        /// its log4net repository.
        /// </summary>
        private static readonly Assembly Converter = Assembly.Load("VisioConverter");
        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly string outDir;
        private readonly MemoryAppender log = new MemoryAppender();

        public ProgramTests()
        {
            outDir = Directory.CreateDirectory(Path.Combine(dir, "out")).FullName;
            // The logger lives in the converter's own repository, so that repository is the one
            // fetched.
            var hierarchy = (Hierarchy)LogManager.GetRepository(Converter);
            ((Logger)hierarchy.GetLogger("calnoVio.VisioConverter.Program")).AddAppender(log);
        }

        public void Dispose()
        {
            ((Logger)((Hierarchy)LogManager.GetRepository(Converter)).GetLogger("calnoVio.VisioConverter.Program")).RemoveAppender(log);
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// The entry point takes one string[], so the array is wrapped as the single element of the
        /// invoke arguments.
        /// </summary>
        private static void Main(params string[] args) => Converter.EntryPoint.Invoke(null, new object[] { args });

        private string Logged => string.Join("\n", log.GetEvents().Select(e => e.RenderedMessage));

        private const string Rel = "http://schemas.microsoft.com/visio/2010/relationships/";
        private const string V = "http://schemas.microsoft.com/office/visio/2012/main";

        /// <summary>
        /// With a null source the relationship starts at the package root. Otherwise it starts at
        /// the given part, and its id must match an r:id in that part's XML, like p1 and p2 in
        /// pages.xml.
        /// </summary>
        private static void AddPart(Package package, PackagePart from, string name, string type, string xml, string id = null)
        {
            var part = package.CreatePart(new Uri(name, UriKind.Relative), "application/xml");
            using (var writer = new StreamWriter(part.GetStream()))
            {
                writer.Write(xml);
            }
            if (from == null)
                package.CreateRelationship(part.Uri, TargetMode.Internal, Rel + type);
            else
                from.CreateRelationship(part.Uri, TargetMode.Internal, Rel + type, id);
        }

        /// <summary>A drawing of a foreground page (with a frame shape), a background page and a second foreground page.</summary>
        private string MakeDrawing()
        {
            var file = Path.Combine(dir, "drawing.vsdx");
            using (var package = Package.Open(file, FileMode.Create))
            {
                AddPart(package, null, "/visio/document.xml", "document", $"<VisioDocument xmlns='{V}'/>");
                var document = package.GetPart(new Uri("/visio/document.xml", UriKind.Relative));
                AddPart(package, document, "/visio/masters/masters.xml", "masters", $"<Masters xmlns='{V}'><Master ID='2' NameU='Frame A4'/></Masters>");
                string Sheet(string w, string h) => $"<PageSheet><Cell N='PageWidth' V='{w}'/><Cell N='PageHeight' V='{h}'/></PageSheet>";
                AddPart(package, document, "/visio/pages/pages.xml", "pages",
                    $"<Pages xmlns='{V}' xmlns:r='http://schemas.openxmlformats.org/officeDocument/2006/relationships'>" +
                    $"<Page ID='0'>{Sheet("8.5", "11")}<Rel r:id='p1'/></Page><Page ID='1' Background='1'>{Sheet("8.5", "11")}</Page>" +
                    $"<Page ID='2'>{Sheet("11", "8.25")}<Rel r:id='p2'/></Page></Pages>");
                var pages = package.GetPart(new Uri("/visio/pages/pages.xml", UriKind.Relative));
                // The first shape uses master 2, the "Frame A4" master.
                AddPart(package, pages, "/visio/pages/page1.xml", "page", $"<PageContents xmlns='{V}'><Shapes><Shape ID='1' Master='2'/><Shape ID='2'/></Shapes></PageContents>", "p1");
                AddPart(package, pages, "/visio/pages/page2.xml", "page", $"<PageContents xmlns='{V}'/>", "p2");
            }
            return file;
        }

        [Theory]
        [InlineData()]
        [InlineData("iologic")]
        [InlineData("pfd")]
        public void Main_ExportsOnePngPerForegroundPage(params string[] mode)
        {
            Main(new[] { MakeDrawing(), outDir }.Concat(mode).ToArray());

            // Each file name is a foreground number, then the page width and height as written.
            // Page 0 gives "1_8.5_11" and page 2 gives "2_11_8.25", and the background page is
            // skipped.
            Assert.Equal(new[] { "1_8.5_11.png", "2_11_8.25.png" }, Directory.GetFiles(outDir).Select(Path.GetFileName).OrderBy(n => n));
        }

        [Fact]
        public void Main_WithWrongArgumentCount_LogsAndWritesNothing()
        {
            // Four arguments: one more than the optional mode allows.
            Main(MakeDrawing(), outDir, "pfd", "extra");

            Assert.Contains("Arguments length is not 2!", Logged);
            Assert.Empty(Directory.GetFiles(outDir));
        }

        [Fact]
        public void Main_WithMissingInput_LogsAndWritesNothing()
        {
            Main(Path.Combine(dir, "missing.vsdx"), outDir);

            Assert.Contains("does not exist", Logged);
            Assert.Empty(Directory.GetFiles(outDir));
        }

        [Theory]
        [InlineData()]
        [InlineData("iologic")]
        [InlineData("pfd")]
        public void Main_WithFileThatCannotBeOpened_LogsTheErrorAndWritesNothing(params string[] mode)
        {
            var file = Path.Combine(dir, "broken.vsdx");
            // The file has the right extension but is not a package, so opening it fails in every
            // mode.
            File.WriteAllText(file, "not a drawing");

            Main(new[] { file, outDir }.Concat(mode).ToArray());

            Assert.Contains(log.GetEvents(), e => e.Level == log4net.Core.Level.Error);
            Assert.Empty(Directory.GetFiles(outDir));
        }
    }
}
