using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using calnoVio.DBObj;
using calnoVio.Report.Common;
using calnoVio.Report.Model;
using calnoVio.ReportCommon;
using calnoVio.ScObj;

namespace calnoVio.Report.Reports.ReliefDevices
{
    /// <summary>
    /// Drawing pages: each page is one picture, returned with its width and height in inches.
    /// Visio drawings stored in the project ("&lt;owner&gt;.pid.visio" for a piping isometric,
    /// "&lt;scenario&gt;.pfd.visio" for a process flow diagram, "&lt;scenario&gt;.ft.visio" for a
    /// fault tree) are exported by VisioConverter; the project diagram by ScReadProjectDiagram.
    /// </summary>
    internal static class DiagramPages
    {
        internal const string PipingEntry = "{0}.pid.visio", PfdEntry = "{0}.pfd.visio", FaultTreeEntry = "{0}.ft.visio";

        /// <summary>
        /// The project database of the file: the open one when it is that file.
        /// </summary>
        internal static DBManager OpenProject(string projectFile)
        {
            if (string.IsNullOrEmpty(projectFile) || !File.Exists(projectFile))
                return null;
            var db = SuperHelper.Db;
            if (db != null && string.Equals(Path.GetFullPath(db.FileName), Path.GetFullPath(projectFile), StringComparison.OrdinalIgnoreCase))
                return db;
            return new DBManager(projectFile);
        }

        /// <summary>
        /// A drawing is kept where SetVisio put it, or among the unknown entries once the project
        /// has been read back; DBManager's own lookups cover both, as GetVisio does.
        /// </summary>
        internal static bool HasDrawing(string projectFile, string entryFormat)
        {
            string suffix = string.Format(entryFormat, "");
            var db = OpenProject(projectFile);
            return db != null && db.GetAll().Any(e => e.EntryName.EndsWith(suffix, StringComparison.OrdinalIgnoreCase));
        }

        internal static bool HasDrawing(string entry)
        {
            return SuperHelper.Db != null && SuperHelper.Db.Get(entry) != null;
        }

        /// <summary>
        /// Runs a converter program that stands beside this library and waits for it.
        /// </summary>
        internal static string Run(string program, string arguments)
        {
            string dir = Path.Combine(Base.Path.GetFolder(), "Drawings", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var info = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, program), string.Format(arguments, dir))
            {
                UseShellExecute = false,
                CreateNoWindow = true
            };
            using (var process = Process.Start(info))
            {
                process.WaitForExit();
            }
            return dir;
        }

        /// <summary>
        /// Exports the pages of the Visio drawing stored under entry as "{n}_{width}_{height}.png",
        /// in page order; mode is VisioConverter's ("iologic", "pfd" or null).
        /// </summary>
        internal static List<string> ExportVisio(string entry, string mode)
        {
            if (!HasDrawing(entry))
                return new List<string>();
            string file = Path.Combine(Base.Path.GetFolder(), Guid.NewGuid().ToString("N") + ".vsdx");
            if (!SuperHelper.Db.GetVisio(entry, file))
                return new List<string>();
            string dir = Run("VisioConverter.exe", "\"" + file + "\" \"{0}\"" + (mode == null ? "" : " " + mode));
            return Directory.GetFiles(dir, "*.png").OrderBy(f => int.Parse(Path.GetFileName(f).Split('_')[0])).ToList();
        }

        /// <summary>
        /// One page per picture. Without an orientation the size comes from the name
        /// "{n}_{width}_{height}.png"; a title goes above the picture.
        /// </summary>
        internal static List<Tuple<DocumentPaginator, double, double>> Pages(IEnumerable<string> pictures, string title, bool? landscape)
        {
            var pages = new List<Tuple<DocumentPaginator, double, double>>();
            foreach (string picture in pictures)
            {
                double width = 8.5, height = 11;
                if (landscape.HasValue)
                {
                    if (landscape.Value) { width = 11; height = 8.5; }
                }
                else
                {
                    string[] parts = Path.GetFileNameWithoutExtension(picture).Split('_');
                    width = double.Parse(parts[1], CultureInfo.InvariantCulture);
                    height = double.Parse(parts[2], CultureInfo.InvariantCulture);
                }
                var doc = new FlowDocument
                {
                    PageWidth = width * 96,
                    PageHeight = height * 96,
                    PagePadding = Constants.Margin_Half,
                    ColumnWidth = double.PositiveInfinity
                };
                double pictureHeight = (height - 1) * 96;
                if (!string.IsNullOrEmpty(title))
                {
                    doc.Blocks.Add(new Paragraph(new Run(title)) { FontWeight = FontWeights.Bold, FontSize = 16, TextAlignment = TextAlignment.Center });
                    pictureHeight -= 48;
                }
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.UriSource = new Uri(Path.GetFullPath(picture));
                bitmap.EndInit();
                doc.Blocks.Add(new BlockUIContainer(new Image { Source = bitmap, Width = (width - 1) * 96, Height = pictureHeight }));
                pages.Add(Tuple.Create(((IDocumentPaginatorSource)doc).DocumentPaginator, width, height));
            }
            return pages;
        }
    }

    /// <summary>
    /// Piping isometric pages from the Visio drawing stored for the piping.
    /// </summary>
    public class PidGraphHelper
    {
        readonly Piping piping;

        public PidGraphHelper(Piping piping)
        {
            this.piping = piping;
        }

        public List<Tuple<DocumentPaginator, double, double>> GenerateReports()
        {
            return DiagramPages.Pages(DiagramPages.ExportVisio(string.Format(DiagramPages.PipingEntry, piping.Name), null), null, null);
        }
    }

    /// <summary>
    /// The process safety flow diagram: the project diagram (entry "ScUI.xamlFile") as one page,
    /// titled and oriented as chosen.
    /// </summary>
    public class FlowDiagramHelper
    {
        public bool CheckPSFlowDrawingExists(string projectFile)
        {
            var db = DiagramPages.OpenProject(projectFile);
            return db != null && db.TryGetDosFileEntry("ScUI.xamlFile", out DosFileEntry entry);
        }

        /// <summary>
        /// For the diagram-only report (section ProcDiagramSys) the "only" title and orientation
        /// apply.
        /// </summary>
        public List<Tuple<DocumentPaginator, double, double>> GenerateReports(ReportArgs args, int secNum, List<PageWrapper> pageWrapperList)
        {
            bool only = secNum == PageWrapperType.ProcDiagramSys;
            string dir = DiagramPages.Run("ScReadProjectDiagram.exe", "-f \"" + args.InputFull + "\" -d \"{0}\" -e");
            return DiagramPages.Pages(Directory.GetFiles(dir, "*.png").Take(1),
                only ? args.PSFlowDiagOnlyName : args.PSFlowDiagName, only ? args.PSFlowOnlyIsLandscape : args.PSFlowIsLandscape);
        }
    }

    /// <summary>
    /// Process flow diagrams of scenarios, from the Visio drawing stored for each scenario.
    /// </summary>
    public class PFDFlowDiagramHelper
    {
        readonly string scName;

        public PFDFlowDiagramHelper() { }

        public PFDFlowDiagramHelper(ScenarioGroup group)
        {
            scName = group.ScName;
        }

        public PFDFlowDiagramHelper(Scenario sc)
        {
            scName = sc.Name;
        }

        public bool CheckPFDFlowDrawingExists(string projectFile)
        {
            return DiagramPages.HasDrawing(projectFile, DiagramPages.PfdEntry);
        }

        public bool CheckPFDFlowDrawingExists(ScenarioGroup group)
        {
            return DiagramPages.HasDrawing(string.Format(DiagramPages.PfdEntry, group.ScName));
        }

        public bool CheckPFDFlowDrawingExists(List<ScenarioGroup> groups)
        {
            return groups.Any(CheckPFDFlowDrawingExists);
        }

        public List<Tuple<DocumentPaginator, double, double>> GenerateReports(string diagramName, bool isLandscape)
        {
            return DiagramPages.Pages(DiagramPages.ExportVisio(string.Format(DiagramPages.PfdEntry, scName), "pfd"), diagramName, isLandscape);
        }
    }

    /// <summary>
    /// Fault tree pages of a scenario, from the Visio drawing stored for it.
    /// </summary>
    public class FaultTreeGraphHelper
    {
        readonly string scName;

        public FaultTreeGraphHelper() { }

        public FaultTreeGraphHelper(Scenario sc)
        {
            scName = sc.Name;
        }

        public FaultTreeGraphHelper(ScenarioGroup group)
        {
            scName = group.ScName;
        }

        public bool CheckFaultTreeExists(string projectFile)
        {
            return DiagramPages.HasDrawing(projectFile, DiagramPages.FaultTreeEntry);
        }

        public List<Tuple<DocumentPaginator, double, double>> GenerateReports()
        {
            return DiagramPages.Pages(DiagramPages.ExportVisio(string.Format(DiagramPages.FaultTreeEntry, scName), "iologic"), null, null);
        }
    }
}
