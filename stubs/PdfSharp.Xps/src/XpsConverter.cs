// Stand-in for PdfSharp.Xps.XpsConverter (not served; no served package reads XPS): a plain converter
// that writes one PDF page per fixed page of the chosen document, each the page's size, with the text
// of its Glyphs runs at their origins. Paths, images and fonts are not drawn.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace PdfSharp.Xps
{
    public static class XpsConverter
    {
        /// <summary>Converts fixed document number docIndex (from 0) of an XPS package to a PDF.</summary>
        public static void Convert(string xpsFileName, string pdfFileName, int docIndex)
        {
            using (var zip = ZipFile.OpenRead(xpsFileName))
            {
                var sequence = Load(zip, RootTarget(zip));
                var documents = sequence.Descendants().Where(e => e.Name.LocalName == "DocumentReference")
                    .Select(e => Resolve(RootTarget(zip), (string)e.Attribute("Source"))).ToList();
                var documentPath = documents[docIndex];
                var pages = Load(zip, documentPath).Descendants().Where(e => e.Name.LocalName == "PageContent")
                    .Select(e => Resolve(documentPath, (string)e.Attribute("Source"))).ToList();

                var font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, BaseFont.NOT_EMBEDDED);
                var pdf = new Document();
                using (var output = new FileStream(pdfFileName, FileMode.Create))
                {
                    var writer = PdfWriter.GetInstance(pdf, output);
                    foreach (var pagePath in pages)
                    {
                        var page = Load(zip, pagePath).Root;
                        float width = ToPoints(page.Attribute("Width")), height = ToPoints(page.Attribute("Height"));
                        pdf.SetPageSize(new Rectangle(width, height));
                        if (!pdf.IsOpen()) pdf.Open(); else pdf.NewPage();
                        var canvas = writer.DirectContent;
                        canvas.BeginText();
                        foreach (var glyphs in page.Descendants().Where(e => e.Name.LocalName == "Glyphs"))
                        {
                            canvas.SetFontAndSize(font, Math.Max(1f, ToPoints(glyphs.Attribute("FontRenderingEmSize"))));
                            canvas.SetTextMatrix(ToPoints(glyphs.Attribute("OriginX")), height - ToPoints(glyphs.Attribute("OriginY")));
                            canvas.ShowText((string)glyphs.Attribute("UnicodeString") ?? "");
                        }
                        canvas.EndText();
                        // An empty page still needs content to be written.
                        writer.PageEmpty = false;
                    }
                    pdf.Close();
                }
            }
        }

        // The package's root relationship names the FixedDocumentSequence.
        private static string RootTarget(ZipArchive zip)
        {
            var rels = Load(zip, "_rels/.rels");
            return rels.Root.Elements().First(e => ((string)e.Attribute("Type")).EndsWith("/fixedrepresentation"))
                .Attribute("Target").Value.TrimStart('/');
        }

        private static string Resolve(string from, string source)
        {
            if (source.StartsWith("/")) return source.TrimStart('/');
            var folder = Path.GetDirectoryName(from).Replace('\\', '/');
            return string.IsNullOrEmpty(folder) ? source : folder + "/" + source;
        }

        private static XDocument Load(ZipArchive zip, string path)
        {
            var entry = zip.GetEntry(path) ?? throw new FileNotFoundException("Part not in the XPS package", path);
            using (var stream = entry.Open())
                return XDocument.Load(stream);
        }

        // XPS measures in 1/96 inch, PDF in 1/72 inch.
        private static float ToPoints(XAttribute value) =>
            value == null ? 0f : (float)(double.Parse(value.Value, System.Globalization.CultureInfo.InvariantCulture) * 72.0 / 96.0);
    }
}
