/*
 * Renders a WPF Canvas to a PNG file at 96 DPI, sized to the bounds of the canvas's visual
 * content.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System;
using System.IO;
using System.Windows;
namespace ScReadProjectDiagram
{
    public class DiagramConverter
    {
        public static int  ToPng(Canvas p_canvas, string p_filename )
        {
            Rect rect = VisualTreeHelper.GetDescendantBounds(p_canvas);
            // A canvas with nothing drawn has empty bounds, so no file is written. The method
            // returns 0 here, as it does on every other path.
            if (rect.IsEmpty)
            {
                return 0;
            }
            // At 96 DPI one device-independent unit equals one pixel, and fractional sizes are
            // truncated, so 120.6 by 80.4 becomes 120 by 80.
            double dpi = 96;
            RenderTargetBitmap rtb = new RenderTargetBitmap((int)rect.Width, (int)rect.Height, dpi, dpi, PixelFormats.Default);
            DrawingVisual dv = new DrawingVisual();

            using (DrawingContext ctx = dv.RenderOpen())
            {
                VisualBrush vb = new VisualBrush(p_canvas);
                // Painting through a VisualBrush fits the content's bounds into a rectangle at the
                // origin, so content offset from (0,0) still lands at the image's top-left.
                ctx.DrawRectangle(vb, null, new Rect(new System.Windows.Point(), rect.Size));
            }

            rtb.Render(dv);
            BitmapEncoder pngEncoder = new PngBitmapEncoder();
            pngEncoder.Frames.Add(BitmapFrame.Create(rtb));

            try
            {
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                pngEncoder.Save(ms);
                ms.Close();
                System.IO.File.WriteAllBytes(p_filename, ms.ToArray());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(),"Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            return 0;
        }
    }
}
