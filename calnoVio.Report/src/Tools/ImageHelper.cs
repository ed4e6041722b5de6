/*
 * Loads the report's images and places them in FlowDocument table cells. Fixed logos and
 * backgrounds come from pack resources in the ioReportLib assembly: each is loaded on the first
 * getter call, frozen and then reused. The current main logo and flow diagram sit in shared static
 * fields, so SetDefaultLogo or SetMainLogo must run before AddMainLogoToCell, and a
 * Set*FlowDiagram call must run before the flow-diagram cell methods; otherwise the image gets a
 * null source. Every Add*ToCell method wraps an Image in a BlockUIContainer and appends it to the
 * cell's blocks. MakeImageSmaller and Resize shrink image files with System.Drawing before they
 * are used.
 */
using System;
using System.Windows.Media.Imaging;
using calnoVio.ScObj;
using System.IO;
using calnoVio.DBObj;
using calnoVio.Base;
using System.Windows.Media;
using System.Windows.Controls;
using Image = System.Windows.Controls.Image;
using Directory = System.IO.Directory;
using Path = System.IO.Path;
using Bitmap = System.Drawing.Bitmap;
using Graphics = System.Drawing.Graphics;
using System.Windows.Documents;

namespace calnoVio.Report.Tools
{
    public static class ImageHelper
    {
        /// <summary>
        /// Max logo size (120x120).
        /// </summary>
        public const int MAX_LOGO_HEIGHT = 120;
        /// <summary>
        /// MakeImageSmaller passes both limits to Resize, so any image larger than 120 in either
        /// dimension is scaled to fit a 120x120 box.
        /// </summary>
        public const int MAX_LOGO_WIDTH = 120;
        
        /// <summary>
        /// Define Image dimensions 
        /// </summary>
        public const int MAX_FLOW_DIAG_PAGE_WIDTH = 525;
        /// <summary>
        /// AddPFDFlowDiagramToCell scales flow diagrams to these page limits.
        /// </summary>
        public const int MAX_FLOW_DIAG_PAGE_HEIGHT = 750;

        /// <summary>
        /// Flag indicating whether an image has been written.
        /// </summary>
        public static bool bImageWritten = false;
        /// <summary>
        /// Each cached field stays null until its getter first runs, and that first call stores the
        /// frozen bitmap.
        /// </summary>
        static BitmapImage coverBackground = null;
        static BitmapImage psoLogo = null;
        static BitmapImage calnovioLogo = null;
        static BitmapImage syravioLogo = null;
        static BitmapImage ralvorioLogo = null;
        static BitmapImage ixnonixLogo = null;
        static BitmapImage p66Logo = null;
        static BitmapImage jallevexLogo = null;
        static BitmapImage ixlevexLogo = null;
        /// <summary>
        /// Holds whatever SetDefaultLogo or SetMainLogo last assigned, and is null before either
        /// has run.
        /// </summary>
        static BitmapImage mainLogo = null;
        /// <summary>
        /// Each SetPSFlowDiagram or SetPFDFlowDiagram call replaces this bitmap, and the
        /// flow-diagram cell methods read it.
        /// </summary>
        static BitmapImage flowDiagram = null;

        static ImageHelper()
        {
            if (!System.UriParser.IsKnownScheme("pack"))
            {
                // The instance is not kept, because WPF records the first Application it creates
                // as Application.Current.
                new System.Windows.Application();
            }
        }

        public static BitmapImage CoverBackground
        {
            [STAThread]
            get
            {
                // Lazy load: the first call decodes the resource and later calls return the same
                // instance.
                if (coverBackground == null)
                {
                    coverBackground = new BitmapImage();
                    coverBackground.BeginInit();
                    // The pack URI names a resource compiled into the ioReportLib assembly, not a
                    // file on disk.
                    coverBackground.UriSource = new Uri("pack://application:,,,/ioReportLib;component/Images/coverBackground.png");
                    coverBackground.EndInit();
                    // Freezing after EndInit makes the bitmap read-only, so the cached copy can be
                    // shared across threads.
                    coverBackground.Freeze();
                }
                return coverBackground;
            }
        }

        public static BitmapImage PSOLogo
        {
            [STAThread]
            get
            {
                if (psoLogo == null)
                {
                    psoLogo = new BitmapImage();
                    psoLogo.BeginInit();
                    psoLogo.UriSource = new Uri("pack://application:,,,/ioReportLib;component/Images/PSO-logo.png");
                    psoLogo.EndInit();
                    psoLogo.Freeze();
                }
                return psoLogo;
            }
        }

        /// <summary>
        /// SetDefaultLogo uses this image, so it is the fallback whenever a custom logo cannot be
        /// found or loaded.
        /// </summary>
        public static BitmapImage calnoVioLogo
        {
            [STAThread]
            get
            {
                if (calnovioLogo == null)
                {
                    calnovioLogo = new BitmapImage();
                    calnovioLogo.BeginInit();
                    calnovioLogo.UriSource = new Uri("pack://application:,,,/ioReportLib;component/Images/logo.jpg");
                    calnovioLogo.EndInit();
                    calnovioLogo.Freeze();
                }
                return calnovioLogo;
            }
        }

        public static BitmapImage SyravioLogo
        {
            [STAThread]
            get
            {
                if (syravioLogo == null)
                {
                    syravioLogo = new BitmapImage();
                    syravioLogo.BeginInit();
                    syravioLogo.UriSource = new Uri("pack://application:,,,/ioReportLib;component/Images/syravio_logo.tif");
                    syravioLogo.EndInit();
                    syravioLogo.Freeze();
                }
                return syravioLogo;
            }
        }
         
        public static BitmapImage RalvorioLogo
        {
            [STAThread]
            get
            {
                if (ralvorioLogo == null)
                {
                    ralvorioLogo = new BitmapImage();
                    ralvorioLogo.BeginInit();
                    ralvorioLogo.UriSource = new Uri("pack://application:,,,/ioReportLib;component/Images/Ralvorio-logo.png");
                    ralvorioLogo.EndInit();
                    ralvorioLogo.Freeze();
                }
                return ralvorioLogo;
            }
        }

        public static BitmapImage IxnonixLogo
        {
            [STAThread]
            get
            {
                if (ixnonixLogo == null)
                {
                    ixnonixLogo = new BitmapImage();
                    ixnonixLogo.BeginInit();
                    ixnonixLogo.UriSource = new Uri("pack://application:,,,/ioReportLib;component/Images/IXNONIX-Joliet.jpg");
                    ixnonixLogo.EndInit();
                    ixnonixLogo.Freeze();
                }
                return ixnonixLogo;
            }
        }

        public static BitmapImage P66Logo
        {
            [STAThread]
            get
            {
                if (p66Logo == null)
                {
                    p66Logo = new BitmapImage();
                    p66Logo.BeginInit();
                    p66Logo.UriSource = new Uri("pack://application:,,,/ioReportLib;component/Images/peldevex.png");
                    p66Logo.EndInit();
                    p66Logo.Freeze();
                }
                return p66Logo;
            }
        }


        public static BitmapImage JallevexLogo
        {
            [STAThread]
            get
            {
                if (jallevexLogo == null)
                {
                    jallevexLogo = new BitmapImage();
                    jallevexLogo.BeginInit();
                    jallevexLogo.UriSource = new Uri("pack://application:,,,/ioReportLib;component/Images/jallevex.png");
                    jallevexLogo.EndInit();
                    jallevexLogo.Freeze();
                }
                return jallevexLogo;
            }
        }

        public static BitmapImage IxleVexLogo
        {
            [STAThread]
            get
            {
                if (ixlevexLogo == null)
                {
                    ixlevexLogo = new BitmapImage();
                    ixlevexLogo.BeginInit();
                    ixlevexLogo.UriSource = new Uri("pack://application:,,,/ioReportLib;component/Images/cpchems.png");
                    ixlevexLogo.EndInit();
                    ixlevexLogo.Freeze();
                }
                return ixlevexLogo;
            }
        }

        /// <summary>
        /// Null until a logo has been set; AddMainLogoToCell reads the backing field directly.
        /// </summary>
        public static BitmapImage MainLogo
        {
            get
            {
                return mainLogo;
            }
        }  

        public static BitmapImage FlowDiagram
        {
            get
            {
                return flowDiagram;
            }
        } 

        [STAThread]
        public static void SetDefaultLogo()
        {
            // Going through the getter loads and caches the default logo on first use.
            mainLogo = calnoVioLogo;
        }

        [STAThread]
        public static void SetMainLogo(bool userLogo, string path)
        {
            // In service mode with the project logo off, the method returns without touching
            // mainLogo, which stays at its previous value and can still be null.
            if (Helpers.Global.isService && !Helpers.Global.projectLogo)
            {
                return;
            }

            System.Drawing.Image img = null;
            // When userLogo is false, the path argument is ignored and rebuilt from the working
            // directory and logo name stored in the database.
            if (!userLogo)
            {
                DBManager db = SuperHelper.Db;
                // Both settings default to empty, so a missing setting gives a path that
                // File.Exists rejects, and the search falls through to the fallback folder.
                string workingDir = db.GetDesc("MyReport.i.working_dir", "");
                string strFile = db.GetDesc("MyReport.i.Logo", "");
                path = Path.Combine(workingDir, strFile);
                if (!File.Exists(path))
                {
                    // The folder is built by plain string concatenation, so the environment value
                    // must end in a separator; if the variable is unset, the result is the
                    // relative folder "SUPERCHEMS\WSUPER".
                    string pInv = Path.Combine(Environment.GetEnvironmentVariable("CALNOVIO_PSO") + "SUPERCHEMS\\WSUPER", strFile);
                    if (!File.Exists(pInv))
                    {
                        // Neither location has the file, so the built-in logo is used.
                        SetDefaultLogo();
                        return;
                    }
                    else
                        path = pInv;

                }
            }

            img = null;
            try
            {
                
                string ext = Path.GetExtension(path).ToLower();
                // WPF's BitmapImage has no decoder for EMF or WMF metafiles, so these are drawn by
                // System.Drawing and re-encoded as PNG in memory first.
                if (ext == ".emf" || ext == ".wmf")
                {
                    img = System.Drawing.Image.FromFile(path);
                    MemoryStream ms = new MemoryStream();
                    img.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    // The image is disposed and nulled right after saving, so the finally block
                    // does not dispose it twice.
                    img.Dispose();
                    img = null;
                    ms.Position = 0;
                    mainLogo = new BitmapImage();
                    mainLogo.BeginInit();
                    // The memory stream is left open because the BitmapImage reads from it; it is
                    // rewound to the start after Save.
                    mainLogo.StreamSource = ms;
                    mainLogo.EndInit();
                    mainLogo.Freeze();
                }
                else
                {
                    mainLogo = new BitmapImage();
                    mainLogo.BeginInit();
                    // Other formats load straight from disk; RelativeOrAbsolute also accepts a
                    // path relative to the current directory.
                    mainLogo.UriSource = new Uri(path, UriKind.RelativeOrAbsolute);
                    mainLogo.EndInit();
                    mainLogo.Freeze();
                }
            }
            catch (Exception exception)
            {
                // Any load or decode failure is reported to the user and replaced by the default
                // logo, so mainLogo is never left half-initialised.
                Messenger.Show(string.Format("Cannot set logo to {0}, the error is:\n{1}\nThe default logo will be used!", path, exception.Message), true, true);
                SetDefaultLogo();
            }
            finally
            {
                // This only disposes the metafile when an exception occurred between FromFile and
                // the explicit Dispose above.
                if (img != null)
                {
                    img.Dispose();
                }
            }
        }

        /// <summary>
        /// Replaces the shared flow diagram with the file at path and returns a new Image showing
        /// it; later AddFlowDiagramToCell calls use the same bitmap.
        /// </summary>
        public static Image SetPSFlowDiagram(string path)
        {
            Image img = new Image();
            string strExt = Path.GetExtension(path).ToLower();


            flowDiagram = new BitmapImage();
            flowDiagram.BeginInit();
            flowDiagram.UriSource = new Uri(path, UriKind.RelativeOrAbsolute);
            flowDiagram.EndInit();
            img.Source = flowDiagram;        
    

            return img;
        }


        /// <summary>
        /// Loads and freezes the shared flow diagram without returning an Image;
        /// AddPFDFlowDiagramToCell then places it using the caller's measured size.
        /// </summary>
        public static void SetPFDFlowDiagram(string path)
        {
            System.Drawing.Image img = null;
            string strExt = Path.GetExtension(path).ToLower();

            flowDiagram = new BitmapImage();
            flowDiagram.BeginInit();
            flowDiagram.UriSource = new Uri(path, UriKind.RelativeOrAbsolute);
            flowDiagram.EndInit();
            flowDiagram.Freeze();

            if (img != null)
            {
                img.Dispose();
            }
        }

        /// <summary>
        /// Same lazy pattern as the logos; the backing field is declared below, which makes no
        /// difference for a static field.
        /// </summary>
        public static BitmapImage ImgP1
        {
            [STAThread]
            get
            {
                if (imgP1 == null)
                {
                    imgP1 = new BitmapImage();
                    imgP1.BeginInit();
                    imgP1.UriSource = new Uri("pack://application:,,,/ioReportLib;component/Images/p1.jpg");
                    imgP1.EndInit();
                    imgP1.Freeze();
                }
                return imgP1;
            }
        }
        static BitmapImage imgP1 = null;
        /// <summary>
        /// Add an image to table cell.
        /// </summary>
        public static Image AddToCell(TableCell cell, Stretch stretch, ImageSource source)
        {
            // A table cell holds only blocks, so the UI element must be wrapped in a
            // BlockUIContainer before it can be added to the flow document.
            Image img = new Image();
            img.Stretch = stretch;
            img.Source = source;
            BlockUIContainer blockUIContainer = new BlockUIContainer();
            blockUIContainer.Child = img;
            cell.Blocks.Add(blockUIContainer);
            return img;
        }

        /// <summary>
        /// The logo is boxed at 96x48, and the Uniform stretch keeps its aspect ratio inside that
        /// box; if no logo has been set, the Image is empty.
        /// </summary>
        public static Image AddMainLogoToCell(TableCell cell)
        {
            Image img = new Image();
            img.Width = 96;
            img.Height = 48;
            img.Stretch = GetCurrentImageStretch();
            img.Source = mainLogo;
            BlockUIContainer blockUIContainer = new BlockUIContainer();
            blockUIContainer.Child = img;
            cell.Blocks.Add(blockUIContainer);
            return img;
        }


        public static Image AddFlowDiagramToCell(TableCell imageCell)
        {
            Image img = new Image();
            img.Source = flowDiagram;

            // A fixed 525x740 box, just under the 750 page height, with no scaling from the
            // diagram's own size.
            img.Height =740; 
            img.Width = 525;
            img.Width = 525;

            // The 5 padding and 1 border on each side widen the cell by 12, so the cell measures
            // 537 wide.
            imageCell.Padding = new System.Windows.Thickness(5, 5, 5, 5);

            /// Add a border around the image.
            imageCell.BorderBrush = System.Windows.Media.Brushes.Black;
            imageCell.BorderThickness=new System.Windows.Thickness(1,1,1,1); 
             
            BlockUIContainer blockUIContainer = new BlockUIContainer();
            blockUIContainer.Child = img;
            imageCell.Blocks.Add(blockUIContainer);
            return img;
        }

        /// <summary>
        /// Method to add flow diagram to the cell
        /// </summary>
        public static Image AddPFDFlowDiagramToCell(TableCell cell, string strFile, double dblActualImgWidth, double dblActualImgHeight)
        {

            // Wider images are scaled down to the page width, e.g. 1050x600 becomes 525x300. Any
            // other image taller than the page is scaled down to the page height, e.g. 300x1000
            // becomes 225x750. Smaller images keep their size.
            Image img = new Image();
            if (dblActualImgWidth > MAX_FLOW_DIAG_PAGE_WIDTH)
            {
                double dblWidthRatio = Convert.ToDouble(MAX_FLOW_DIAG_PAGE_WIDTH) / Convert.ToDouble(dblActualImgWidth);
                img.Width = dblActualImgWidth * dblWidthRatio;
                // Using the same ratio for both dimensions keeps the aspect ratio.
                img.Height = dblActualImgHeight * dblWidthRatio;
            }
            else
            {
                // The ratio is capped at 1, so a zero height keeps the image at its own size.
                double dblHeightRatio = Math.Min(1.0, Convert.ToDouble(MAX_FLOW_DIAG_PAGE_HEIGHT) / Convert.ToDouble(dblActualImgHeight));
                img.Height = dblActualImgHeight * dblHeightRatio;
                img.Width = dblActualImgWidth * dblHeightRatio;
            }
            // Uniform fits the bitmap inside the computed box without distortion.
            img.Stretch = GetCurrentImageStretch();
            img.Source = flowDiagram;
            BlockUIContainer blockUIContainer = new BlockUIContainer();
            blockUIContainer.Child = img;
            cell.Blocks.Add(blockUIContainer);
            return img;
        }

        /// <summary>
        /// Fill stretches the logo to exactly 144x48, so its aspect ratio is not preserved.
        /// </summary>
        public static Image AddJallevexLogoToCoverSheetCell(TableCell cell)
        {
            Image img = new Image();
            img.Width = 144;
            img.Height = 48;
            img.Stretch = System.Windows.Media.Stretch.Fill;
            img.Source = JallevexLogo;
            BlockUIContainer blockUIContainer = new BlockUIContainer();
            blockUIContainer.Child = img;
            cell.Blocks.Add(blockUIContainer);
            return img;
        }

        /// <summary>
        /// The smaller 96x40 size is used for calculation sheets; Fill again ignores the aspect
        /// ratio.
        /// </summary>
        public static Image AddJallevexLogoToCalcSheetCell(TableCell cell)
        {
            Image img = new Image();
            img.Width = 96;
            img.Height = 40;
            img.Stretch = System.Windows.Media.Stretch.Fill;
            img.Source = JallevexLogo;
            BlockUIContainer blockUIContainer = new BlockUIContainer();
            blockUIContainer.Child = img;
            cell.Blocks.Add(blockUIContainer);
            return img;
        }

        /// <summary>
        /// Make the image smaller as per ImageHelper's defined thresholds.
        /// </summary>
        public static string MakeImageSmaller(string strInImgTempFile)
        {
            // A .jpg extension, in any case, skips all processing and returns the input path
            // unchanged.
            string strOutFileName = strInImgTempFile;
            string strExt = Path.GetExtension(strInImgTempFile);
            
            int compareToValue = String.Compare(strExt, ".JPG", true);
            // The shared flag is cleared while the image is loaded and resized, and its earlier
            // value is put back before saving.
            bool bimgWritten = ImageHelper.bImageWritten; 
            ImageHelper.bImageWritten = false;
            if ((compareToValue != 0))
            {
                  

                System.Drawing.Image img = null;
                DirectoryInfo[] rInfos = new DirectoryInfo[0];

                // If loading fails, img stays null and nothing is saved, but the path built below
                // is still returned.
                strOutFileName = string.Empty;
                try
                {
                    img = System.Drawing.Image.FromFile(strInImgTempFile);
                }
                catch (Exception generalException)
                {
                    Messenger.Show(generalException.Message, false, true);
                }

                    // Worked example: 240x60 becomes 120x30. For 100x300 the width is kept at 100,
                    // the height would be 300, which is over 120, so the result is 40x120.
                    if (img != null && (img.Width > MAX_LOGO_WIDTH || img.Height > MAX_LOGO_HEIGHT))
                    {
                    try
                    {
                        img = Resize(img, MAX_LOGO_WIDTH, MAX_LOGO_HEIGHT, true);
                    }
                    catch (Exception generalException)
                    {
                        Messenger.Show(generalException.Message, false, true);
                    }
                    }
                
                ImageHelper.bImageWritten = bimgWritten;

                // Every call writes to the same name, newImage4 plus the lowercased extension, in
                // the base folder, overwriting the previous output.
                strOutFileName = Path.Combine(calnoVio.Base.Path.GetFolder(), string.Format("{0}{1}", "newImage4", Path.GetExtension(strInImgTempFile).ToLower()));
               
                try
                {
                    img?.Save(strOutFileName);
                }
                catch (Exception generalException)
                {
                    Messenger.Show(generalException.Message, false, true);
                }
                
            }

            return strOutFileName;
        }


        /// <summary>
        /// Remove attribute for image temp file (GIF)
        /// </summary>
        /// <param name="attributes"></param>
        /// <param name="attributesToRemove"></param>
        /// <returns></returns>
        private static FileAttributes RemoveAttribute(FileAttributes attributes, FileAttributes attributesToRemove)
        {
            // Clears only the given bits; for example ReadOnly|Archive with ReadOnly removed
            // leaves Archive.
            return attributes & ~attributesToRemove;
        }


        //
        // Resize an image maintaining the aspect ratio.
        //
        public static System.Drawing.Image Resize(System.Drawing.Image image, int newWidth, int maxHeight, bool onlyResizeIfWider)
        {
            // With onlyResizeIfWider, an image no wider than the target keeps its width, so it is
            // never enlarged, though the height cap can still shrink it.
            if (onlyResizeIfWider)
            {
                if (image.Width <= newWidth)
                {
                    newWidth = image.Width;
                }
            }

            // Integer math multiplies before dividing to keep precision; for example, 300x200 at
            // width 120 gives 200*120/300 = 80.
            int newHeight = image.Height * newWidth / image.Width;
            if (newHeight > maxHeight)
            {
                // Resize with height instead
                newWidth = image.Width * maxHeight / image.Height;
                newHeight = maxHeight;
            }

            // The caller owns the returned Bitmap; the source image is left as it is and is not
            // disposed.
            Bitmap newImage = new Bitmap(newWidth, newHeight);
            using (Graphics graphics = Graphics.FromImage(newImage))
                graphics.DrawImage(image, 0, 0, newWidth, newHeight);

            return newImage;
        }

        public static Stretch GetCurrentImageStretch()
        {
            // The logo and PFD flow-diagram placements use Uniform through this method, so
            // changing it changes how they scale.
            return Stretch.Uniform;
        }

    }
}
