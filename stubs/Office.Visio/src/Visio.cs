// Stand-in for Microsoft.Office.Interop.Visio. Visio is a host program and is not served, so this plain
// stand-in lets VisioConverter run: only the members that it calls. Documents.Open reads a .vsdx package (a zip
// with the pages as XML): its pages, their sizes, shapes and masters come from the package itself.
// Page.Export writes a blank PNG of the size set through ApplicationSettings (96 pixels an inch).
// Binary .vsd drawings are not read: Open throws for them, as for any file it cannot read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Visio
{
    public enum VisRasterExportDataFormat { visRasterInterlace }

    public enum VisRasterExportColorFormat { visRaster16ColorGrayScale }

    public enum VisRasterExportSize { visRasterFitToSourceSize, visRasterFitToCustomSize }

    public enum VisRasterExportSizeUnits { visRasterInch }

    public class Application
    {
        public Application()
        {
            Documents = new Documents(Settings);
        }

        public ApplicationSettings Settings { get; } = new ApplicationSettings();
        public Documents Documents { get; }
        public Document ActiveDocument => Documents.Active;

        public void Quit() => Documents.Close();
    }

    public class ApplicationSettings
    {
        internal VisRasterExportSize SizeKind = VisRasterExportSize.visRasterFitToSourceSize;
        internal double WidthInch, HeightInch;

        /// <summary>
        /// These two formats are only stored and never used; Visio applies them to the exported
        /// image, while here it is always a full-color PNG.
        /// </summary>
        public VisRasterExportDataFormat RasterExportDataFormat { get; set; }
        public VisRasterExportColorFormat RasterExportColorFormat { get; set; }

        /// <summary>
        /// The units argument is ignored, so both sizes are always taken as inches.
        /// </summary>
        public void SetRasterExportSize(VisRasterExportSize size, double width, double height, VisRasterExportSizeUnits units)
        {
            SizeKind = size;
            WidthInch = width;
            HeightInch = height;
        }
    }

    public class Documents : IEnumerable
    {
        private readonly ApplicationSettings settings;
        private readonly List<Document> open = new List<Document>();

        internal Documents(ApplicationSettings settings)
        {
            this.settings = settings;
        }

        internal Document Active => open.LastOrDefault();

        public Document Open(string fileName)
        {
            var document = Document.Read(fileName, settings);
            open.Add(document);
            return document;
        }

        internal void Close() => open.Clear();

        public IEnumerator GetEnumerator() => open.GetEnumerator();
    }

    public class Document
    {
        private const string RelationshipType = "http://schemas.microsoft.com/visio/2010/relationships/";
        private static readonly XNamespace V = "http://schemas.microsoft.com/office/visio/2012/main";
        private static readonly XNamespace R = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";

        public string Name { get; private set; }
        public bool Saved { get; set; }
        /// <summary>
        /// A zero-based List, unlike the Visio Pages collection, whose first page is at index 1;
        /// Shapes on each page is zero-based in the same way.
        /// </summary>
        public List<Page> Pages { get; } = new List<Page>();

        internal static Document Read(string fileName, ApplicationSettings settings)
        {
            using (var package = Package.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                var documentPart = Related(package, null, "document") ?? throw new FileFormatException("Not a Visio drawing: " + fileName);
                var mastersPart = Related(package, documentPart, "masters");
                var masterNames = mastersPart == null ? new Dictionary<string, string>()
                    : Load(mastersPart).Elements(V + "Master").ToDictionary(m => (string)m.Attribute("ID"), m => (string)m.Attribute("NameU"));
                var pagesPart = Related(package, documentPart, "pages");
                var document = new Document { Name = Path.GetFileName(fileName), Saved = true };
                foreach (var pageElement in pagesPart == null ? Enumerable.Empty<XElement>() : Load(pagesPart).Elements(V + "Page"))
                {
                    var page = new Page(settings) { Background = (short)((string)pageElement.Attribute("Background") == "1" ? 1 : 0) };
                    page.PageSheet = new Shape(page, pageElement.Element(V + "PageSheet"), null);
                    var rel = pageElement.Element(V + "Rel");
                    if (rel != null)
                    {
                        var target = pagesPart.GetRelationship((string)rel.Attribute(R + "id")).TargetUri;
                        var shapes = Load(package.GetPart(PackUriHelper.ResolvePartUri(pagesPart.Uri, target))).Element(V + "Shapes");
                        foreach (var shape in shapes?.Elements(V + "Shape") ?? Enumerable.Empty<XElement>())
                        {
                            masterNames.TryGetValue((string)shape.Attribute("Master") ?? "", out var masterName);
                            page.Shapes.Add(new Shape(page, shape, masterName == null ? null : new Master { NameU = masterName }));
                        }
                    }
                    document.Pages.Add(page);
                }
                return document;
            }
        }

        private static PackagePart Related(Package package, PackagePart from, string type)
        {
            var rel = (from == null ? package.GetRelationshipsByType(RelationshipType + type) : from.GetRelationshipsByType(RelationshipType + type)).FirstOrDefault();
            return rel == null ? null : package.GetPart(PackUriHelper.ResolvePartUri(from?.Uri ?? new Uri("/", UriKind.Relative), rel.TargetUri));
        }

        private static XElement Load(PackagePart part)
        {
            using (var stream = part.GetStream(FileMode.Open, FileAccess.Read))
            {
                return XDocument.Load(stream).Root;
            }
        }
    }

    public class Page
    {
        private readonly ApplicationSettings settings;

        internal Page(ApplicationSettings settings)
        {
            this.settings = settings;
        }

        public short Background { get; internal set; }
        public Shape PageSheet { get; internal set; }
        public List<Shape> Shapes { get; } = new List<Shape>();

        /// <summary>
        /// The file is always written as PNG here, whatever its extension, while Visio picks the
        /// export format from the file name's extension.
        /// </summary>
        public void Export(string fileName)
        {
            bool custom = settings.SizeKind == VisRasterExportSize.visRasterFitToCustomSize;
            double width = custom ? settings.WidthInch : PageSheet.Cells["PageWidth"].ResultIU;
            double height = custom ? settings.HeightInch : PageSheet.Cells["PageHeight"].ResultIU;
            using (var image = new Bitmap(Pixels(width), Pixels(height)))
            {
                using (var graphics = Graphics.FromImage(image))
                {
                    graphics.Clear(Color.White);
                }
                image.Save(fileName, ImageFormat.Png);
            }
        }

        private static int Pixels(double inches) => Math.Max(1, (int)Math.Round(inches * 96));
    }

    public class Shape
    {
        private readonly Page page;
        private readonly XElement sheet;

        internal Shape(Page page, XElement sheet, Master master)
        {
            this.page = page;
            this.sheet = sheet;
            Master = master;
        }

        public Master Master { get; }
        public ShapeCells Cells => new ShapeCells(sheet);

        /// <summary>
        /// Removes the shape only from this list and leaves Saved true, whereas Visio marks the
        /// document as changed after a delete.
        /// </summary>
        public void Delete() => page.Shapes.Remove(this);
    }

    public class ShapeCells
    {
        private readonly XElement sheet;

        internal ShapeCells(XElement sheet)
        {
            this.sheet = sheet;
        }

        public Cell this[string name]
        {
            get
            {
                // Only cells written in this sheet's own XML are found; Visio also returns values
                // a shape inherits from its master, which throw here.
                var cell = sheet?.Elements(sheet.Name.Namespace + "Cell").FirstOrDefault(c => (string)c.Attribute("N") == name)
                    ?? throw new ArgumentException("No cell named " + name);
                return new Cell { ResultIU = double.Parse((string)cell.Attribute("V"), CultureInfo.InvariantCulture) };
            }
        }
    }

    public class Cell
    {
        public double ResultIU { get; internal set; }
    }

    public class Master
    {
        public string NameU { get; internal set; }
    }
}
