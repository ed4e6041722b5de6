/*
 * Serializes a paginated document to an XPS file. The XPS package is built in a MemoryStream, and
 * its bytes are copied to the target path only after the serializer has committed and the package
 * has been closed. Both methods do the same work.
 */
using System.Windows.Documents;
using System.Windows.Xps.Serialization;
using System.Windows.Xps.Packaging;
using System.IO;
using System.Windows;

namespace calnoVio.Report.Tools
{
    public static class XpsHelper
    {
        /// <summary>
        /// FileMode.Create on the output path replaces any existing file at fileFull.
        /// </summary>
        public static void FlowDocumentToXPS(DocumentPaginator paginator, string fileFull)
        {
            MemoryStream ms = new MemoryStream();
            using (System.IO.Packaging.Package container = System.IO.Packaging.Package.Open(ms, FileMode.Create, FileAccess.ReadWrite))
            {
                using (XpsDocument doc = new XpsDocument(container, System.IO.Packaging.CompressionOption.SuperFast))
                {
                    XpsSerializationManager rsm = new XpsSerializationManager(new XpsPackagingPolicy(doc), false);
                    rsm.SaveAsXaml(paginator);
                    rsm.Commit();
                }
            }

            // The copy comes after the using blocks so the disposed XpsDocument and Package have
            // flushed their content into ms before it is written out.
            using (FileStream f = new FileStream(fileFull, FileMode.Create, FileAccess.Write))
            {
                ms.WriteTo(f);
            }
        }

        /// <summary>
        /// Produces the same output as FlowDocumentToXPS and also closes the memory stream after
        /// the copy.
        /// </summary>
        public static void FlowDocumentToOutput(DocumentPaginator paginator, string fileFull)
        {
            MemoryStream ms = new MemoryStream();
            using (System.IO.Packaging.Package container = System.IO.Packaging.Package.Open(ms, FileMode.Create, FileAccess.ReadWrite))
            {
                using (XpsDocument doc = new XpsDocument(container, System.IO.Packaging.CompressionOption.SuperFast))
                {
                    XpsSerializationManager rsm = new XpsSerializationManager(new XpsPackagingPolicy(doc), false);
                    rsm.SaveAsXaml(paginator);
                    rsm.Commit();
                }
            }

            using (FileStream f = new FileStream(fileFull, FileMode.Create, FileAccess.Write))
            {
                ms.WriteTo(f);
            }
            ms.Close();
        }
    }
}
