/*
 * Renders each foreground page of a Visio drawing to PNG files in an output folder by driving a
 * Visio application instance through COM interop. The three public methods follow the same path.
 * When needed, a package-format file is first passed through an external converter into a
 * temporary legacy file. The drawing is then opened, with retries under copied names that force an
 * extension, raster export settings are applied, and each foreground page is exported under a name
 * built from its position and page size. SaveioLogicImages also deletes a frame shape on each page
 * first, and the methods differ in export sizing. Each returns null on success or an error
 * message, and its finally block quits Visio and deletes the temporary file.
 */
using log4net;
using Microsoft.Office.Interop.Visio;
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using Shape = Microsoft.Office.Interop.Visio.Shape;

namespace calnoVio.VisioConverter
{
    class Converter
    {
        /// <summary>
        /// Shared by every method here; log4net is configured lazily by the
        /// XmlConfigurator.Configure calls at the start of each public method and in IsVisio2013.
        /// </summary>
        static ILog log = LogManager.GetLogger(typeof(Converter));
        /// <summary>
        /// Used only when appSettings has no ConverterPath key; a configured path that does not
        /// exist does not fall back to this one.
        /// </summary>
        private const string Default_Converter_Full = @"C:\Program Files (x86)\Microsoft Office\Office15\VISCONV.EXE";

        public static string SaveImages(string fileFull, string outDir, int version)
        {
            // Re-reads the log4net section of the application config on every call.
            log4net.Config.XmlConfigurator.Configure();
            log.InfoFormat("Begin converting <{0}> to <{1}>", fileFull, outDir);
            // Gates the raster export settings below: true for version 14 and above, false for any
            // lower or negative version.
            bool is2013Above = version >= 14;
            var visio = (Microsoft.Office.Interop.Visio.Application)null;
            var tmp2010File = (String)null;
            try
            {
                //specific for 2013 files
                if (version < 15 && version > 0 && IsVisio2013(fileFull))
                {
                    // Reached only when version is 1 through 14 and the input opens as a package
                    // (see IsVisio2013); for version 15 or more, or a zero or negative version,
                    // the file goes to Visio unchanged.
                    String converterFull = null;
                    // A ConverterPath key takes priority; if it names a missing file,
                    // converterFull becomes null and the method returns the failure message
                    // without trying the default path.
                    if (ConfigurationManager.AppSettings.AllKeys.Contains("ConverterPath"))
                    {
                        converterFull = ConfigurationManager.AppSettings["ConverterPath"];
                        if (!File.Exists(converterFull))
                        {
                            converterFull = null;
                        }
                    }
                    else if (File.Exists(Default_Converter_Full))
                    {
                        converterFull = Default_Converter_Full;
                    }

                    if (converterFull == null)
                    {
                        // Returns before Visio is started, so the finally block has no instance to
                        // quit and no temporary file to delete.
                        return "Converting Visio 2013 file to Visio 2010 file failed!";
                    }

                    //rename to .vsdx
                    if (Path.GetExtension(fileFull).ToLower() != ".vsdx")
                    {
                        // The input is renamed in place, not copied, and keeps the new name after
                        // the method ends: drawing.vsd becomes drawing.vsdx.
                        var tmp = Path.ChangeExtension(fileFull, ".vsdx");
                        File.Move(fileFull, tmp);
                        fileFull = tmp;
                    }

                    // The temporary legacy file goes into outDir under a GUID name, e.g.
                    // "<guid>.VSD", and is deleted in the finally block.
                    tmp2010File = Path.Combine(outDir, Guid.NewGuid().ToString() + ".VSD");
                    // Blocks until the converter process exits; if it wrote nothing, the Open of
                    // tmp2010File below throws and the outer catch returns that message.
                    ConvertTo2010(converterFull, fileFull, tmp2010File);
                }

                // One Visio instance per call, quit in the finally block on every path that gets
                // past this line.
                visio = new Microsoft.Office.Interop.Visio.Application();
                if (tmp2010File != null)
                {
                    visio.Documents.Open(tmp2010File);
                }
                else
                {
                    try
                    {
                        visio.Documents.Open(fileFull);
                    }
                    catch (Exception)
                    {
                        // Sometimes Visio cannot identify the file extensions.
                        // clone the file and owerwrite the extension manually
                        try
                        {
                            // File.Copy without overwrite throws if the ".vsd" copy already
                            // exists, which sends control to the ".vsdx" attempt; fileFull changes
                            // only after a successful Open, so the ".vsdx" copy is made from the
                            // original name. Copies stay beside the input.
                            File.Copy(fileFull, fileFull + ".vsd");
                            visio.Documents.Open(fileFull + ".vsd");
                            fileFull += ".vsd";
                            log.InfoFormat("Opened .vsd");
                        }
                        catch (Exception e)
                        {
                            log.Info("Exception1: " + e.Message);

                            try
                            {
                                File.Copy(fileFull, fileFull + ".vsdx");
                                visio.Documents.Open(fileFull + ".vsdx");
                                fileFull += ".vsdx";
                                log.InfoFormat("Opened .vsdx");
                            }
                            catch (Exception e2)
                            {
                                log.InfoFormat("Exception2: " + e2.Message);
                                // No extension opens the file: the outer catch returns the error.
                                throw;
                            }
                        }
                    }
                }

                // Stays null when is2013Above is false; every later use is guarded by the same
                // flag.
                ApplicationSettings setting = null;
                if (is2013Above)
                {
                    setting = visio.Settings;
                    // Interlaced 16-colour grayscale output, applied to every raster export this
                    // Visio instance makes.
                    setting.RasterExportDataFormat = VisRasterExportDataFormat.visRasterInterlace;
                    setting.RasterExportColorFormat = VisRasterExportColorFormat.visRaster16ColorGrayScale;
                }

                foreach (var doc in visio.Documents)
                {
                    var docName = ((Document)doc).Name;
                    // Document.Name holds only the file name, so a substring test against the full
                    // path picks the opened drawing out of any other open documents; if none
                    // matches, the loops end and the final return null is reached without
                    // exporting.
                    if ((tmp2010File ?? fileFull).Contains(docName))
                    {
                        // Counts only foreground pages, so for pages foreground, background,
                        // foreground the files are numbered 1 and 2.
                        int index = 1;
                        foreach (Page page in ((Document)doc).Pages)
                        {
                            // Background pages are skipped; only pages with Background equal to 0
                            // are exported.
                            if (page.Background == 0)
                            {
                                //get metadata
                                Shape pageSheet = page.PageSheet;
                                // ResultIU returns the cell value in Visio internal units, which
                                // are inches.
                                double pgWidthInch = pageSheet.Cells["PageWidth"].ResultIU;
                                double pgHeightInch = pageSheet.Cells["PageHeight"].ResultIU;

                                if (is2013Above)
                                {
                                    // Fits the image to a size 0.4 inch smaller in each direction:
                                    // an 8.5 by 11 inch page exports at 8.1 by 10.6 inches.
                                    setting.SetRasterExportSize(VisRasterExportSize.visRasterFitToCustomSize, pgWidthInch - 0.4, pgHeightInch - 0.4, VisRasterExportSizeUnits.visRasterInch);
                                }
                                
                                //format:{pageNum}_{pgWidth}_{pgHeight}.png
                                String imgName = String.Format("{0}_{1:0.##}_{2:0.##}.png", index++, pgWidthInch, pgHeightInch);
                                // The name keeps the unreduced page size, rounded to two decimals
                                // with trailing zeros dropped: third page, 8.2677 by 11 inches,
                                // gives "3_8.27_11.png"; the decimal separator follows the current
                                // culture.
                                imgName = Path.Combine(outDir, imgName);

                                // Visio picks the export format from the ".png" extension.
                                page.Export(imgName);
                            }
                        }
                        
                        log.Info("Conversion done!");
                        // Returns after the first matching document; the finally block still runs
                        // and quits Visio.
                        return null;
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure in the try, including converter, open and export errors, becomes the
                // returned message.
                log.ErrorFormat("Error occured:{0}", e.Message);
                return e.Message;
            }
            finally
            {
                // Properly release and quit Visio client
                if (visio != null)
                {
                    try
                    {
                        // Errors from Quit are swallowed so they cannot replace the value already
                        // being returned.
                        visio.Quit();
                    }
                    catch { }
                }

                if(tmp2010File != null)
                {
                    // Only the temporary legacy file is removed; the renamed input and any
                    // fallback copies remain.
                    File.Delete(tmp2010File);
                }
            }

            // Reached only when no open document's name matched the file path.
            return null;
        }

        /// <summary>
        /// Follows the same steps as SaveImages, with the differences commented below: a frame
        /// shape is deleted from each page before export, exports fit the source size, and the
        /// document is marked unchanged after each export.
        /// </summary>
        public static string SaveioLogicImages(string fileFull, string outDir, int version)
        {
            log4net.Config.XmlConfigurator.Configure();
            log.InfoFormat("Begin converting <{0}> to <{1}>", fileFull, outDir);
            bool is2013Above = version >= 14;
            var visio = (Microsoft.Office.Interop.Visio.Application)null;
            var tmp2010File = (String)null;
            try
            {
                //specific for 2013 files
                if (version < 15 && version > 0 && IsVisio2013(fileFull))
                {
                    String converterFull = null;
                    if (ConfigurationManager.AppSettings.AllKeys.Contains("ConverterPath"))
                    {
                        converterFull = ConfigurationManager.AppSettings["ConverterPath"];
                        if (!File.Exists(converterFull))
                        {
                            converterFull = null;
                        }
                    }
                    else if (File.Exists(Default_Converter_Full))
                    {
                        converterFull = Default_Converter_Full;
                    }

                    if (converterFull == null)
                    {
                        return "Converting Visio 2013 file to Visio 2010 file failed!";
                    }

                    //rename to .vsdx
                    if (Path.GetExtension(fileFull).ToLower() != ".vsdx")
                    {
                        var tmp = Path.ChangeExtension(fileFull, ".vsdx");
                        File.Move(fileFull, tmp);
                        fileFull = tmp;
                    }

                    tmp2010File = Path.Combine(outDir, Guid.NewGuid().ToString() + ".VSD");
                    ConvertTo2010(converterFull, fileFull, tmp2010File);
                }

                visio = new Microsoft.Office.Interop.Visio.Application();
                if (tmp2010File != null)
                {
                    visio.Documents.Open(tmp2010File);
                }
                else
                {
                    try
                    {
                        visio.Documents.Open(fileFull);
                    }
                    catch (Exception)
                    {
                        // Sometimes Visio cannot identify the file extensions.
                        // clone the file and owerwrite the extension manually
                        try
                        {
                            File.Copy(fileFull, fileFull + ".vsd");
                            // fileFull is updated before the open so that the document-name
                            // match below finds the ".vsd" copy. If this open fails,
                            // the ".vsdx" retry then copies from the ".vsd" name.
                            fileFull = fileFull + ".vsd";
                            visio.Documents.Open(fileFull);
                            log.InfoFormat("Opened .vsd");
                        }
                        catch (Exception e)
                        {
                            log.Info("Exception1: " + e.Message);

                            try
                            {
                                File.Copy(fileFull, fileFull + ".vsdx");
                                visio.Documents.Open(fileFull + ".vsdx");
                                fileFull += ".vsdx";
                                log.InfoFormat("Opened .vsdx");
                            }
                            catch (Exception e2)
                            {
                                log.InfoFormat("Exception2: " + e2.Message);
                                // No extension opens the file: the outer catch returns the error.
                                throw;
                            }
                        }
                    }
                }

                ApplicationSettings setting = null;
                if (is2013Above)
                {
                    setting = visio.Settings;
                    setting.RasterExportDataFormat = VisRasterExportDataFormat.visRasterInterlace;
                    setting.RasterExportColorFormat = VisRasterExportColorFormat.visRaster16ColorGrayScale;
                }

                foreach (var doc in visio.Documents)
                {
                    var docName = ((Document)doc).Name;
                    if ((tmp2010File ?? fileFull).Contains(docName))
                    {
                        int index = 1;
                        foreach (Page page in ((Document)doc).Pages)
                        {
                            
                            // Deletes the first shape on each page, background pages included,
                            // whose master's universal name contains "Frame" (the same test
                            // IsFrame makes); break stops after that one deletion, so at most one
                            // frame per page goes and enumeration does not continue over the
                            // changed collection.
                            foreach (Microsoft.Office.Interop.Visio.Shape shape in page.Shapes)
                            {
                                if (shape.Master != null && shape.Master.NameU.Contains("Frame"))
                                {
                                    shape.Delete();
                                    break;
                                }
                            }

                            if (page.Background == 0)
                            {
                                //get metadata
                                Shape pageSheet = page.PageSheet;
                                double pgWidthInch = pageSheet.Cells["PageWidth"].ResultIU;
                                double pgHeightInch = pageSheet.Cells["PageHeight"].ResultIU;

                                if (is2013Above)
                                {
                                    // Uses FitToSourceSize and passes the width reduced by 0.4
                                    // inch with the full page height, e.g. 8.1 by 11 for an 8.5 by
                                    // 11 page.
                                    setting.SetRasterExportSize(VisRasterExportSize.visRasterFitToSourceSize, pgWidthInch - 0.4, pgHeightInch, VisRasterExportSizeUnits.visRasterInch);
                                }

                                //format:{pageNum}_{pgWidth}_{pgHeight}.png
                                String imgName = String.Format("{0}_{1:0.##}_{2:0.##}.png", index++, pgWidthInch, pgHeightInch);
                                imgName = Path.Combine(outDir, imgName);

                                page.Export(imgName);
                                // Sets the active document's Saved flag so the frame deletions do
                                // not count as unsaved changes when Visio quits in the finally
                                // block.
                                visio.ActiveDocument.Saved = true;
                            }
                        }
                        
                        log.Info("Conversion done!");
                        return null;
                    }
                }
            }
            catch (Exception e)
            {
                log.ErrorFormat("Error occured:{0}", e.Message);
                return e.Message;
            }
            finally
            {
                // Properly release and quit Visio client
                if (visio != null)
                {
                    try
                    {
                        visio.Quit();
                    }
                    catch { }
                }

                if (tmp2010File != null)
                {
                    File.Delete(tmp2010File);
                }
            }

            return null;
        }



        /// <summary>
        /// Same steps as SaveImages except that exports use FitToSourceSize and the active document
        /// is marked saved after each page export.
        /// </summary>
        public static string SaveioPFDImages(string fileFull, string outDir, int version)
        {
            log4net.Config.XmlConfigurator.Configure();
            log.InfoFormat("Begin converting <{0}> to <{1}>", fileFull, outDir);
            bool is2013Above = version >= 14;
            var visio = (Microsoft.Office.Interop.Visio.Application)null;
            var tmp2010File = (String)null;
            try
            {
                //specific for 2013 files
                if (version < 15 && version > 0 && IsVisio2013(fileFull))
                {
                    String converterFull = null;
                    if (ConfigurationManager.AppSettings.AllKeys.Contains("ConverterPath"))
                    {
                        converterFull = ConfigurationManager.AppSettings["ConverterPath"];
                        if (!File.Exists(converterFull))
                        {
                            converterFull = null;
                        }
                    }
                    else if (File.Exists(Default_Converter_Full))
                    {
                        converterFull = Default_Converter_Full;
                    }

                    if (converterFull == null)
                    {
                        return "Converting Visio 2013 file to Visio 2010 file failed!";
                    }

                    //rename to .vsdx
                    if (Path.GetExtension(fileFull).ToLower() != ".vsdx")
                    {
                        var tmp = Path.ChangeExtension(fileFull, ".vsdx");
                        File.Move(fileFull, tmp);
                        fileFull = tmp;
                    }

                    tmp2010File = Path.Combine(outDir, Guid.NewGuid().ToString() + ".VSD");
                    ConvertTo2010(converterFull, fileFull, tmp2010File);
                }

                visio = new Microsoft.Office.Interop.Visio.Application();
                if (tmp2010File != null)
                {
                    visio.Documents.Open(tmp2010File);
                }
                else
                {
                    try
                    {
                        visio.Documents.Open(fileFull);
                    }
                    catch (Exception)
                    {
                        // Sometimes Visio cannot identify the file extensions.
                        // clone the file and owerwrite the extension manually
                        try
                        {
                            File.Copy(fileFull, fileFull + ".vsd");
                            visio.Documents.Open(fileFull + ".vsd");
                            fileFull += ".vsd";
                            log.InfoFormat("Opened .vsd");
                        }
                        catch (Exception e)
                        {
                            log.Info("Exception1: " + e.Message);

                            try
                            {
                                File.Copy(fileFull, fileFull + ".vsdx");
                                visio.Documents.Open(fileFull + ".vsdx");
                                fileFull += ".vsdx";
                                log.InfoFormat("Opened .vsdx");
                            }
                            catch (Exception e2)
                            {
                                log.InfoFormat("Exception2: " + e2.Message);
                                // No extension opens the file: the outer catch returns the error.
                                throw;
                            }
                        }
                    }
                }

                ApplicationSettings setting = null;
                if (is2013Above)
                {
                    setting = visio.Settings;
                    setting.RasterExportDataFormat = VisRasterExportDataFormat.visRasterInterlace;
                    setting.RasterExportColorFormat = VisRasterExportColorFormat.visRaster16ColorGrayScale;
                }

                foreach (var doc in visio.Documents)
                {
                    var docName = ((Document)doc).Name;
                    if ((tmp2010File ?? fileFull).Contains(docName))
                    {
                        int index = 1;
                        foreach (Page page in ((Document)doc).Pages)
                        {
                            if (page.Background == 0)
                            {
                                //get metadata
                                Shape pageSheet = page.PageSheet;
                                double pgWidthInch = pageSheet.Cells["PageWidth"].ResultIU;
                                double pgHeightInch = pageSheet.Cells["PageHeight"].ResultIU;

                                if (is2013Above)
                                {
                                    // Both dimensions are passed reduced by 0.4 inch, as in
                                    // SaveImages, but with FitToSourceSize instead of a custom
                                    // size.
                                    setting.SetRasterExportSize(VisRasterExportSize.visRasterFitToSourceSize, pgWidthInch - 0.4, pgHeightInch - 0.4, VisRasterExportSizeUnits.visRasterInch);
                                }

                                //format:{pageNum}_{pgWidth}_{pgHeight}.png
                                String imgName = String.Format("{0}_{1:0.##}_{2:0.##}.png", index++, pgWidthInch, pgHeightInch);
                                imgName = Path.Combine(outDir, imgName);

                                page.Export(imgName);
                                // Clears the document's unsaved-changes flag before the next page
                                // and before Quit.
                                visio.ActiveDocument.Saved = true;
                            }
                        }
                        
                        log.Info("Conversion done!");
                        return null;
                    }
                }
            }
            catch (Exception e)
            {
                log.ErrorFormat("Error occured:{0}", e.Message);
                return e.Message;
            }
            finally
            {
                // Properly release and quit Visio client
                if (visio != null)
                {
                    try
                    {
                        visio.Quit();
                    }
                    catch { }
                }

                if(tmp2010File != null)
                {
                    File.Delete(tmp2010File);
                }
            }

            return null;
        }

        /// <summary>
        /// Returns false for a null shape or one with no master, otherwise whether the master's
        /// universal name contains "Frame"; the frame loop in SaveioLogicImages makes the same test
        /// inline.
        /// </summary>
        private static bool IsFrame(Microsoft.Office.Interop.Visio.Shape visShape)
        {
            if (visShape == null || visShape.Master == null)
            {
                return false;
            }
            else
            {
                return visShape.Master.NameU.Contains("Frame");
            }
        }

        /// <summary>
        /// Tells a package-format (OPC zip) drawing from a legacy binary one by trying a read-only
        /// Package.Open; any exception, such as a file that is not a zip archive, gives false and
        /// is logged at error level.
        /// </summary>
        private static bool IsVisio2013(String path)
        {
            log4net.Config.XmlConfigurator.Configure();
            Package package = null;
            try
            {
                package = Package.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                return true;
            }
            catch(Exception e){
                log.ErrorFormat(e.Message);
                return false;
            }
            finally
            {
                // Closing the package releases the file before the caller renames or opens it.
                if (package != null)
                {
                    package.Close();
                }
            }
        }

        /// <summary>
        /// Runs the external converter with the source and destination quoted, e.g. arguments
        /// "C:\in\a.vsdx" "C:\out\&lt;guid&gt;.VSD", and waits for it to finish.
        /// </summary>
        private static void ConvertTo2010(string converterFull, string file2013Full, string file2010Full)
        {
            var converter = new Process();
            converter.StartInfo.FileName = "\"" + converterFull + "\"";
            converter.StartInfo.Arguments = String.Format("{0}{1}{0} {0}{2}{0}", "\"", file2013Full, file2010Full);
            converter.StartInfo.CreateNoWindow = true;
            converter.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            // With UseShellExecute true the process starts through the shell, where CreateNoWindow
            // has no effect and the hidden window style applies.
            converter.StartInfo.UseShellExecute = true;
            converter.Start();
            converter.WaitForExit();
            converter.Close();
        }

    }
}
